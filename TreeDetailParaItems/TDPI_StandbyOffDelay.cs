/*
 * Reads and writes a slot's standby off delay as a 16-bit number from 0 to 9999 through the
 * TcpPara07 read and write commands. Only the slot M-slave TCP update and save overrides reach the
 * device, and every other mode returns false. An update clears Text and TextValue and then shows
 * the big-endian reply in Text. A save calls _checkinput before _dosaveslottcp, so only checked
 * text is converted and sent. The channel and slot come from TDIInfo_List on both paths.
 */
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    //Standby off delay
    public class TDPI_StandbyOffDelay : TreeDetailParaItem
    {
        /// <summary>
        /// Standby off delay of a slot, handled only over TCP in M-slave mode.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Standby Off Delay"; }
        }
        /// <summary>
        /// Returning false marks this mode unsupported regardless of ret, and the later overrides
        /// that only return false do the same.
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
            // A false ret on entry skips the read and is returned as is.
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
                // Checking first keeps out-of-range or non-numeric text away from Convert.ToUInt16
                // in the write.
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
            // Clearing first means a failed command or a reply under two elements leaves Text
            // empty.
            this.Text = "";
            this.TextValue = "";

            TcpPara07_R_2byte tcpr;
            tcpr = new TcpPara07_R_2byte();
            bool ret = true;
            List<object> adResponseData;
            adResponseData = new List<object>();
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            // The slot goes out as its stored index plus one, so slot 0 is sent as 1.
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output

            ret = tcpr._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect }, adResponseData);
            if (ret)
            {
                // Elements must be boxed bytes for the unboxing casts below.
                if (adResponseData.Count >= 2)
                {
                    // Big-endian decoding. For example, 0x27 and 0x0F give 9999.
                    int itimevalue = (((byte)adResponseData[0]) << 8) + (byte)adResponseData[1];
                    this.Text = itimevalue.ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara07_W_2byte CMD_82;
            CMD_82 = new TcpPara07_W_2byte();
            bool ret = true;
            List<object> adResponseData = new List<object>();

            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output

            // Values up to 9999 fit in the two bytes. Text that is not a number from 0 to 65535
            // makes Convert throw.
            int ivalue = (int)(Convert.ToUInt16(TextValue));
            byte iv1 = (byte)(ivalue & 0xff);
            // The high byte is sent first. For example, 9999 gives iv2 = 0x27 and iv1 = 0x0F.
            byte iv2 = (byte)((ivalue & 0xff00) >> 8);

            // The value bytes follow the selector high byte first, matching the read's decoding.
            ret = CMD_82._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect, iv2, iv1}, adResponseData);
            if (ret)
            {
                // An empty reply means the write was accepted, so the fields are cleared for
                // reading back.
                if (adResponseData.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    // Any non-empty reply leaves the entered TextValue in place and does not touch
                    // Text.
                    this.TextValue = TextValue;
                }
            }
            return ret;
        }

        /// <summary>
        /// Accepts 0 to 9999 inclusive. Non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool bref = false;
            int idata;
            if (!int.TryParse(this.TextValue, out idata))
            {
                return false;
            }
            // Both bounds are inclusive: 0 and 9999 pass, while 10000 and -1 fail.
            if (idata >= 0 && idata <= 9999)
            {
                bref = true;
            }
            else
            {
            }
            return bref;
        }

        #endregion
        protected override bool _doAfterUpdate()
        {
            // No follow-up work is done after an update, so this always reports success.
            bool ret = true;

            return ret;
        }
    }
}
