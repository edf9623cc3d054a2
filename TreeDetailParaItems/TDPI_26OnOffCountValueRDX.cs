/*
 * Reads a four-byte ON/OFF counter for control 26 on the chosen channel and slot, and writes zero
 * bytes to it. Serial commands or the TcpPara03/TcpPara04 commands do the device work. Each
 * handled override runs its device step only when the incoming flag is true and returns its
 * result. The non-slot Master and MSlave modes return false, and the MasterTCP modes return the
 * flag untouched. Writes send constants rather than TextValue, so no input validation is needed
 * before them. Reads rebuild Text from the reply bytes, high byte first.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;

using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_26OnOffCountValueRDX : TreeDetailParaItem
    {
        #region Product Properties

        public override string Collection_Name
        {
            get
            {
                // Label for this item in the parameter tree.
                return "Ch26:ON/OFF Counter Value";
            }
        }
        #endregion Product Properties

        /// <summary>
        /// This mode is not handled; false comes back regardless of the flag.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// No read is issued in this mode; the flag is returned as received.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Goes straight to the write because the value sent is fixed zero bytes, not the user's
        /// text.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        /// <summary>
        /// The TCP master-slot save sends no command and returns ret unchanged.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        ////////////////////////////////////////////////////////////
        private bool _doupdateslot()//0x50
        {
            //a.将Text和TextValue清空            
            Text = "";
            // Text and TextValue are emptied before the call so a failure shows no old count.
            // Cmd2_80 receives channel, SlotIndex as stored, and control 26.
            TextValue = "";
            //1.建立命令类的实例
            Cmd2_80 cmd = new Cmd2_80();
            //2.建立传入参数
            bool ret = true;
            List<object> input = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slotIdx = (int)TDIInfo_List.SlotIndex.Content;
            int cmdctl = 26;
            ret = cmd._DoCmd(ret, new List<object>() { ch, slotIdx, cmdctl }, input);
            //3.对返回值进行处理
            if (ret)//成功
            {
                Text = "";//传递的是Byte Array
                // The reply must have at least five elements: element 0 is skipped and elements 1
                // to 4 are the value, high byte first. Otherwise "--" is shown.
                if (input.Count >= 5)//Count大于等于5
                {
                    // Example: {x, 0x00, 0x00, 0x27, 0x10} gives 10000. Because the sum is a
                    // signed int, a first value byte of 0x80 or higher gives a negative result.
                    int localval = ((byte)input[1] << 24) + ((byte)input[2] << 16) +
                        ((byte)input[3] << 8) + ((byte)input[4]);
                    Text = localval.ToString();
                }
                else
                {
                    Text = "--";//超出范围的数据显示为--
                }
            }
            else//不成功
            {
                Text = "";
            }
            return ret;
        }
        private bool _doupdateslottcp()//0x03
        {
            //a.Text和TextValue变量的初始化
            Text = "";
            // TCP read via TcpPara03_R_4byte. The reply is the four value bytes only, and a
            // shorter reply leaves Text empty instead of "--".
            TextValue = "";
            //b.执行命令文件
            TcpPara03_R_4byte tcpR_4byte = new TcpPara03_R_4byte();
            //变量初始化
            bool bRet = true;
            List<object> input = new List<object>();
            //传递的参数
            int ch = (int)TDIInfo_List.Channel.Content;
            int slotIdx = (int)TDIInfo_List.SlotIndex.Content;
            int cmdctl = 26;         //26
            byte reserved = 0;          //reserved
            // The TCP slot byte is SlotIndex + 1 (index 1 goes out as 2), while serial commands
            // use SlotIndex directly. Channel and slot are cut to one byte each.
            bRet = tcpR_4byte._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(slotIdx + 1) }, (byte)cmdctl, reserved }, input);
            //the returned data will be extracted, and the command is executed successfully
            if (bRet)
            {
                // Example: {0x00, 0x01, 0x86, 0xA0} gives 65536 + 34464 = 100000.
                if (input.Count >= 4)
                {
                    int localval = ((byte)input[0] << 24) + ((byte)input[1] << 16) +
                        ((byte)input[2] << 8) + ((byte)input[3]);
                    Text = localval.ToString();
                }
            }
            return bRet;
        }
        private bool _dosaveslot()//0x4C
        {
            //1.Creating a command file Instance
            Cmd2_76 conparas = new Cmd2_76();
            // Serial write via Cmd2_76: channel, slot, control 26, then four zero value bytes.
            bool ret = true;
            List<object> input = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slotIdx = (int)TDIInfo_List.SlotIndex.Content;
            int cmdctl = 26;
            //b.轮询出返回值
            ret = conparas._DoCmd(ret, new List<object>() { ch, slotIdx, cmdctl, (byte)0, (byte)0, (byte)0, (byte)0 }, input);
            //3.Returns successful
            if (ret)
            {
                //Returns zero data if successful
                Text = "";
                // A successful call empties Text. TextValue is emptied only when the reply
                // contains at least one element.
                if (input.Count >= 1)//Contain return code
                {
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
            return ret;
        }
        private bool _dosaveslottcp()//0x04
        {
            // TextValue is cleared before the TCP write regardless of the result.
            TextValue = "";
            TcpPara04_W tcpW_1byte = new TcpPara04_W();
            //变量初始化
            bool bRet = true;
            List<object> input = new List<object>();
            //传递的参数
            int ch = (int)TDIInfo_List.Channel.Content;
            int slotIdx = (int)TDIInfo_List.SlotIndex.Content;
            int cmdctl = 26;         //26
            byte reserved = 0;          //reserved
            // The TcpPara04_W frame is slot pair, control, reserved zero, then one zero data byte.
            bRet = tcpW_1byte._DoCmd(bRet, new List<object>
            {
                new byte[]{(byte)ch,(byte)(slotIdx + 1)},
                (byte)cmdctl,
                reserved,
                (byte)0
            }, input);

            if (bRet)
            {
                // The write is confirmed by an empty reply, which clears Text. Data in the reply
                // or a failed call leaves Text uncleared.
                if (input.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }
            }
            else
            {
                Text = Text;
            }
            return bRet;
        }

        protected override bool _doAfterUpdate()
        {
            // Post-update hook; returns true with no further work.
            bool ret = true;
            return ret;
        } 

    }
}
