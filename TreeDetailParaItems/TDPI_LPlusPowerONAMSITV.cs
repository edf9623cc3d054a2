/*
 * Reads and writes a two-choice setting, "Power ON" or "Power OFF", for a slot device over TCP,
 * and only through the slot-MSlave TCP update and save hooks. Every other update and save override
 * returns false without sending anything. An update reads one byte and shows the matching label in
 * Text, leaving Item_Selected at -1. A save sends the chosen list index back as that byte, using
 * the same address and sub-index bytes as the read.
 */
using System;
using System.Collections.Generic;

using Quabelix.NoWire;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_LPlusPowerONAMSITV : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "L+ Power ON AMS ITV";
            }
        }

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

        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlaveTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The TCP read runs only when the incoming ret is true; a false from an earlier step is
        /// returned unchanged.
        /// </summary>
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

        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlaveTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The same pass-through rule applies here: a false ret skips the write.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }

        /// <summary>
        /// The choice list is rebuilt on every call, so index 0 is always "Power ON" and index 1
        /// "Power OFF". Text and the selection are reset before the read, so a failed or empty
        /// reply leaves a blank display.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Power ON");
            Itemm.Add("Power OFF");
            Item_Selected = -1;
            TcpPara10_R_1byte tcpmd = new TcpPara10_R_1byte();
            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            byte sub0 = 0xFE;
            byte sub1 = 0x00;
            // The address goes out as a two-byte array of channel and SlotIndex plus one. For
            // example, channel 2 with SlotIndex 0 becomes {2, 1}.
            m_Result = tcpmd._DoCmd(m_Result, new List<object> { new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1 }, liRc);

            if (m_Result)
            {
                if (liRc.Count >= 1)                {

                    // The first reply element must be a boxed byte; unboxing any other type
                    // throws.
                    byte param = (byte)liRc[0];
                    if (param == 0x00 || param == 0x01)
                    {
                        Text = Itemm[param];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // A byte other than 0 or 1 has no label, so the display shows "--" and the
                        // call reports false even though the command itself succeeded.
                        m_Result = false;
                        Text = "--";
                        Item_Selected = -1;
                    }

                }
            }
            return m_Result;
        }

        private bool _dosaveslottcp()
        {
            TcpPara10_W_1byte tcpmd = new TcpPara10_W_1byte();

            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            byte sub0 = 0xFE;
            byte sub1 = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            // As on the other items, a selection of -1 is refused above.
            byte index = (byte)(Item_Selected);

            // The selected index is the one data byte after the sub-indices; choosing "Power OFF"
            // writes 1.
            m_Result = tcpmd._DoCmd(m_Result, new List<object> { new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1, index }, liRc);
            if (m_Result)
            {
                // Only an empty reply clears the display and selection, so after a write the next
                // update has to read the value again.
                if (liRc.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }


            return m_Result;
        }

        /// <summary>
        /// Nothing follows an update for this item, so it reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
