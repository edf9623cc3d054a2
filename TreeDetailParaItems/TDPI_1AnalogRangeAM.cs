/*
 * Shows channel 1's analog input range as one of five text choices and reads or writes it for the
 * selected slot through the slot command set. Both slot update overrides run _doupdateslot, which
 * sends Cmd2_37 for the channel, the slot index and 3, then maps the returned code onto the choice
 * list. Both slot save overrides run _dosaveslot, which reads the same settings again and writes
 * them back through Cmd2_107 with the chosen range code in place. A save depends on Item_Selected,
 * which an update resets to -1, so the user must pick a choice after a read before a save sends
 * anything. The plain master and magnetic overrides return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

using Quabelix;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_1AnalogRangeAM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch1:Analog Range";}
        }

        //update master.
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        //update master slot
        protected override bool _updateSlotMaster(bool ret)
        {
            // ret carries the outcome of earlier steps; when it is already false no command is
            // sent and false passes straight through.
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        //update magnetic.
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        ///update slave slot through tcp
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        ///update magnetic slot through tcp
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }



        //save pv.
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        //save magnetic
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        //save slot pv.
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        //save slot magnetic
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }

            return ret;
        }

        //save slave pv through tcp
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        //save magnetic slot through tcp
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                }
            }
            return ret;
        }

        //update magnetic slot.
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
            // The list is rebuilt on every update in the order of device codes 3 to 7, so a
            // choice's index is always its code minus 3.
            Itemm = new List<string>();
            Itemm.Add("0..10V");
            Itemm.Add("0..5V");
            Itemm.Add("1..5V");
            Itemm.Add("0..20mA");
            Itemm.Add("4..20mA");

            Text = "";
            // Item_Selected is kept at -1 after a read, so a save made without picking an item
            // writes nothing.
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_37 cmd1 = new AddCommand.Cmd2_37();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = (int)3;
            // _DoCmd fills ret_list with the reply items; a read uses item 2 as the range code,
            // and a save reuses items 0 and 1.
            ret = cmd1._DoCmd(ret, new List<object> { ch, slot , slave_index}, ret_list);
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> rets = new List<Prop_Text>();
                Text = "";
                // A reply of fewer than three items shows "--" but leaves ret true.
                if (ret_list.Count >= 3)
                {
                    Text = "";
                    // The cast unboxes, so item 2 must be a boxed byte or the cast throws
                    // InvalidCastException.
                    byte i = (byte)ret_list[2];
                    // Codes 3 to 7 map to Itemm[0] to Itemm[4]; for example code 5 gives Itemm[2],
                    // "1..5V", and code 7 gives "4..20mA".
                    if (i >= 3 && i <= 7)
                    {
                        Text = Itemm[i - 3];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // A code outside 3..7 counts as a failed read, so the caller gets false
                        // along with "--".
                        ret = false;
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
                // A failed command also shows "--".
                Text = "--";
                Item_Selected = -1;
            }

            return ret;
        }



        /// <summary>
        /// Reads a two-byte value over TCP, addressed by channel and slot index plus one, with
        /// index 0 and onlyread 0; the two reply bytes combine high byte first, so 0x01, 0x2C gives
        /// 300.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara08_R_2byte cmd2 = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte slave_index = (byte)0;
            byte onlyread = (byte)0;
            ret = cmd2._DoCmd(ret,
                new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, slave_index, onlyread },
                ret_list);
            if (ret)
            {
                if (ret_list.Count < 2)
                {
                }
                else
                {
                    int i = ((int)(byte)ret_list[0] << 8) + (byte)ret_list[1];
                    Text = i.ToString();
                }
            }

            return ret;
        }

        private bool _dosaveslot()
        {
            //first read out.
            Quabelix.AddCommand.Cmd2_37 cmd1 = new AddCommand.Cmd2_37();
            Quabelix.AddCommand.Cmd2_107 cmd2 = new AddCommand.Cmd2_107();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_no = (int)3;
            // Without a chosen item the method returns false before any command is sent.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Choice index 0..4 becomes device code 3..7, the inverse of the read mapping; picking
            // "0..20mA" (index 3) sends 6.
            byte subrang_slave_index = (byte)(Item_Selected + 3);
            // The current settings are read first so that the type and adjust bytes (reply items 0
            // and 1) go back unchanged alongside the new range code.
            ret = cmd1._DoCmd(ret, new List<object> { ch, slot, slave_no}, ret_list);
            if (ret)
            {
                if (ret_list.Count < 3)
                {
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
                else
                {
                    byte type = (byte)ret_list[0];
                    byte adjustPara = (byte)ret_list[1];
                    byte range_code = (byte)subrang_slave_index;

                    // Cleared so that the count check after the write sees only the write reply,
                    // not the three items left from the read.
                    ret_list.Clear();
                    //then write back.
                    ret = cmd2._DoCmd(ret, new List<object> { ch, slot, (int)type, adjustPara, subrang_slave_index }, ret_list);
                    if (ret)
                    {
                        // One or more reply items count as accepted: the display is cleared and
                        // the selection reset to -1, so a repeated save without a new pick returns
                        // false.
                        if (ret_list.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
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
        /// Parses TextValue as base 10 and sends it as two bytes, high byte first, after channel,
        /// slot index plus one, index 0 and onlyread 0; for example 1000 goes out as 0x03, 0xE8.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd2 = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = (int)0;
            byte onlyread = (byte)0;

            UInt16 threshold = System.Convert.ToUInt16(TextValue, 10);
            byte threshold_lb = (byte)(threshold & 0x00ff);
            byte threshold_hb = (byte)((threshold & 0xff00) >> 8);
            ret = cmd2._DoCmd(ret,
                new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)slave_index, onlyread, threshold_hb, threshold_lb },
                ret_list);
            if (ret)
            {
                // An empty reply counts as success and clears both the shown value and the typed
                // input.
                if (ret_list.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }

            return ret;
        }

        //input is 1..65000, otherwise wrong input.
        private bool _checkinput()
        {
            bool ret = false;
            int value = System.Convert.ToInt32(TextValue);
            if (value >= 1
                &&
                value <= 65000
                )
            {
                ret = true;
            }
            else
            {
            }

            return ret;
        }

        /// <summary>
        /// No work is needed after an update, so this reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
