/*
 * Reads a 16-bit value of a slot, shows it as four hex digits in Text, and sends a fixed write
 * request to that slot. Of all the overrides here, only the slot-M-slave ones do any work: over ML
 * they call _doupdateslot with Cmd2_124 and _dosaveslot with Cmd2_125, and over TCP they call
 * _doupdateslottcp with TcpPara0D_R_2byte and _dosaveslottcp with TcpPara0F_W_1byte. Every other
 * override returns false. The saves send only constant bytes after the slot address and never read
 * TextValue, clearing it when the device accepts.
 */
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_Peakvalue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Peak Hold Value"; }
        }
        #region ML
        protected override bool _updateMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _updateMSlave(bool ret)//ML不支持此命令
        {
            return false;
        }
        /// <summary>
        /// Each override acts only when the incoming ret is true, so a failure earlier in the chain
        /// skips the device exchange and passes false on.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        #endregion
        #region TCP
        protected override bool _updateMasterTCP(bool ret)//TCP不支持此项
        {
            return false;
        }
        protected override bool _updateMSlaveTCP(bool ret)//TCP无此功能
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)//TCP无此功能
        {
            return false;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }
        #endregion
        #region ML
        protected override bool _saveMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _saveSlotMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        #endregion
        #region TCP
        protected override bool _saveMasterTCP(bool ret)//TCP不支持此功能
        {
            return false;
        }
        protected override bool _saveMSlaveTCP(bool ret)//TCP无此功能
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
                ret = _dosaveslottcp();
            }
            return ret;
        }
        #endregion
        #region Do
        private bool _doupdateslot()
        {
            //重新批量读取时，应该将本界面控件大部分置空.
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_124 commandr = new AddCommand.Cmd2_124();
            bool ret2 = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            List<object> comm_ret = new List<object>();
            // The arguments are Channel, SlotIndex and a zero expected-answer type; the reply
            // values land in comm_ret in order.
            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType }, comm_ret);
            //Response: 010101 080C62 PG VH VL
            if (ret2)
            {
                Text = "";
                if (comm_ret.Count >= 3)
                {
                    // The second and third reply values form a big-endian 16-bit number. For
                    // example, 0x01 and 0x65 give 0x0165, and "X4" pads it to four hex digits, so
                    // Text shows "0x0165".
                    int th = ((byte)comm_ret[1] << 8) + (byte)comm_ret[2];
                    Text = "0x" + th.ToString("X4");
                }
                else
                {
                    // A reply with fewer than three values still returns success but shows "--".
                    Text = "--";
                }
            }
            else
            {
                // A failed exchange shows empty text rather than "--".
                Text = "";
            }
            //Response: 010001 280C62 40 0165 0165 EA48 804C42 00 E0 21 CC DA 40 1503 7C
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

            Quabelix.TCPParameterComand.TcpPara0D_R_2byte commandr = new TCPParameterComand.TcpPara0D_R_2byte();
            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            
            int gp = 0x00;
            byte snp = 0x00;
            

            // On this TCP path the slot byte is SlotIndex plus one, so SlotIndex 2 is sent as 3;
            // gp and snp are fixed zero bytes.
            ret2 = commandr._DoCmd(ret2, new List<object>() { new byte[] { (byte)Channel, (byte)(SlotIndex + 1) }, (byte)gp, snp }, comm_ret);
            //Response: 0100 02 9FGP SnP VH VL
            if (ret2)
            {
                // Over TCP the value is built from the first two reply values. A shorter reply
                // leaves Text empty and still returns success.
                if (comm_ret.Count >= 2)
                {
                    int th = ((byte)comm_ret[0] << 8) + (byte)comm_ret[1];
                    Text = "0x" + th.ToString("X4");
                }
            }
            return ret2;
        }
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_125 commandr = new AddCommand.Cmd2_125();
            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte ref_gp = 0x00;

            // After Channel and SlotIndex, the write carries only constants: a zero group byte,
            // then 0x00 and 0x01.
            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ref_gp ,(byte)0x00,(byte)0x01}, comm_ret);
            //Response:01000100020C A5 07
            if (ret2)
            {
                Text = "";
                // A non-empty reply clears TextValue; otherwise TextValue keeps its contents.
                if (comm_ret.Count >=1)
                {
                    TextValue = "";

                }else
                {
                    TextValue = TextValue;
                }
            }else
            {
                TextValue = TextValue;
            }
            return ret2;
        }
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara0F_W_1byte commandw = new TCPParameterComand.TcpPara0F_W_1byte();

            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            byte g_ref = 0x00;
            byte sn_ref = 0x00;
            byte V_PC = 0x01;


            // This uses the same plus-one slot address as the TCP read, and V_PC 0x01 is the
            // constant value written.
            ret2 = commandw._DoCmd(ret2, new List<object>() { new byte[] { (byte)Channel, (byte)(SlotIndex + 1) }, g_ref, sn_ref, V_PC }, comm_ret);
            

            if (ret2)
            {
                // Over TCP an empty reply is the accepted case and clears both fields; a non-empty
                // reply keeps TextValue while ret2 stays true.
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
            else
            {
                TextValue = TextValue;
            }
            return ret2;
        }
        #endregion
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
