/*
 * Shows, read-only, one status bit from each of sub-indices 24 to 31 of the selected channel and
 * slot as a hex byte. Both slot update paths call _doupdateslot, which reads each sub-index with
 * Cmd2_81, takes bit 4 of reply element 1 and packs the bits with sub-index 24 in bit 0. No save
 * path writes anything: the Master slot save returns false, the MSlave slot save returns its
 * input, and _dosaveslot only returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Quabelix.AddCommand;
using Quabelix.NoWire;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24_31ExceedOnOffCountLimit : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // No input format appears in this label because the value is only read.
                return "Ch 31-24:Exceeded ON/OFF Counter Limit";
            }
        }
        #region Update
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The read only runs when the incoming flag is true.
        /// </summary>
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
            }
            return ret;
        }

        #endregion

        #region Save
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

        /// <summary>
        /// The flag passes straight through, so this save reports whatever state it was given
        /// without contacting the device.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            return ret;
        }

        #endregion
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Collects bit 4 of reply element 1 for sub-indices 24 to 31 and shows them as one hex
        /// byte.
        /// </summary>
        private bool _doupdateslot()
        {
            // Only Text is cleared; TextValue is left as it was.
            Text = "";

            #region ZW
            bool isSuccess = true;
            Cmd2_81 sendCmd = new Cmd2_81();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            List<int> temparr = new List<int>();
            temparr.Clear();

            for (int subIndex = 24; subIndex < 32; subIndex++)
            {
                // Once a read fails, the remaining sub-indices are skipped and Text ends blank.
                if (isSuccess)
                {
                    List<object> para_send = new List<object>();
                    para_send.Clear();
                    isSuccess = sendCmd._DoCmd(isSuccess,
                    new List<object>() { ch_index, slot_index, subIndex },
                    para_send
                    );

                    if (isSuccess)
                    {
                        if (para_send.Count >= 3)
                        {
                            // Mask 00010000 and a shift by 4 give the bit as 0 or 1. Replies
                            // shorter than three elements add nothing, which later leads to "--".
                            temparr.Add(((((byte)para_send[1]) & System.Convert.ToByte("00010000", 2)) >> 4));
                        }
                    }
                }
            }
            if (isSuccess)
            {
                Text = "";
                if (temparr.Count >= 8)
                {

                    // Sub-index 24 + k fills bit k, so bits set only at sub-indices 25 and 28 give
                    // 2 + 16 = 0x12.
                    byte tempbyte = (byte)(temparr[0]
                        + (temparr[1] << 1)
                        + (temparr[2] << 2)
                        + (temparr[3] << 3)
                        + (temparr[4] << 4)
                        + (temparr[5] << 5)
                        + (temparr[6] << 6)
                        + (temparr[7] << 7));
                    Text = "0x" + tempbyte.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            #endregion
            return isSuccess;

        }

        /// <summary>
        /// TCP read: one TcpPara0B_R_1byte request with sub-index byte 0x08 returns the whole byte;
        /// the slot is addressed as slot_index + 1.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            #region TCP
            TcpPara0B_R_1byte totalSendCmd = new TcpPara0B_R_1byte();
            bool isSuccess = true;
            List<object> para_send = new List<object>();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            byte presubIndex = 0x08;
            byte param = 0x00;

            isSuccess = totalSendCmd._DoCmd(isSuccess, new List<object> { new byte[] {(byte)ch_index,(byte)(slot_index+1)},(byte)presubIndex,(byte)param }, para_send);

            if (isSuccess)
            {
                if (para_send.Count >= 1)
                {
                    byte tempdata = (byte)para_send[0];
                    Text = "0x" + tempdata.ToString("X2");
                }
            }

            #endregion
            return isSuccess;


        }

        /// <summary>
        /// Performs no device call and reports success.
        /// </summary>
        private bool _dosaveslot()
        {
            bool isSuccess = true;
            return isSuccess;


        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
