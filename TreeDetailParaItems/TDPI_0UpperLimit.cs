/*
 * Reads and writes a Disable/Enable flag for one slot of a channel, shown through Text and chosen
 * through Item_Selected (0 Disable, 1 Enable, -1 none). The non-TCP path reads bit 1 of the second
 * entry of a Cmd2_83 reply. It saves by read-modify-write: it reads the three entries again,
 * replaces only bit 1 and writes them back with Cmd2_78. The TCP path reads the flag as the first
 * reply byte of TcpPara04_R and writes the selection byte directly with TcpPara04_W. A save needs
 * a selection of at least 0, and a save that gets the expected reply clears Text and resets the
 * selection to -1.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0UpperLimit : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Upper Limit";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Passes ret through without reading, so slot-master updates succeed but leave the display
        /// untouched.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {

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
            if (ret)
            {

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
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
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
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;
            Cmd2_83 _cmd_0x2_x53 = new Cmd2_83();
            bool cmdret = true;
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int sbst1 = 0;
            List<object> _list = new List<object>();
            _list.Clear();
            cmdret = _cmd_0x2_x53._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1 }, _list);
            if (cmdret)
            {
                if (_list.Count >= 3)
                {
                    // Mask 00000010 isolates bit 1: a reply byte of 0x0B gives (0x0B & 0x02) >> 1
                    // = 1, "Enable", while 0x09 gives 0, "Disable".
                    int state = (((byte)_list[1]) & Convert.ToByte("00000010", 2)) >> 1;
                    if (state == 0 || state == 1)
                    {
                        Text = Itemm[state];
                        Item_Selected = -1;
                    }else
                    {
                        cmdret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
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

            return cmdret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;
            TcpPara04_R _cmd_0x2_x51 = new TcpPara04_R();
            bool cmdret = true;
            List<object> _slotAdd_list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int _Index = 0;
            byte _SubIndex = 0;
            // Uses the same channel / slot + 1 address as the TCP write below; the single reply
            // byte is the flag itself rather than a bit field.
            cmdret = _cmd_0x2_x51._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) }, (byte)_Index, _SubIndex }, _slotAdd_list);
            if (cmdret)
            {
                if (_slotAdd_list.Count >= 1)
                {
                    byte state = (byte)_slotAdd_list[0];
                    // A byte other than 0 or 1 shows "--" and makes the read fail; an empty reply
                    // to a successful command leaves Text empty and returns true.
                    if (state == 0 || state == 1)
                    {
                        Text = Itemm[state];
                        Item_Selected = -1;
                    }else
                    {
                        cmdret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return cmdret;
        }

        private bool _dosaveslot()
        {
            Cmd2_83 _cmd_0x2_x53 = new Cmd2_83();
            Cmd2_78 _cmd_0x2_x4E = new Cmd2_78();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int sbst1 = 0;
            // Item_Selected is expected to be 0 or 1 here; with no selection (-1) nothing is
            // written.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte _enable = (byte)Item_Selected;
            // Reads the current three entries first so the write can carry the other bits and
            // entries back unchanged.
            cmdret = _cmd_0x2_x53._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1 }, _list);
            if (cmdret)
            {
                if (_list.Count >= 3)
                {
                    byte i = (byte)_list[0];
                    // 0xFD clears only bit 1 of the current byte, so 0x0B becomes 0x09.
                    byte sbst2 = (byte)(((byte)_list[1]) & 0xFD);
                    byte sbs3 = (byte)_list[2];


                    // With bit 1 now clear, adding _enable shifted left by 1 sets it: from 0x09,
                    // Enable (1) gives 0x0B and Disable (0) keeps 0x09.
                    byte sbst2New = (byte)(sbst2 + (_enable << 1));
                    List<object> _list1 = new List<object>();
                    _list1.Clear();
                    // The write sends channel, slot, the first read entry widened to int, the new
                    // second byte and the third byte unchanged.
                    cmdret = _cmd_0x2_x4E._DoCmd(cmdret, new List<object>() { _Channel1, _slot, (int)i, sbst2New, sbs3 }, _list1);
                    // A successful command with an empty reply returns true but keeps Text and the
                    // selection as they were.
                    if (cmdret && _list1.Count >=1)
                    {
                        Text = "";
                        Item_Selected = -1;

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

            return cmdret;
        }
        private bool _dosaveslottcp()
        {
            TcpPara04_W _cmd_0x2_x51 = new TcpPara04_W();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int sbst1 = 0;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte _enable = (byte)Item_Selected;
            byte _Index = 0;
            // The payload is the address, sbst1 (0), index 0 and then the selection byte itself,
            // so 0 writes Disable and 1 writes Enable.
            cmdret = _cmd_0x2_x51._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) }, (byte)sbst1, _Index, _enable }, _list);
            if (cmdret)
            {
                // Here an empty reply counts as success; any reply entries leave the selection in
                // place.
                if (_list.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;

                }else
                {
                    Item_Selected = Item_Selected;
                }
            }

            return cmdret;

        }
        /// <summary>
        /// Returns true only when TextValue contains "0x" or "0X" and the text after its first two
        /// characters parses as a hexadecimal byte: "0x1A" gives 26 and true, while "1A" gives
        /// false. Convert.ToByte throws rather than returning false for text such as "0x1FF"
        /// (overflow) or "0xZZ" (format).
        /// </summary>
        private bool _checkinput()
        {
            bool chk = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string p1 = TextValue.Substring(2);
                byte p2 = System.Convert.ToByte(p1, 16);
                if (p2 >= 0 && p2 <= 255)
                {
                    chk = true;
                }
                else
                {

                }

            }
            else
            {
            }
            return chk;
        }

        /// <summary>
        /// Nothing runs after an update; always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool cmdret = true;
            return cmdret;
        }



    };

}
