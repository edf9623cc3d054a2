/*
 * Reads and writes one 16-bit standby flow hysteresis value for a slot, and does so only in the
 * slot M-slave TCP mode; every other update and save override in the class returns false. An
 * update clears Text and TextValue, sends a TcpPara05_R_2byte read for the selected channel and
 * slot, and shows the big-endian reply in Text. A save first validates TextValue in _checkinput
 * against the range for the main unit type. Only then does _dosaveslottcp convert the text and
 * write it with TcpPara05_W_2byte. Both paths take the channel and slot from TDIInfo_List.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Page for the standby flow hysteresis. It is reachable only through the TCP slot-slave paths;
    /// every other path returns false.
    /// </summary>
    public class TDPI_StandbyFlowRateHysteresis : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Standby Flow Rate(Hysteresis)";
            }
        }

        #region 更新和保存操作 覆盖列表基类

        /// <summary>
        /// Returning false marks this mode as unsupported whatever ret was on entry, and the same
        /// holds for each override below that only returns false.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

         protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        #endregion

        #region 更新和保存操作 覆盖列表子类-总配
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            // A false ret on entry skips the device read and is passed on unchanged.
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
        #endregion

        #region 更新和保存操作 覆盖列表子类-desub
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-总配
        protected override bool _saveSlotMaster(bool ret)
        {
           return false;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-desub
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }
        #endregion

       
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
         
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // Validation runs before the write, so Convert.ToUInt16 in _dosaveslottcp only
                // receives text that already parsed and lies within 0 to 4100 at most, which fits
                // 16 bits.
                ret = _checkinput();

                if(ret)
                {
                    ret = _dosaveslottcp();
                }
            }

            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }

        #region 专用函数

        /// <summary>
        /// Reads parameter address 0x00FE, with the low byte 0xFE sent before the high byte 0x00.
        /// The value is unsigned, so it never shows as negative.
        /// </summary>
        private bool _doupdateslottcp()
        {
            // Both fields are cleared first, so a failed command or a reply shorter than two
            // elements leaves Text empty rather than showing an older value.
            Text = "";
            TextValue = "";

            TcpPara05_R_2byte cmd = new TcpPara05_R_2byte();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            // The slot index is sent one higher than stored, so slot 0 goes out as 1.
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte lsb = (byte)0xFE;
            byte msb = (byte)0x00;

            b = cmd._DoCmd(b, new List<object>() { new byte[] { (byte)CH, (byte)(slotindex + 1) }, lsb, msb }, cmd_return);

            if (b)
            {
                if (cmd_return.Count >= 2)
                {
                    // Reply elements must be boxed bytes for these unboxing casts. Element 0 is
                    // the high byte, so 0x02 and 0x08 give 520.
                    int tuval = (int)((byte)cmd_return[0] << 8 | (byte)cmd_return[1]);

                    Text = tuval.ToString();
                }
            }

            return b;
        }

       

        /// <summary>
        /// The write must use the same 0x00FE address as the read. An empty reply counts as success
        /// and clears the field.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara05_W_2byte cmd = new TcpPara05_W_2byte();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte lsb = (byte)0xFE;
            byte msb = (byte)0x00;

            // For example, 4100 splits into msb1 = 0x10 and lsb1 = 0x04, and msb1 is placed before
            // lsb1 in the command, the same order the read decodes.
            UInt16 su16 = Convert.ToUInt16(TextValue);
            byte lsb1 = (byte)(su16 & 0x00ff);
            byte msb1 = (byte)((su16 & 0xff00) >> 8);

            b = cmd._DoCmd(b, new List<object>() { new byte[] { (byte)CH, (byte)(slotindex + 1) }, lsb, msb, msb1, lsb1 }, cmd_return);

            if (b)
            {
                if (cmd_return.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    // A non-empty reply keeps the typed value in TextValue and leaves Text as it
                    // was.
                    TextValue = this.TextValue;
                }
            }

            return b;
        }

        /// <summary>
        /// The allowed maximum depends on the main unit type: 520, 1040, 2080 or 4100. Any other
        /// type leaves res false, so the save is refused.
        /// </summary>
        private bool _checkinput()
        {
            bool res = false;

            Int32 ans;
            // Non-numeric text fails at once, before the unit type is looked at.
            if (!Int32.TryParse(TextValue, out ans))
            {
                return false;
            }

            switch ((MAIN_TYPE)TDIInfo_List.AmsType.Content)
            {
                // For example, a TM25 unit accepts 1040 but rejects 1041 and any negative value.
                case MAIN_TYPE.TM24:
                    if (ans >= 0 && ans <= 520)
                    {
                        res = true;
                    }
                    break;
                case MAIN_TYPE.TM25:
                    if (ans >= 0 && ans <= 1040)
                    {
                        res = true;
                    }
                    break;
                case MAIN_TYPE.TM26:
                    if (ans >= 0 && ans <= 2080)
                    {
                        res = true;
                    }
                    break;
                case MAIN_TYPE.TM27:
                    if (ans >= 0 && ans <= 4100)
                    {
                        res = true;
                    }
                    break;
            }


            return res;
        }
        #endregion

        protected override bool _doAfterUpdate()
        {
            // No follow-up work is done after an update, so this always reports success.
            bool res = true;

            return res;
        }

    }
}
