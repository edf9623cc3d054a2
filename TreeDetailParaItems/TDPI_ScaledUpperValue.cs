/*
 * Shows and edits a signed 16-bit per-slot value under the label "Scaled Upper Value", held as
 * decimal text in Text and TextValue. Each override acts only when the incoming ret is true. The
 * slave slot read uses Cmd2_120 and the slave TCP read uses TcpPara02_R_2byte. The slave slot save
 * and the slave TCP save validate TextValue with _checkinput, then write with Cmd2_121 or
 * TcpPara02_W_2byte. The master slot and master TCP slot paths pass ret through without any
 * command, and the non-slot master and slave paths return false.
 */
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;
using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_ScaledUpperValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Scaled Upper Value";
            }
        }

        #region 更新和保存操作 覆盖列表基类

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The master slot read sends nothing; a true ret is returned as it is.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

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
        
        #endregion

        #region 更新和保存操作 覆盖列表子类-总配
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-desub
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-总配
        /// <summary>
        /// The master slot save writes nothing and just passes ret on.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-desub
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
        #endregion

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

        #region 专用函数
        private bool _doupdateslot()
        {
            // Clearing first means that a failed or short read shows an empty field.
            Text = "";
            TextValue = "";

            Cmd2_120 cmd = new Cmd2_120();

            bool b = true;

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte para = 0;

            List<object> cmd_return = new List<object>();

            // The serial read sends the channel, the unmodified slot index and a zero byte
            // parameter.
            b = cmd._DoCmd(b, new List<object>() { CH, slotindex, para }, cmd_return);

            if (b)
            {
                if (cmd_return.Count >= 3)
                {
                    // Bytes 1 and 2 form the value, high byte first, and the 16-bit cast restores
                    // the sign. For example, 0xFF and 0xFE combine to 65534, which becomes -2.
                    // With fewer than three bytes, Text stays empty.
                    Int16 tuval = (Int16)((Int16)(byte)cmd_return[1] << 8 | (byte)cmd_return[2]);

                    Text = tuval.ToString();
                }
            }

            return b;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara02_R_2byte cmd = new TcpPara02_R_2byte();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte lsb = (byte)0x00;
            byte msb = (byte)0x00;

            // The TCP address uses slotindex + 1, so slot index 0 goes out as 1.
            b = cmd._DoCmd(b, new List<object>() { new byte[] { (byte)CH, (byte)(slotindex + 1) }, lsb, msb }, cmd_return);

            if (b)
            {
                if (cmd_return.Count >= 2)
                {
                    // Here the value is in reply bytes 0 and 1; the cast turns 0x80 and 0x00 into
                    // -32768.
                    Int16 tuval = (Int16)((byte)cmd_return[0] << 8 | (byte)cmd_return[1]);

                    Text = tuval.ToString();
                }
            }

            return b;            
        }

        private bool _dosaveslot()
        {
            Cmd2_121 cmd = new Cmd2_121();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;

            byte para = 0;

            // The checked text is parsed as a signed 16-bit value and split from its
            // two's-complement form. For example, -2 gives msb 0xFF and lsb 0xFE, and 300 gives
            // 0x01 and 0x2C.
            int su16 = Convert.ToInt16(TextValue);
            byte lsb = (byte)(su16 & 0x00ff);
            byte msb = (byte)((su16 & 0xff00) >> 8);

            // The high byte goes before the low byte, after the zero parameter.
            b = cmd._DoCmd(b, new List<object>() { CH, slotindex, para, msb, lsb  }, cmd_return);

            if (b)
            {
                Text = "";

                // Success clears Text, and TextValue is cleared only when at least one reply byte
                // came back.
                if (cmd_return.Count >= 1)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = this.TextValue;
                }
            }
            else
            {
                TextValue = this.TextValue;
            }

            return b;
        }

        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte cmd = new TcpPara02_W_2byte();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte lsb = (byte)0x00;
            byte msb = (byte)0x00;

            int su16 = Convert.ToInt16(TextValue);
            byte lsb1 = (byte)(su16 & 0x00ff);
            byte msb1 = (byte)((su16 & 0xff00) >> 8);

            // The address and two zero bytes come first, then the value high byte first.
            b = cmd._DoCmd(b, new List<object>() { new byte[] { (byte)CH, (byte)(slotindex + 1) }, lsb, msb, msb1, lsb1 }, cmd_return);

            if (b)
            {
                // An empty successful reply clears both fields. A failed send changes neither
                // field.
                if (cmd_return.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = this.TextValue;
                }
            }
           
            return b;  
        }

        /// <summary>
        /// Empty, non-numeric or out-of-range text returns false. Any value that does parse below
        /// -32766 is rejected.
        /// </summary>
        private bool _checkinput()
        {
            bool res = false;

            Int16 ans;

            // Int16.TryParse fails for text outside -32768..32767, so such input returns false
            // before the bounds are tested.
            if (Int16.TryParse(TextValue, out ans) && ans >= -32766 && ans <= 32767)
            {
                res = true;
            }
            else
            { 
            }

            return res;  
        }
        #endregion

        /// <summary>
        /// No work follows an update; success is always returned.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool res = true;

            return res;
        }

     }
}
