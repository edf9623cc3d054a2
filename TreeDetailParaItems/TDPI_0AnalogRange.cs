/*
 * Shows and changes a slot channel's analog input range, one of eight voltage or current labels
 * whose position in Itemm is the code on the device (0 to 7). An update rebuilds Itemm, reads the
 * code and shows the matching label, then clears Item_Selected. A save needs a pick. It reads the
 * current setting, then passes the first two reply bytes back unchanged to a write command,
 * followed by the picked index. Only the slot master and slave paths read or write the device
 * here; the non-slot paths return false.
 */
using System.Collections.Generic;
using Quabelix.Props;
using System;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0AnalogRange : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch0:Analog Range";
            }
        }


        /// <summary>
        /// Fails regardless of ret, like _updateMSlave, _saveMaster and _saveMSlave.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }



        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                // Runs the slot read only while the caller's chain is still successful.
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
                if (ret)
                {
                    // No parse or range check precedes this save; the only guard is the
                    // missing-pick test inside _dosaveslot.
                    ret = _dosaveslot();
                }
            }

            return ret;
        }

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
                if (ret)
                {
                }
            }

            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                // The slave slot path shares the same read as the master slot path.
                ret = _doupdateslot();
            }

            return ret;
        }

        /// <summary>
        /// Itemm is refilled in device-code order on each update, so index n is the label for code
        /// n; reordering these lines changes what is shown and written.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("-10..+10V");
            Itemm.Add("-5..+5V");
            Itemm.Add("-20..+20mA");
            Itemm.Add("0..10V");
            Itemm.Add("0..5V");
            Itemm.Add("1..5V");
            Itemm.Add("0..20mA");
            Itemm.Add("4..20mA");

            Text = "";
            // The pick is cleared, so a save right after an update writes nothing.
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_37 cmd = new Quabelix.AddCommand.Cmd2_37();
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
                // Without a third entry there is no code, so "--" is shown and ret stays true.
                if (ret_List.Count < 3)     // 접근오류
                {
                    Text = "--";
                    Item_Selected = -1;
                }
                else
                {
                    // The third entry is the code: 7 shows "4..20mA", and 3 shows "0..10V".
                    int num = (int)(byte)ret_List[2];
                    if (num >= 0 && num <= 7)
                    {
                        Text = Itemm[num];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // A code of 8 or more has no label, so the update fails and shows "--".
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            else
            {
                // A failed command also shows "--" and returns its false.
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara08_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();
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
                if (ret_List.Count >= 2)
                {
                    int num = (((byte)ret_List[0] << 8) + (byte)ret_List[1]);
                    Text = num.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// This is a read-modify-write: the read command supplies the current bytes, and the write
        /// command receives the first two of them with the new range code after them.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_37 cmd = new Quabelix.AddCommand.Cmd2_37();
            Quabelix.AddCommand.Cmd2_107 cmd2 = new Quabelix.AddCommand.Cmd2_107();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            int arg3 = (int)0x00;

            // The selection is copied before any command runs; with no selection nothing is
            // written.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected is an index into Itemm, so choosing "1..5V" sends 5.
            byte newValue = (byte)Item_Selected;
            

            ret = cmd._DoCmd(ret, new List<object> { arg1, arg2, arg3 }, ret_List);
            if (ret)
            {
                // The write happens only if the read returned at least three entries, so both kept
                // bytes exist.
                if (ret_List.Count >= 3)
                {
                    byte iType = (byte)ret_List[0];
                    byte eRG = (byte)ret_List[1];

                    byte selectedValue = newValue;

                    // A new list collects the write's reply apart from the read's entries.
                    ret_List = new List<object> { };
                    ret_List.Clear();
                    ret = cmd2._DoCmd(ret, new List<object> { arg1, arg2, (int)(byte)iType, eRG, selectedValue }, ret_List);
                    if (ret)
                    {
                        // Only a non-empty write reply clears Text and the pick; an empty reply
                        // leaves them, while ret still carries the command's result.
                        if (ret_List.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply skips the write, shows "--" and keeps the pick, with ret
                    // still true.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                // If the read command fails, nothing is written and its false is returned.
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            int arg3 = (int)0x00;     
            byte arg4 = (byte)0x00;

            UInt16 currentValue = Convert.ToUInt16(TextValue, 10);
            byte lowValue = (byte)(currentValue & 0x00FF);
            byte highValue = (byte)((currentValue & 0xFF00) >> 8);


            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)arg1, (byte)(arg2 + 1) }, (byte)arg3, (byte)arg4, (byte)highValue, (byte)lowValue }, ret_List);
            if (ret)
            {
                if (ret_List.Count == 0)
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
        /// There is no post-update step, so this always succeeds.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
