/*
 * Reads bit 3 of the second Cmd2_81 reply entry for items 2 and 3 of the current channel and slot,
 * and shows the two bits as a hex byte in Text. It is display-only: no save override writes
 * anything, the master saves return false and the slot slave save passes ret through. The TCP
 * overrides return ret unchanged without sending a request.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7OverRangeDetectionAM : TreeDetailParaItem
    {
        #region Override Const
        public override string Collection_Name
        {
            get
            {
                return "Ch 7-0:Over Range Detection";            
            }
        }
        #endregion Override Const
        #region Update

        /// <summary>
        /// The master-level read always fails.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Both slot reads share _doupdateslot and run it only while ret is true.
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

        #endregion Update
        #region Save
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The slot master save is refused, while the slot slave save below returns ret without
        /// writing.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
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
        /// <summary>
        /// Returns false on the first failed item read, leaving Text empty; TextValue is not
        /// touched on this path.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";

            Quabelix.AddCommand.Cmd2_81 com = new Quabelix.AddCommand.Cmd2_81();



            bool update_ok = true;

            int channel = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slot_index = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);

            List<int> did = new List<int>();
            did.Clear();

            // Item 2 becomes result bit 0 and item 3 becomes bit 1.
            for (int i = 2; i < 4; i++)
            {
                if (update_ok)
                {
                    List<object> RecData = new List<object>();
                    RecData.Clear();
                    update_ok = com._DoCmd(update_ok, new List<object> { channel, slot_index, i }, RecData);
                    if (update_ok)
                    {
                        if (RecData.Count >= 3)
                        {
                            // Mask 00001000 picks bit 3; for example, an entry 1 of 0x08 gives 1
                            // and 0xF7 gives 0.
                            did.Add((((byte)RecData[1]) & Convert.ToByte("00001000", 2)) >> 3);
                        }
                    }
                }
            }

            if (update_ok)
            {
                Text = "";
                // For example, item 2 clear and item 3 set give did [0,1], data 2 and Text "0x02".
                // A reply shorter than three entries leaves fewer than two bits and shows "--".
                if (did.Count >= 2)
                {
                    byte data = (byte)(did[0] +
                                               (did[1] << 1));

                    Text = "0x" + data.ToString("X2");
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
            return update_ok;
        }
        /// <summary>
        /// Single-request read through TcpPara07_R_1byte to slot_index + 1, axis 0 and parameter 0,
        /// showing the first reply entry in hex. If the reply has no entries, Text stays empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara07_R_1byte com = new TcpPara07_R_1byte();

            bool update_ok = true;
            List<object> RecData = new List<object>();

            int channel = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slot_index = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);



            byte axis = 0;
            byte para = 0;
            update_ok = com._DoCmd(update_ok, new List<object> { new byte[] { (byte)channel, (byte)(slot_index + 1) }, axis, para }, RecData);

            if (update_ok)
            {
                if (RecData.Count >= 1)
                {
                    byte data = (byte)RecData[0];
                    Text = "0x" + data.ToString("X2");
                }
            }

            return update_ok;
        }

        /// <summary>
        /// Performs no write and reports success.
        /// </summary>
        private bool _dosaveslot()
        {
            bool SetOk = true;
            return SetOk;
        }

        #endregion Save
        /// <summary>
        /// Nothing follows an update, so this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
