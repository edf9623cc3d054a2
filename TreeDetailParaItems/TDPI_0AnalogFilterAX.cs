/*
 * Shows and changes a slot's averaging filter with seven choices, "None" through "64AVG". Each
 * label's position in Itemm is the code the device uses, 0 to 6. Reading fills Itemm, fetches the
 * code and displays its label, and every update clears Item_Selected. Saving takes the picked
 * index and passes it to a write command together with the first two bytes obtained from a fresh
 * read. The TCP slave path reads and writes the same code through TCP parameter commands, whose
 * address pairs the channel with the slot index plus one.
 */
using System.Collections.Generic;
using Quabelix.Props;
using System;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0AnalogFilterAX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Analog Filter";
            }
        }

        /// <summary>
        /// The non-slot master path always fails for this item; _updateMSlave, _saveMaster and
        /// _saveMSlave also return false regardless of ret.
        /// </summary>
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
                // The slave TCP path reads with _doupdateslottcp, while the slot paths use
                // _doupdateslot.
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
                // Nothing validates the pick beforehand; _dosaveslot itself returns false when no
                // label is selected.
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
                // The TCP save sends the picked code in one command, without reading first.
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

        /// <summary>
        /// The seven labels are added in code order, so Itemm[n] is the label for code n. This
        /// order must match the device's numbering, or the wrong label is shown and written.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("None");
            Itemm.Add("2AVG");
            Itemm.Add("4AVG");
            Itemm.Add("8AVG");
            Itemm.Add("16AVG");
            Itemm.Add("32AVG");
            Itemm.Add("64AVG");

            Text = "";
            // With the pick reset, a save after this update sends nothing until a label is chosen.
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_129 cmd = new Quabelix.AddCommand.Cmd2_129();
            cmd.SlotType = Quabelix.AddCommand.Cmd2_129.SlotTypes.EX600;     // 지원기기 선택 (EX260, EX600..)
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            int arg3 = (int)0x00;

            // The read receives channel, slot index and a zero selector; its reply fills ret_List.
            ret = cmd._DoCmd(ret, new List<object> { arg1, arg2, arg3 }, ret_List);
            if (ret)
            {
                List<Prop_Text> propTextCollcection = new List<Prop_Text>();

                Text = "";
                // Without a third entry there is no code to show, so "--" appears while the update
                // still counts as successful.
                if (ret_List.Count < 3)     // 접근오류
                {
                    Text = "--";
                    Item_Selected = -1;
                }
                else
                {
                    // For example, a third entry of 5 selects Itemm[5], "32AVG".
                    int num = (int)(byte)ret_List[2];
                    if (num >= 0 && num <= 6)
                    {
                        Text = Itemm[num];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // Codes above 6 have no label and are reported as a failed update, shown
                        // as "--".
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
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
        /// On TCP the address is {channel, slot index + 1}, so slot 2 goes out as {channel, 3}, and
        /// the code comes back as the first reply entry.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("None");
            Itemm.Add("2AVG");
            Itemm.Add("4AVG");
            Itemm.Add("8AVG");
            Itemm.Add("16AVG");
            Itemm.Add("32AVG");
            Itemm.Add("64AVG");

            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara01_R cmd = new Quabelix.TCPParameterComand.TcpPara01_R();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            byte arg3 = (byte)0x00;
            byte arg4 = (byte)0x00;

            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)arg1, (byte)(arg2 + 1) }, arg3, arg4 }, ret_List);
            if (ret)
            {
                // If the reply is empty, Text stays blank and ret is returned as the command gave
                // it.
                if (ret_List.Count >= 1)
                {
                    byte value = (byte)ret_List[0];

                    // The same 0 to 6 bound as the slot read applies.
                    if (value >= 0 && value <= 6)
                    {
                        Text = Itemm[(int)value];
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

        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_129 cmd = new Quabelix.AddCommand.Cmd2_129();
            cmd.SlotType = Quabelix.AddCommand.Cmd2_129.SlotTypes.EX600;     // 지원기기 선택 (EX260, EX600..)
            Quabelix.AddCommand.Cmd2_110 cmd2 = new Quabelix.AddCommand.Cmd2_110();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            int arg3 = (int)0x00;

            // The selection is captured before the read, because a successful write resets
            // Item_Selected to -1. With no selection nothing is written.
            int filterV = Item_Selected;
            if (filterV < 0)
            {
                return false;
            }


            ret = cmd._DoCmd(ret, new List<object> { arg1, arg2, arg3 }, ret_List);
            if (ret)
            {
                if (ret_List.Count >= 3)
                {
                    // The first two read entries are kept and sent back unchanged with the new
                    // code, so the write depends on a successful read with at least three entries.
                    byte iType = (byte)ret_List[0];
                    byte eRG = (byte)ret_List[1];

                    // The index doubles as the code: "16AVG" sits at index 4, so 4 is written.
                    byte filterValue = (byte)filterV;

                    // The write's reply goes into a new list rather than reusing the read's
                    // entries.
                    ret_List = new List<object> { };
                    ret_List.Clear();
                    ret = cmd2._DoCmd(ret, new List<object> { arg1, arg2, (int)(byte)iType, eRG, filterValue }, ret_List);
                    if (ret)
                    {
                        // Only a non-empty write reply resets Text and the pick. With an empty
                        // reply the screen is left as it was, and ret reflects only the command's
                        // result.
                        if (ret_List.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply means no write happens; "--" is shown and the pick
                    // remains for another save.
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
        /// Address, two zero bytes and the picked code are written in one TCP command.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara01_W cmd = new Quabelix.TCPParameterComand.TcpPara01_W();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            byte arg3 = (byte)0x00;
            byte arg4 = (byte)0x00;

            if (Item_Selected < 0)
            {
                return false;
            }
            byte filterValue = (byte)Item_Selected;


            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)arg1, (byte)(arg2 + 1) }, arg3, arg4, filterValue }, ret_List);
            if (ret)
            {
                // For the TCP write, an empty reply is the success case that clears the pick,
                // while a non-empty reply keeps it.
                if (ret_List.Count == 0)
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

        private bool _checkinput()
        {
            bool ret = false;

            int num = Convert.ToInt32(TextValue);
            if (num >= 1 && num <= 65000)
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }

        /// <summary>
        /// There is no follow-up work after an update, so this returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
