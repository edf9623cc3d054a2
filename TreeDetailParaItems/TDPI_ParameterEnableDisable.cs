/*
 * Reads and writes an on/off flag for a slot over TCP through TcpPara00_R and TcpPara00_W, and
 * only on the slot-MSlave TCP hooks; every other update and save override returns false. Index 0
 * is "Disable" and index 1 is "Enable", matching the byte the device returns and accepts. An
 * update shows the current label with Item_Selected left at -1, and a save writes the chosen index
 * with the same address and sub-index bytes the read uses.
 */
using System;
using System.Collections.Generic;

using Quabelix.NoWire;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_ParameterEnableDisable : TreeDetailParaItem
    {

        public override String Collection_Name
        {
            get
            {
                return "Parameter Enable/Disable";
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
        /// The TCP read runs only when ret is true; otherwise false is passed through.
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

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }

        /// <summary>
        /// The list is rebuilt on each call, so a byte of 0 maps to "Disable" and 1 to "Enable".
        /// Text starts empty, so an empty reply leaves nothing shown.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;

            TcpPara00_R tcpmd = new TcpPara00_R();
            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            byte sub0 = 0xFE;
            byte sub1 = 0x00;

            // The address is {channel, SlotIndex + 1} with sub-indices 0xFE, 0x00; channel 1 with
            // SlotIndex 2 becomes {1, 3}.
            m_Result = tcpmd._DoCmd(m_Result, new List<object> { new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1 }, liRc);

            if (m_Result)
            {
                if (liRc.Count >= 1)
                {

                    // The first reply element must be a boxed byte; unboxing another type throws.
                    byte param = (byte)liRc[0];
                    if (param == 0x00 || param == 0x01)
                    {
                        Text = Itemm[param];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // Any other byte shows "--" and turns the result false even though the
                        // command succeeded.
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
            TcpPara00_W tcpmd = new TcpPara00_W();

            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            byte sub0 = 0xFE;
            byte sub1 = 0x00;
            // With nothing selected (-1) no flag byte is written.
            if (Item_Selected != 0 && Item_Selected != 1)
            {
                return false;
            }
            // Only 0 or 1 reach this cast, so a selection such as 2 is also refused before
            // sending.
            byte index = (byte)(Item_Selected);

            m_Result = tcpmd._DoCmd(m_Result, new List<object> { new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1, index }, liRc);
            if (m_Result)
            {
                // Only an empty reply clears Text and the selection, so the next update must read
                // the flag again.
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
