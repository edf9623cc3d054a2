/*
 * Reads and sets a one-byte numeric setting of a slot over TCP. Of the overrides here, only the
 * TCP slot-M-slave read and save do any work, and the others return false. The read fetches one
 * byte with TcpPara07_R_1byte and shows it in decimal in Text. The save first checks TextValue
 * with _checkinput, then writes it as a single byte with TcpPara07_W_1byte. Both address the slot
 * as Channel and SlotIndex plus one, followed by two zero request bytes.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PortCycleTimeAMS:TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Port Cycle Time"; }
        }
        #region ML
        protected override bool _updateMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)//ML不支持此功能
        {
            return false;
        }
        protected override bool _updateMSlave(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)//TCP无此功能
        {
            return false;
        }
        /// <summary>
        /// Each override acts only when the incoming ret is true, so a failure earlier in the chain
        /// skips the device exchange and passes false on.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }
        protected override bool _saveMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _saveSlotMaster(bool ret)//ML不支持此功能
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)//ML无此功能
        {
            return false;
        }
        protected override bool _saveSlotMasterTCP(bool ret)//TCP无此功能
        {
            return false;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // The input is validated before anything is sent, so an out-of-range or
                // non-numeric TextValue returns false with no traffic to the device.
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)//ML无此功能
        {
            return false;
        }
        #endregion

        #region Do
        private bool _doupdateslot()
        {
            //重新批量读取时，应该将本界面控件大部分置空.
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_72 commandr = new AddCommand.Cmd2_72();
           
            bool ret2 = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            byte ClassType = 0x06;

            List<object> comm_ret = new List<object>();
            ret2 = commandr._DoCmd(ret2, 
                new List<object> { Channel, SlotIndex, ExpectAnswerType, ClassType },
                comm_ret);
            //Response: 010001 0408 47 2705 2705 F658 68C7A8 01 FE 00 00 16 80 6C 85 4E 07 03 31
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    int th = (byte)comm_ret[1];
                    Text = Convert.ToInt16(th).ToString();
                }
            }
            return ret2;

        }
        /// <summary>
        /// TCP
        /// </summary>
        /// <returns></returns>
        private bool _doupdateslottcp()
        {

            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara07_R_1byte commandr = new TCPParameterComand.TcpPara07_R_1byte();
            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte PValue1 = 0x00;
            byte PValue2 = 0x00;


            // The slot byte is SlotIndex plus one, so SlotIndex 0 is sent as 1; PValue1 and
            // PValue2 are fixed zero request bytes.
            ret2 = commandr._DoCmd(ret2, new List<object>() { new byte[] { (byte)Channel, (byte)(SlotIndex + 1) }, PValue1,PValue2}, comm_ret);
            //Response: 0100 01 01 0300 01 07 00 00 00 09 51 
            if (ret2)
            {
                // The first reply value is shown in decimal, so 0x0A shows "10". An empty reply
                // leaves Text empty and still returns success.
                if (comm_ret.Count >= 1)
                {
                    byte th = (byte)comm_ret[0];
                    Text = Convert.ToInt16(th).ToString();
                }
            }
            return ret2;
        }
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_72 commandr = new AddCommand.Cmd2_72();
            Quabelix.AddCommand.Cmd2_71 commandw = new AddCommand.Cmd2_71();
            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            byte ClassType = 0x06;


            int setv = Convert.ToUInt16(TextValue);
            
            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType,ClassType }, comm_ret);
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    byte vl = (byte)setv ;
                    byte v2 = (byte)comm_ret[2];
                    List<object> comm_ret2 = new List<object>();
                    comm_ret2.Clear();
                    ret2 = commandw._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType, vl ,v2,ClassType}, comm_ret2);
                    if (ret2)
                    {
                        if (comm_ret2.Count >= 1)
                        {

                            TextValue = "";
                        }
                    }
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret2;
        }
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara07_W_1byte commandw = new TCPParameterComand.TcpPara07_W_1byte();

            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte PValue1 = 0x00;
            byte PValue2 = 0x00;
            // On the save path TextValue has already passed _checkinput, so its value lies between
            // 0 and 191 and fits the byte cast unchanged; for example, "20" is sent as 0x14.
            int setv = Convert.ToUInt16(TextValue);
            byte Value1 = (byte)setv;
            

            // The address and the request bytes match the TCP read, so the write targets the same
            // setting that _doupdateslottcp shows.
            ret2 = commandw._DoCmd(ret2, new List<object>() { new byte[] { (byte)Channel, (byte)(SlotIndex + 1) }, PValue1, PValue2, Value1 }, comm_ret);
            //Response:010001A512 02 07FF1D3C0117580174 C109 814488 F010 02
            if (ret2)
            {
                // An empty reply is the accepted case and clears both fields. A non-empty reply
                // keeps TextValue so the user can retry, while ret2 stays true.
                if (comm_ret.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            return ret2;
        }
        #endregion

        /// <summary>
        /// This check accepts whole numbers from 0 to 191 inclusive: "191" passes, while "192" and
        /// "-1" fail.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            // Empty or non-numeric text returns false.
            int value;
            if (!int.TryParse(TextValue, out value))
            {
                return false;
            }
            if (value >= 0 && value <= 191)
            {
                ret = true;
            }
            else
            {

            }
            return ret;
        }
        /// <summary>
        /// This item needs no work after a read, and returning true lets the caller go on.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
