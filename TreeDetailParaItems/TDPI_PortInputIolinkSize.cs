/*
 * Shows and sets a slot port's IO-Link input size as a choice of even byte counts, where the list
 * index times two is the byte count. The slot master and slot MSlave paths read address 0x02 with
 * Cmd2_72 and write it with Cmd2_71 after that read. The slot MSlave TCP path uses TcpPara02_R and
 * TcpPara02_W. The non-TCP list runs to 32 bytes only on a CCLINKMASTER machine with IfAdvance set
 * and otherwise stops at 14, while the TCP list always runs to 32. Every read resets Item_Selected
 * to -1, so a save needs a selection made afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PortInputIolinkSize : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Port INPUT IO-Link Size";
            }
        }

        #region _updateXX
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

        #region _saveXX
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// No text check is needed here: the value comes from the list index, and a missing
        /// selection is refused inside _dosaveslot.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }

            return ret;
        }

        /// <summary>
        /// This takes the same route as the slot master save: read address 0x02, then write the
        /// doubled index.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }

            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }

            return ret;
        }

        /// <summary>
        /// A false flag is passed back unchanged; a true one leads to the TCP write.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }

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

        /*****************************************************/

        private bool _doupdateslot()
        {
            // The list is rebuilt on each read because its length depends on the machine type and
            // the IfAdvance flag at that moment.
            Text = "";
            Itemm = new List<string>();
            // IfAdvance is cast straight to bool, so its Content must hold a bool whenever the
            // machine type is CCLINKMASTER. For other machine types, the && skips that cast.
            if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.CCLINKMASTER && (bool)TDIInfo_List.IfAdvance.Content)
            {
                Itemm.Add("0byte");
                Itemm.Add("2byte");
                Itemm.Add("4byte");
                Itemm.Add("6byte");
                Itemm.Add("8byte");
                Itemm.Add("10byte");
                Itemm.Add("12byte");
                Itemm.Add("14byte");
                Itemm.Add("16byte");
                Itemm.Add("18byte");
                Itemm.Add("20byte");
                Itemm.Add("22byte");
                Itemm.Add("24byte");
                Itemm.Add("26byte");
                Itemm.Add("28byte");
                Itemm.Add("30byte");
                // This list has 17 entries, indices 0 to 16, for 0 to 32 bytes.
                Itemm.Add("32byte");
            }
            else
            {
                Itemm.Add("0byte");
                Itemm.Add("2byte");
                Itemm.Add("4byte");
                Itemm.Add("6byte");
                Itemm.Add("8byte");
                Itemm.Add("10byte");
                Itemm.Add("12byte");
                // This list has 8 entries, indices 0 to 7, for 0 to 14 bytes.
                Itemm.Add("14byte");
            }
            // The reset means _dosaveslot refuses to write until an entry is picked from this
            // refreshed list.
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_72 CmdModeSet = new Quabelix.AddCommand.Cmd2_72();
            bool ISOk = true;

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;
            int per = 0;
            byte addr = 0x02;

            List<object> ReadVal = new List<object>();

            // SlotIndex goes in 0-based, with per 0 and addr 0x02. The reply needs at least three
            // items.
            ISOk = CmdModeSet._DoCmd(ISOk,
                new List<object> { channl, slotidx, per, addr }, ReadVal);

            if (ISOk)
            {
                if (!(ReadVal.Count < 3))
                {
                    // Item 1 of the reply is the size in bytes; item 2 is not used here.
                    int val = (byte)ReadVal[1];

                    // A reported size of 6 shows index 3, "6byte". An odd size falls to the lower
                    // entry, and any size above the list's top entry is shown as its byte count.
                    Text = (val / 2 < Itemm.Count) ? Itemm[val / 2] : val + "byte";
                    Item_Selected = -1;
                }
            }

            return ISOk;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("0byte");
            Itemm.Add("2byte");
            Itemm.Add("4byte");
            Itemm.Add("6byte");
            Itemm.Add("8byte");
            Itemm.Add("10byte");
            Itemm.Add("12byte");
            Itemm.Add("14byte");
            Itemm.Add("16byte");
            Itemm.Add("18byte");
            Itemm.Add("20byte");
            Itemm.Add("22byte");
            Itemm.Add("24byte");
            Itemm.Add("26byte");
            Itemm.Add("28byte");
            Itemm.Add("30byte");
            Itemm.Add("32byte");
            // The TCP path always offers the full 0..32 list, whatever the machine type.
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara02_R TCPCmd = new Quabelix.TCPParameterComand.TcpPara02_R();
            bool ISOk = true;

            List<object> ReadVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0x00;      //平台
            byte tcppara = 0;

            // The address bytes are the channel and SlotIndex plus one, then selector 0x00 and
            // parameter 0.
            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara }, ReadVal);

            if (ISOk)
            {
                if (!(ReadVal.Count < 1))
                {
                    byte val = (byte)ReadVal[0];

                    // A reply byte of 10 selects index 5, "10byte".
                    Text = Itemm[val / 2];
                    Item_Selected = -1;
                }
            }

            return ISOk;
        }

        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_72 CmdModeGet = new Quabelix.AddCommand.Cmd2_72();
            Quabelix.AddCommand.Cmd2_71 CmdModeSet = new Quabelix.AddCommand.Cmd2_71();
            bool ISOk = true;

            List<object> ReadVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;
            int per = 0;
            byte addr = 0x02;

            byte val = 0;

            if (Item_Selected < 0)
            {
                return false;
            }
            // Index to byte count: index 4 is sent as 8 bytes. Index -1 (no selection) is refused
            // above.
            val = (byte)(Item_Selected * 2);

            // The read comes first because the write reuses item 2 of its reply. No write is sent
            // if the read fails or returns fewer than three items.
            ISOk = CmdModeGet._DoCmd(ISOk,
                new List<object> { channl, slotidx, per, addr }, ReadVal);
            
            if (ISOk)
            {
                if (!(ReadVal.Count < 3))
                {
                    byte wrillegalval = val;
                    byte val1 = (byte)ReadVal[2];

                    List<object> WriteVal = new List<object>();
                    WriteVal.Clear();

                    // The write sends the byte count and the read-back item 2 unchanged, with addr
                    // last.
                    ISOk = CmdModeSet._DoCmd(ISOk,
                        new List<object> { channl, slotidx, per, wrillegalval, val1, addr }, WriteVal);

                    if (ISOk)
                    {
                        // A non-empty write reply clears the text and the selection.
                        if (!(WriteVal.Count < 1))
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply or a failed read shows "--" and keeps the selection, so
                    // the same choice can be saved again.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }

            return ISOk;
        }

        private bool _dosaveslottcp()
        {
            // Unlike the non-TCP save, no read comes before this write; the TCP write takes only
            // the value.
            Quabelix.TCPParameterComand.TcpPara02_W TCPCmd = new Quabelix.TCPParameterComand.TcpPara02_W();
            bool ISOk = true;

            List<object> WriteVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0x00;      //平台
            byte tcppara = 0;
            byte val = 0;
            if (Item_Selected < 0)
            {
                return false;
            }
            // Index 16 becomes 32 bytes, the top entry of the TCP list.
            val = (byte)(Item_Selected * 2);

            // TCP write of the same doubled byte count.
            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara, (byte)val }, WriteVal);

            if (ISOk)
            {
                // An empty TCP reply clears the text and the selection; otherwise the selection
                // stays.
                if (WriteVal.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }

            return ISOk;
        }

        /*****************************************************/

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
