/*
 * Reads and writes a two-byte counter limit for control 0x1a (26) on the chosen channel and slot,
 * over serial commands or the TcpPara02 read/write commands. Every override receives a success
 * flag from the base class. Handled modes call the private device routine only when the flag is
 * true and return its result. Non-slot Master and MSlave modes return false. Writes are gated by
 * _checkinput so that only 1..65000 reaches the high/low byte split. Reads empty Text and
 * TextValue and then set Text to the decoded value.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;

using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_26CounterLimitRDX : TreeDetailParaItem
    {
        #region Product Properties

        public override string Collection_Name
        {
            get
            {
                // Label shown in the parameter tree.
                return "Ch26:Counter Limit Value(1k-65000k)";
            }
        }

        #endregion Product Properties

        /// <summary>
        /// Not supported for this item; false is returned regardless of the flag.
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
        /// No TCP read in the master-slot mode; the flag passes straight through and Text is left
        /// as it was.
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
        /// _checkinput runs before _dosaveslot because Convert.ToUInt16 there would throw on
        /// non-numeric text or on values over 65535.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)//确认可以进行设置
            {
                ret = _checkinput();

                if (ret)
                {
                    ret = _dosaveslot();
                }               
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();

                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }
        /// <summary>
        /// The TCP master-slot save is a no-op that returns ret unchanged.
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
                ret = _checkinput();

                if (ret)
                {
                    ret = _dosaveslottcp();
                }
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
        private bool _doupdateslot()//0x54
        {
            //a.将Text和TextValue清空
            Text = "";
            // Clearing both fields up front means a failed or incomplete read shows no stale
            // number. Cmd2_84 is sent channel, SlotIndex as stored, and control 0x1a.
            TextValue = "";
            //1.建立命令类的实例
            Cmd2_84 cmd = new Cmd2_84();
            //2.建立传入参数
            bool ret = true;
            List<object> input = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slotIdx = (int)TDIInfo_List.SlotIndex.Content;
            int cmdctl = 0x1a;//26;
            ret = cmd._DoCmd(ret, new List<object>() { ch, slotIdx, cmdctl }, input);
            //3.对返回值进行处理
            if (ret)//成功
            {
                Text = "";//传递的是Byte Array
                // Element 0 of the reply is skipped; elements 1 and 2 hold the value high byte
                // first. Fewer than three elements displays "--".
                if (input.Count >= 3)//Count大于等于3
                {
                    // Example: {x, 0x00, 0x64} gives 0*256 + 100 = 100. Each element is unboxed as
                    // byte, so a boxed int would throw InvalidCastException.
                    int localval = ((byte)input[1] << 8) + ((byte)input[2]);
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
        private bool _doupdateslottcp()//0x02
        {
            //a.Text和TextValue变量的初始化
            Text = "";
            // TCP read via TcpPara02_R_2byte. Its reply is just the two value bytes. Too few bytes
            // leaves Text empty instead of "--".
            TextValue = "";
            //b.执行命令文件
            TcpPara02_R_2byte tcpR_2byte = new TcpPara02_R_2byte();
            //变量初始化
            bool bRet = true;
            List<object> input = new List<object>();
            //传递的参数
            int ch = (int)TDIInfo_List.Channel.Content;
            int slotIdx = (int)TDIInfo_List.SlotIndex.Content;
            byte cmdctl = 0x1a;         //26
            byte reserved = 0;          //reserved
            // Slot goes out as SlotIndex + 1 in the TCP frame (index 2 is sent as 3), whereas
            // serial commands receive it unchanged. Channel and slot are truncated to one byte
            // each.
            bRet = tcpR_2byte._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(slotIdx + 1) }, cmdctl, reserved }, input);
            //the returned data will be extracted, and the command is executed successfully
            if (bRet)
            {
                if (input.Count >= 2)
                {
                    // Example: {0x27, 0x10} gives 39*256 + 16 = 10000.
                    int localval = ((byte)input[0] << 8) + ((byte)input[1]);
                    Text = localval.ToString();
                }
            }
            return bRet;
        }

        private bool _dosaveslot()//0x4F
        {
            //1.Creating a command file Instance
            Cmd2_79 conparas = new Cmd2_79();
            // Serial write via Cmd2_79, whose arguments are channel, slot, 0x1a, then the value
            // high byte and low byte.
            bool ret = true;
            List<object> input = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slotIdx = (int)TDIInfo_List.SlotIndex.Content;
            int cmdctl = 0x1a;//26
            //HH LL 전송 순서 주의
            //HIBYTE LOBYTE
            int localval = Convert.ToUInt16(TextValue);
            // Example: 10000 = 0x2710 gives loByte 0x10 (16) and hiByte 0x27 (39).
            byte loByte = (byte)(localval & 0xff);
            byte hiByte = (byte)((localval & 0xff00) >> 8);
            //b.轮询出返回值
            ret = conparas._DoCmd(ret, new List<object>() { ch, slotIdx, cmdctl, hiByte, loByte }, input);
            //3.Returns successful
            if (ret)
            {
                //Returns zero data if successful
                Text = "";
                // A successful call clears Text. TextValue is cleared only if the reply carries at
                // least one element.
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
        private bool _dosaveslottcp()//0x02
        {
            // TCP write via TcpPara02_W_2byte; the frame is slot pair, control, reserved zero,
            // high byte, low byte.
            TcpPara02_W_2byte tcpW_2byte = new TcpPara02_W_2byte();
            //变量初始化
            bool bRet = true;
            List<object> input = new List<object>();
            //传递的参数
            int ch = (int)TDIInfo_List.Channel.Content;
            int slotIdx = (int)TDIInfo_List.SlotIndex.Content;
            int cmdctl = 0x1a;         //26
            byte reserved = 0;          //reserved
            // The caller checks the range before this save; the text is parsed as UInt16 and
            // sent.
            int localval = Convert.ToUInt16(TextValue);
            byte loByte = (byte)(localval & 0xff);
            byte hiByte = (byte)((localval & 0xff00) >> 8);
            bRet = tcpW_2byte._DoCmd(bRet, new List<object>
            {
                new byte[]{(byte)ch,(byte)(slotIdx + 1)},
                (byte)cmdctl,
                reserved,
                hiByte,
                loByte
            }, input);

            if (bRet)
            {
                // Success here means an empty reply list, and only then are Text and TextValue
                // cleared. Returned data or a failed call leaves both uncleared.
                if (input.Count == 0)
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
            return bRet;
        }
        #region Data Check
        /// <summary>
        /// Range 1 to 65000 matches the "1k-65000k" label; non-numeric or empty text fails the
        /// check.
        /// </summary>
        private bool _checkinput()//1-65000
        {
            bool ret = false;
            int i;
            // Examples: "abc" and "" fail TryParse, "0" fails the lower bound, and "65000" passes.
            if (int.TryParse(TextValue, out i) && i >= 1 && i <= 65000)
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }  
        #endregion  
        protected override bool _doAfterUpdate()
        {
            // Nothing to do after an update; returns true.
            bool ret = true;
            return ret;
        } 
    }
}
