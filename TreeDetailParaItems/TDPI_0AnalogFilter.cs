/*
 * Shows and changes a slot channel's averaging filter setting, chosen from four labels, "None"
 * through "8AVG", whose position in Itemm is the code on the device (0 to 3). An update rebuilds
 * Itemm, reads the setting and displays the matching label. A save takes the picked index from
 * Item_Selected, reads the current setting to obtain its first two reply bytes, and hands those
 * back with the new index to a second command. On the TCP slave path, the same read and write go
 * through TCP parameter commands addressed by channel and by slot index plus one. Updates reset
 * Item_Selected to -1, so a save writes only after a fresh pick.
 */
using System.Collections.Generic;
using Quabelix.Props;
using System;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0AnalogFilter : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch0:Analog Filter";
            }
        }

        /// <summary>
        /// Returns false whatever ret is; the other non-slot overrides, _updateMSlave, _saveMaster
        /// and _saveMSlave, behave the same.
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
                // Over TCP the slave path uses the TCP read instead of the slot read.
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
                // No range check runs before the save; _dosaveslot refuses only a missing pick,
                // that is, Item_Selected below 0.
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
                // The TCP slave save writes the picked code directly, with no read beforehand.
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
        /// Itemm is rebuilt on every update, so the label list always matches the four codes the
        /// read may return, index 0 to 3.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("None");
            Itemm.Add("2AVG");
            Itemm.Add("4AVG");
            Itemm.Add("8AVG");

            Text = "";
            // The selection is cleared here, so a later save writes nothing until a label is
            // picked again.
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_129 cmd = new Quabelix.AddCommand.Cmd2_129();
            cmd.SlotType = Quabelix.AddCommand.Cmd2_129.SlotTypes.EX600;     // 지원기기 선택 (EX260, EX600..)
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            int arg3 = (int)0x00;

            // The read receives channel, slot index and a zero selector.
            ret = cmd._DoCmd(ret, new List<object> { arg1, arg2, arg3 }, ret_List);
            if (ret)
            {
                List<Prop_Text> propTextCollcection = new List<Prop_Text>();

                Text = "";
                // A reply shorter than three entries has no setting byte; "--" is shown, but ret
                // stays true.
                if (ret_List.Count < 3)     // 접근오류
                {
                    Text = "--";
                    Item_Selected = -1;
                }
                else
                {
                    // The third reply entry holds the setting: a value of 2 selects Itemm[2],
                    // "4AVG".
                    int num = (int)(byte)ret_List[2];
                    if (num >= 0 && num <= 3)
                    {
                        Text = Itemm[num];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // A code above 3 has no label, so it shows as "--" and the update reports
                        // failure.
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            else
            {
                // If the command itself fails, "--" is shown as well, and the command's false is
                // returned.
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        /// <summary>
        /// This is the TCP read. The address bytes are the channel and the slot index plus one, so
        /// slot 0 is sent as {channel, 1}. The setting arrives as the first reply entry, not the
        /// third as in the slot read.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("None");
            Itemm.Add("2AVG");
            Itemm.Add("4AVG");
            Itemm.Add("8AVG");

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
                // An empty reply leaves Text blank and does not change ret.
                if (ret_List.Count >= 1)
                {
                    byte value = (byte)ret_List[0];

                    if (value >= 0 && value <= 3)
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

        /// <summary>
        /// The save reads the slot's current bytes first. The write command then receives the first
        /// two of them back unchanged, followed by the new filter code, so the read must succeed
        /// before anything is written.
        /// </summary>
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

            // Item_Selected is -1 when nothing was picked; then nothing is written.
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
                    byte iType = (byte)ret_List[0];
                    byte eRG = (byte)ret_List[1];

                    // The list index is the device code: picking "8AVG", index 3, sends 3.
                    byte filterValue = (byte)filterV;

                    // A fresh list holds the write's reply, so it is not mixed with the read's
                    // entries.
                    ret_List = new List<object> { };
                    ret_List.Clear();
                    ret = cmd2._DoCmd(ret, new List<object> { arg1, arg2, (int)(byte)iType, eRG, filterValue }, ret_List);
                    if (ret)
                    {
                        // Only a non-empty reply to the write clears the display and the pick. An
                        // empty reply leaves both as they were, while ret still reports the
                        // command's result.
                        if (ret_List.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // With a short read reply, nothing is written and the pick is kept, but ret is
                    // still true.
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
        /// The TCP write sends the address, two zero bytes and the code in a single command.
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
            
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)arg1, (byte)(arg2 + 1)  }, arg3,  arg4, filterValue }, ret_List);
            if (ret)
            {
                // Here an empty reply is the case that clears Text and the pick; any reply entry
                // leaves the pick in place. This is the reverse of the slot write's check.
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
        /// There is no post-update step, so this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
