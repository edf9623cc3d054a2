/*
 * Reads and writes a slot's 16-bit standby flow-rate threshold. Only the slot M-slave TCP update
 * and save overrides do any work, and every other mode returns false. An update clears both
 * fields, sends a TcpPara04_R_2byte read addressed by channel and slot, and decodes the big-endian
 * reply into Text. A save validates TextValue in _checkinput against the range for the slot's AMS
 * type. Only after that passes does _dosaveslottcp convert the value and send it with
 * TcpPara04_W_2byte. The read and the write pass the same channel, slot and selector bytes, so
 * both reach the same value.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Standby flow-rate threshold of a slot, handled only over TCP in M-slave mode. The accepted
    /// range depends on the slot's AMS type.
    /// </summary>
    public class TDPI_StandbyFlowRateThreshold : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Standby Flow Rate(Threshold)"; }
        }
        /// <summary>
        /// Unsupported modes return false regardless of ret, and so does each later override that
        /// only returns false.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        #region

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            // A false ret on entry skips the device read.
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

        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // The range check comes first, so the write never sees text that failed to parse
                // or lies outside the AMS range.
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
            return false;
        }

        #endregion
        #region functions

        private bool _doupdateslottcp()
        {
            // Cleared before the read, so Text stays empty when the command fails or the reply has
            // fewer than two elements.
            this.Text = "";
            this.TextValue = "";

            TcpPara04_R_2byte tcpr;
            tcpr = new TcpPara04_R_2byte();
            bool ret = true;
            List<object> adResponseData;
            adResponseData = new List<object>();
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            // The stored slot index is sent plus one, so slot 2 goes out as 3.
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output

            ret = tcpr._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect }, adResponseData);
            if (ret)
            {
                // Reply elements must be boxed bytes for the unboxing casts below to succeed.
                if (adResponseData.Count >= 2)
                {
                    // Big-endian decoding. For example, 0x04 and 0x1A give 1050.
                    int itimevalue = (((byte)adResponseData[0]) << 8) + (byte)adResponseData[1];
                    this.Text = itimevalue.ToString();
                }
            }
            return ret;
        }


        private bool _dosaveslottcp()
        {
            TcpPara04_W_2byte CMD_82;
            CMD_82 = new TcpPara04_W_2byte();
            bool ret = true;
            List<object> adResponseData = new List<object>();

            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output

            // TextValue must parse as 0 to 65535. Every range accepted by _checkinput fits,
            // including the largest at 4200.
            int ivalue = (int)(Convert.ToUInt16(TextValue));
            byte iv1 = (byte)(ivalue & 0xff);
            // The high byte is sent first. For example, 4200 gives iv2 = 0x10 and iv1 = 0x68.
            byte iv2 = (byte)((ivalue & 0xff00) >> 8);

            // The value bytes follow the selector in high-then-low order, matching how the read
            // decodes them.
            ret = CMD_82._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect, iv2, iv1}, adResponseData);
            if (ret)
            {
                // An empty reply means the write was accepted.
                if (adResponseData.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    // Any non-empty reply leaves TextValue as entered, and Text keeps its current
                    // value.
                    this.TextValue = TextValue;
                }
            }
            return ret;
        }
        
        #endregion

        //standby
        private bool _checkinput()
        {
            // bcheck records whether the switch matched a range, and bref, the returned result,
            // ends up equal to it.
            bool bref = false;
            bool bcheck = false;

            // Non-numeric text fails the check.
            int idata;
            if (!int.TryParse(this.TextValue, out idata))
            {
                return false;
            }
            #region
            // Each AMS type doubles the previous range: 5 to 525, 10 to 1050, 20 to 2100 and 40 to
            // 4200. Any other AMS type matches no case and the value is rejected.
            switch ((int)TDIInfo_List.AmsType.Content)
            {
                case (int)Cmd2_72.amsTypes.AMS_100:
                    {
                        // Lower bounds are not zero: an AMS_100 slot rejects 4 and accepts 5
                        // through 525 inclusive.
                        if (idata >= 5 && idata <= 525)
                        {
                            bcheck = true;
                        }
                        break;
                    }
                case (int)Cmd2_72.amsTypes.AMS_250:
                    {
                        if (idata >= 10 && idata <= 1050)
                        {
                            bcheck = true;
                        }
                        break;
                    }
                case (int)Cmd2_72.amsTypes.AMS_500:
                    {
                        if (idata >= 20 && idata <= 2100)
                        {
                            bcheck = true;
                        }
                        break;
                    }
                case (int)Cmd2_72.amsTypes.AMS_1000:
                    {
                        // For example, 4200 passes here while 4201 and 39 are rejected.
                        if (idata >= 40 && idata <= 4200)
                        {
                            bcheck = true;
                        }
                        break;
                    }
            }
            #endregion
            if (bcheck)
            {
                bref = true;
            }
            else
            {
                bref = false;
            }
            return bref;
        }

        protected override bool _doAfterUpdate()
        {
            // Nothing runs after an update, so success is always reported.
            bool ret = true;

            return ret;
        }



    }
}
