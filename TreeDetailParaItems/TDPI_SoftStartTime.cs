/*
 * A numeric soft-start time item that does device I/O only through the slot-slave TCP hooks; every
 * other update and save hook returns false without a command. A read fetches two bytes with
 * TcpPara03_R_2byte and shows them in Text as one big-endian number. A save first checks that
 * TextValue is 0 to 1500, then sends it high byte first through TcpPara03_W_2byte. The value to
 * save is taken from TextValue, while the device value is shown in Text.
 */
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_SoftStartTime : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Soft Start Time"; }
        }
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

        /// <summary>
        /// The range check runs before the write, so text that is out of range or not a number
        /// returns false and nothing is sent.
        /// </summary>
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
            return false;
        }

        #endregion

        #region functions

        /// <summary>
        /// Clears both strings first, so a failed or short reply leaves the item blank. The
        /// command's result is returned even when fewer than two bytes come back.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";

            TcpPara03_R_2byte tcpr;
            tcpr = new TcpPara03_R_2byte();
            bool ret = true;
            List<object> adResponseData;
            adResponseData = new List<object>();
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output

            ret = tcpr._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect }, adResponseData);
            if (ret)
            {
                if (adResponseData.Count >= 2)
                {
                    // Byte 0 is the high byte: a reply of 0x05, 0xDC gives 5 * 256 + 220 = 1500.
                    int itimevalue = (((byte)adResponseData[0]) << 8) + (byte)adResponseData[1];
                    this.Text = itimevalue.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Called only after _checkinput has passed, so TextValue holds 0 to 1500 and
        /// Convert.ToUInt16 stays within range.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara03_W_2byte CMD_82;
            CMD_82 = new TcpPara03_W_2byte();
            bool ret = true;
            List<object> adResponseData = new List<object>();

            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output

            int ivalue = (int)(Convert.ToUInt16(TextValue));
            byte iv1 = (byte)(ivalue & 0xff);
            // 1500 is 0x05DC, so iv2 is 0x05 and iv1 is 0xDC. iv2 is sent first to match the
            // big-endian read.
            byte iv2 = (byte)((ivalue & 0xff00) >> 8);

            ret = CMD_82._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect, iv2, iv1}, adResponseData);
            if (ret)
            {
                // An empty reply counts as accepted and clears both strings so the next read
                // reloads them. Otherwise the entered text is kept.
                if (adResponseData.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = TextValue;
                }
            }
            return ret;
        }

        /// <summary>
        /// Accepts 0 to 1500 inclusive. Non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool bref = false;
            int idata;
            if (!int.TryParse(this.TextValue, out idata))
            {
                return false;
            }
            // Negative numbers parse as integers but fail this range check.
            if (idata >= 0 && idata <= 1500)
            {
                bref = true;
            }
            else
            {
            }
            return bref;
        }

        #endregion

        /// <summary>
        /// No extra step follows an update; this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }



    }
}
