/*
 * Shows and sets an on/off flag held in bit 2 of a slot's settings byte, with 0 shown as "Disable"
 * and 1 as "Enable". It works in the slot, remote and remote TCP modes. The slot and remote paths
 * use Cmd2_82 with the EX600 slot type to read two settings bytes. To save, they clear bit 2 of
 * the first byte and insert the selection, then write both bytes back with Cmd2_77. This
 * read-modify-write keeps the other bits unchanged. The remote TCP path instead reads and writes
 * the flag as a single byte with the TcpPara08 commands. Every update resets Itemm and sets
 * Item_Selected to -1. Every save requires Item_Selected to be 0 or 1 and resets it after a
 * confirmed write.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_UnderRange : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:Under Range"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Slot-master and slot-slave modes share _doupdateslot; the remote modes have their own
        /// methods below.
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
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }
        /// <summary>
        /// Remote TCP mode uses the one-byte TcpPara08 path rather than the bit-field commands.
        /// </summary>
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
        }
        /// <summary>
        /// Saving in remote TCP mode writes the selection directly; it does not read the settings
        /// first.
        /// </summary>
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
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

        private bool _doupdateslot()
        {
            Text = "";
            // The list order is the meaning of the bit: index 0 is Disable and index 1 is Enable.
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");

            Text = "";
            Item_Selected = -1;
            Quabelix.AddCommand.Cmd2_82 cmd2_82 = new Quabelix.AddCommand.Cmd2_82();
            // SlotType must be set before _DoCmd, since both the read and the save here rely on
            // the EX600 form of Cmd2_82.
            cmd2_82.SlotType = Quabelix.AddCommand.Cmd2_82.SlotTypes.EX600;
            bool ret = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int bank = 0;
            List<object> str = new List<object>();
            ret = cmd2_82._DoCmd(ret, new List<object>() { ch, slot, bank }, str);
            if (ret)
            {
                if (str.Count >= 3)
                {
                    // Only bit 2 of the second reply element is used. Example: 0x2D (00101101)
                    // masked with 4 gives 4, and shifted right by 2 gives 1, which shows "Enable".
                    int value = ((((byte)str[1]) & Convert.ToByte("00000100", 2)) >> 2);

                    // The masked value can only be 0 or 1, so the index into the two-item list is
                    // always valid.
                    Text = Itemm[value];
                    Item_Selected = -1;
                }
                else
                {
                    // A reply shorter than three elements, or a failed command, is shown as "--".
                    // The command's result is still returned as it is.
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_82 cmd2_82 = new Quabelix.AddCommand.Cmd2_82();
            cmd2_82.SlotType = Quabelix.AddCommand.Cmd2_82.SlotTypes.EX600;
            Quabelix.AddCommand.Cmd2_77 cmd2_77 = new Quabelix.AddCommand.Cmd2_77();
            bool ret = true;
            List<object> get_ret = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int bank = 0;
            // A negative Item_Selected means no choice was made since the last update or save, so
            // nothing is read or written.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected must be 0 or 1 here; -1 is refused above, since it would corrupt the
            // bits above bit 2 once shifted left by 2.
            byte val_M = (byte)Item_Selected;

            // The current bytes are read first, so the write can keep every bit except bit 2.
            ret = cmd2_82._DoCmd(ret, new List<object>() { ch, slot, bank }, get_ret);
            if (ret)
            {
                if (get_ret.Count >= 3)
                {

                    // Example: 0x2D masked with 0xFB gives 0x29, which clears only bit 2.
                    byte val = (byte)((byte)get_ret[1] & 0xFB); //把原來的值保留，只改1個BIT

                    // Continuing the example, a selection of 1 adds 4 to give 0x2D, and 0 leaves
                    // 0x29. Plain addition is enough because bit 2 was cleared on the line above.
                    byte val2 = (byte)(val + (byte)(val_M << 2)); //把原來的值加上新的值（新值先做bit shift）

                    byte val3 = (byte)get_ret[2]; //原本2bit
                    List<object> val4 = new List<object>();
                    val4.Clear();
                    int tmpbank = bank;

                    // Both bytes are written back together, the changed one first and the
                    // untouched one second, using the same channel, slot and bank 0.
                    ret = cmd2_77._DoCmd(ret, new List<object>() { ch, slot, tmpbank, val2, val3 }, val4);
                    if (ret)
                    {
                        // Only a write that returns at least one element clears the text and the
                        // selection. A write with an empty reply leaves both as they were.
                        if (val4.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // When the read fails or returns too little, the write is not attempted. The
                    // selection is kept so that the save can be retried.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
        
            return ret;
        }


        /// <summary>
        /// Performs the same Cmd2_82 read and bit-2 decoding as _doupdateslot, for the remote
        /// serial mode.
        /// </summary>
        private bool _doupdateremote()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");

            Text = "";
            Item_Selected = -1;
            Quabelix.AddCommand.Cmd2_82 cmd2_82 = new Quabelix.AddCommand.Cmd2_82();
            cmd2_82.SlotType = Quabelix.AddCommand.Cmd2_82.SlotTypes.EX600;
            bool ret = true;
            int key_ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int key_bank = 0;
            List<object> str = new List<object>();
            ret = cmd2_82._DoCmd(ret, new List<object>() { key_ch, slot, key_bank }, str);
            if (ret)
            {
                if (str.Count >= 3)
                {
                    int value = (((((byte)str[1]) & Convert.ToByte("00000100", 2)) >> 2));

                    Text = Itemm[value];
                    Item_Selected = -1;
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }
        /// <summary>
        /// The remote TCP read expects a whole byte that is 0 or 1, not a bit field.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");

            Item_Selected = -1;
            Quabelix.TCPParameterComand.TcpPara08_R_1byte cmd2_08 = new Quabelix.TCPParameterComand.TcpPara08_R_1byte();
            bool ret = true;
            List<object> str = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte rw1 = 254;
            byte rw2 = 0;
            // The address here is the channel and the slot index as stored, followed by rw1 and
            // rw2.
            ret = cmd2_08._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)slot }, rw1, rw2 }, str);
            
            if (ret)
            {
                if (str.Count >= 1)
                {
                    byte value = (byte)str[0];

                    // Only 0 and 1 map to a label. Any other byte turns a successful command into
                    // a false return and shows "--".
                    if ((value == 0) || (value == 1))
                    {
                        Text = Itemm[value];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }


                }
            }
            return ret;
        }
        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_82 cmd2_82 = new Quabelix.AddCommand.Cmd2_82();
            cmd2_82.SlotType = Quabelix.AddCommand.Cmd2_82.SlotTypes.EX600;
            Quabelix.AddCommand.Cmd2_77 cmd2_77 = new Quabelix.AddCommand.Cmd2_77();
            bool ret = true;

            List<object> get_ret = new List<object>();
            int key_ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int key_bank = 0;
            // Like the slot save, this refuses to run until an item has been chosen.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte val_M = (byte)Item_Selected;

            ret = cmd2_82._DoCmd(ret, new List<object>() { key_ch, slot, key_bank }, get_ret);
            if (ret)
            {
                if (get_ret.Count >= 3)
                {

                    byte val = (byte)((byte)get_ret[1] & 0xFB); //把原來的值保留，只改1個BIT

                    byte val2 = (byte)(val + (byte)(val_M << 2)); //把原來的值加上新的值（新值先做bit shift）

                    byte val3 = (byte)get_ret[2]; //原本2bit
                    List<object> val4 = new List<object>();
                    val4.Clear();
                    int key_bankl = key_bank;

                    // key_bankl only copies bank 0, so this write targets the same place the read
                    // came from.
                    ret = cmd2_77._DoCmd(ret, new List<object>() { key_ch, slot, key_bankl, val2, val3 }, val4);
                    if (ret)
                    {
                        if (val4.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }

        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_1byte cmd2_08 = new Quabelix.TCPParameterComand.TcpPara08_W_1byte();
            bool ret = true;
            List<object> str = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte rw1 = 254;
            byte rw2 = 0;
            // The selection is checked before anything is sent. The byte written is the selection
            // itself, 0 or 1.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte Value = (byte)Item_Selected;
            ret = cmd2_08._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)slot }, rw1, rw2, Value }, str);
            if (ret)
            {
                // An empty reply marks success: the text is cleared and Item_Selected goes back to
                // -1. A non-empty reply keeps the selection.
                if (str.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
