/*
 * Two property collections back a base-information tab. In each, _defineMembers builds a fixed
 * list of text slots and records each slot's position in an index field; some slots are shown to
 * the user and others are tied to raw collection positions. On update, raw values are read from
 * the collection data and joined into MAC, IP, product ID, tag and version strings, and the
 * machine name, factory flag and point counts fill the shown fields. On save, the editable tag is
 * split back into its per-character slots before writing. The tunnel variant shows IP address,
 * subnet mask and point counts, refuses to save, and can read an I/O mode byte through a Tcp3803_1
 * command object.
 */
using System;
using System.Collections.Generic;

using Quabelix.ToolKits;
using Quabelix.TCPCommand;
using Quabelix.Props;
using Quabelix.DataCollections;
using Quabelix.LanguageResource; 

namespace Quabelix.Tabs
{
    public class Tab1_Collection_UInfo : Quabelix.DataCollections.PropCollection_Text_RF
    {
        /// <summary>
        /// Each index_ field holds the position its slot received during _defineMembers, and the
        /// same number is used to index both MemberList and Text_List, so these fields are only
        /// meaningful after _defineMembers has run.
        /// </summary>
        private int index_factory;
        private int index_ifmaster;
        private int index_in_points;
        private int index_out_points;
        private int index_unit_pid;
        private int index_unit_name_offline;
        private int index_mac;
        private int index_ip;
        private int index_tag15;
        private int index_ver;
        private int index_unit_name;
        private int index_device_status;
        private int index_input_points;
        private int index_output_points;
        private int index_ver_full;
        /// <summary>
        /// Slot positions for the general, slave and master display groups; _defineMembers turns
        /// each one into the matching Text_Display_List property.
        /// </summary>
        public List<int> Prop_Display_Index_List;
        public List<int> Prop_Display_Index_List_Slv;
        public List<int> Prop_Display_Index_List_Mst;
        private int index_inout_points;
        private int index_ifregi;
        private int index_code2_1;
        private int index_code2_2;


        public override string ToString()
        {
            return "Collection Base Info TAB1";
        }


        public Tab1_Collection_UInfo()
        {
            GeLog._LogLog(this.ToString() + " ");
        }


        public override string Collection_Name
        {
            get { return "Base Info"; }
        }


        /// <summary>
        /// Builds a new list of two localized button captions on every get.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                List<string> retList = new List<string>();

                retList.Add(DisplayString.showstr.GetString("rstr_btn_ok"));
                retList.Add(DisplayString.showstr.GetString("rstr_btn_reset_slave"));

                return retList;
            }
        }


        /// <summary>
        /// Each index is captured as MemberList.Count just before its Add, so it equals the new
        /// slot's position. The first eleven slots are display fields; the rest are raw slots.
        /// Reordering these calls shifts every later index, including the ones the display lists
        /// take.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab1 define base info.");

            index_unit_name_offline = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_type"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"))
            );


            index_mac = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_MAC"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"))
            );
            index_ip = MemberList.Count;
            // Unlike most display slots, this one and the device status slot get no placeholder
            // text here.
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_ip_address"))
            );
            index_unit_pid = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_product_id"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"))
            );

            index_tag15 = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_tag15"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"))
            );
            index_ver = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_soft_ver"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"))
            );

            index_unit_name = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_type"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"))
            );

            index_device_status = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_status")));


            // The three point-count displays get a NOTATRUEDATA content preset to the
            // please-update text; _add_a_unit_display_after_pts later overwrites that text from
            // the raw in and out slots.
            index_input_points = MemberList.Count;
            MemberList.Add(
                new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_input"))
                { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA) { Text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate") } }
            );
            index_output_points = MemberList.Count;
            MemberList.Add(
                new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_output"))
                { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA) { Text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate") } }
            );
            index_inout_points = MemberList.Count;
            MemberList.Add(
                new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_nums_of_inout_points"))
                { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA) { Text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate") } }
            );
            index_in_points = MemberList.Count;
            MemberList.Add(new Prop_Text_RF("in", 2, 1, 0, 7,
                PropDef_ValueType_Text.CONV_TYPES.DEC2TXT)
            );
            index_out_points = MemberList.Count;
            MemberList.Add(new Prop_Text_RF("out", 2, 2, 0, 7,
                PropDef_ValueType_Text.CONV_TYPES.DEC2TXT)
            );

            // The multi-part loops store no index; _combineText and _divide_Text find each group
            // by its shared name. The part counts here (6, 4, 4, 15) must match the counts passed
            // to those calls.
            for (int iii = 0; iii < 6; iii++)
                MemberList.Add(new Prop_Text_RF("macs", 1, 5 + iii, 0, 7,
                    PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00)
            );
            for (int iii = 0; iii < 4; iii++)
                MemberList.Add(new Prop_Text_RF("ips", 5, 2 + iii, 0, 7,
                    PropDef_ValueType_Text.CONV_TYPES.DEC2TXT)
                );
            for (int iii = 0; iii < 4; iii++)
                MemberList.Add(new Prop_Text_RF("ids", 1, 0 + iii, 0, 7,
                    PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00)
                );
            for (int iii = 0; iii < 15; iii++)
                MemberList.Add(new Prop_Text_RF("tags", 3, 0 + iii, 0, 7,
                    PropDef_ValueType_Text.CONV_TYPES.ASCII)
                );

            // index_ver_full points at the first of the nine "vers" slots, which
            // _combineTextBoxWithMutilSepstr joins into the version text.
            index_ver_full = MemberList.Count;
            for (int iii = 0; iii < 9; iii++)
                MemberList.Add(new Prop_Text_RF("vers", 8, 0 + iii, 0, 7,
                    PropDef_ValueType_Text.CONV_TYPES.DEC2TXT)
                );

            // If_Factory_OK and _check_factory_status both treat a value of exactly 1 in this slot
            // as OK.
            index_factory = MemberList.Count;
            memberList.Add(new Prop_Text_RF("factory", 1, 4, 6, 6,
                PropDef_ValueType_Text.CONV_TYPES.DEC2TXT)
            );
            index_ifmaster = MemberList.Count;
            memberList.Add(new Prop_Text_RF("ifmaster", 2, 0, 0, 7,
                PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));

            // If_Regist_Mode reads a value of 1 in this slot as register mode.
            index_ifregi = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_register_mode"), 7, 0, 7,
                PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            // High and low parts of Code2; see that property for how they are joined.
            index_code2_1 = MemberList.Count;
            memberList.Add(new Prop_Text_RF("code2-1", 9, 4, 0, 7,
                PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            index_code2_2 = MemberList.Count;
            memberList.Add(new Prop_Text_RF("code2-2", 9, 5, 0, 7,
                PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            // Each display list is built only after all slots exist, because
            // _add_items_to_displaylist reads Text_List at these positions.
            Prop_Display_Index_List = new List<int>() 
            {
                index_unit_name, index_unit_pid, index_ver, index_tag15, index_unit_name_offline
            };
            Text_Display_List = new List<Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List, Text_Display_List);

            Prop_Display_Index_List_Mst = new List<int>()
                        {index_mac};
            Text_Display_List_Mst = new List<Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List_Mst, Text_Display_List_Mst);



            Prop_Display_Index_List_Slv = new List<int>() 
            {
                index_input_points, index_output_points
            };
            Text_Display_List_Slv = new List<Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List_Slv, Text_Display_List_Slv);


        }

        public List<Prop_Text> Text_Display_List { get; set; }
        public List<Prop_Text> Text_Display_List_Slv { get; set; }
        public List<Prop_Text> Text_Display_List_Mst { get; set; }
        /// <summary>
        /// Appends the Text_List entry for each position, in the order of index_list. A position
        /// past the end of Text_List throws ArgumentOutOfRangeException.
        /// </summary>
        private void _add_items_to_displaylist(List<int> index_list, List<Prop_Text> display_list)
        {
            foreach (int item in index_list)
            {
                display_list.Add(this.Text_List[item]);
            }
        }

        public bool IfRegistModeHaveBeenRead { get; set; }

        /// <summary>
        /// True only when the register mode slot's value is exactly 1; any other value gives false.
        /// </summary>
        public bool If_Regist_Mode
        {
            get
            {
                bool retbl = true;

                {
                    if (Text_List[index_ifregi].Prop_Value == 1)
                        retbl = true;//regi mode
                    else
                        retbl = false;
                }
                return retbl;
            }
        }


        /// <summary>
        /// Same rule as If_Regist_Mode: only a value of exactly 1 counts as factory OK.
        /// </summary>
        public bool If_Factory_OK
        {
            get
            {
                bool retbl;

                Prop_Text_RF prop_factory = (Prop_Text_RF)this.MemberList[index_factory];


                if (Text_List[index_factory].Prop_Value == 1)
                    retbl = true;
                else
                    retbl = false;

                return retbl;
            }
        }


        /// <summary>
        /// Returns the raw slot rather than a bool, so callers read and interpret its value
        /// themselves.
        /// </summary>
        public Prop_Text_RF If_Master
        {
            get
            {
                return (Prop_Text_RF)this.MemberList[index_ifmaster];
            }
        }


        /// <summary>
        /// Shifts the first part left by 8 and adds the second. For example, 0x12 and 0x34 give
        /// 0x1234, which is 4660. Because the parts are added rather than OR-ed, the result is a
        /// plain byte join only while the second part stays within 0–255.
        /// </summary>
        public int Code2
        {
            get
            {
                uint code1_1 = ((uint)Text_List[index_code2_1].Prop_Value) << 8 & 0xFFFFFF00;
                uint code1_2 = (uint)Text_List[index_code2_2].Prop_Value;
                uint code1   = code1_1 + code1_2;
                return (int)code1;
            }
        }



        /// <summary>
        /// Returns the current shown text of the product ID slot, which is the please-update
        /// placeholder until an update has filled it.
        /// </summary>
        public string MstPID
        {
            get
            {
                return Text_List[index_unit_pid].Prop_Content.Text;
            }
        }


        /// <summary>
        /// Setting the tag changes only the shown text and raises the change notification. The 15
        /// raw "tags" slots take the new value only when _SaveRf splits it.
        /// </summary>
        public string Tag
        {
            get
            {
                return Text_List[index_tag15].Prop_Content.Text;
            }

            set
            {
                Text_List[index_tag15].Prop_Content.Text = value;
                OnPropertyChanged("Tag");
            }
        }



        #region read from collection and update to props


        public override bool _Update()
        {
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");
            bool ret = _UpdateRf();
            return ret;
        }


        /// <summary>
        /// The order matters: raw values must be loaded before they are combined, and the
        /// point-count texts need the in and out slots filled. Any exception is logged and returns
        /// false, and the remaining steps are skipped. Failures inside _try_to_combine_text are
        /// caught there, so the update carries on past them.
        /// </summary>
        public override bool _UpdateRf()
        {
            bool ret = true;

            try
            {
                _update_Value_from_CollectionData_to_Props();
                _try_to_combine_text();
                _check_mst_or_slv();
                _check_factory_status();
                _add_a_unit_display_after_pts();

                // Clears TAB's register-mode-read flag and stores the register mode just decoded
                // from the slot.
                TAB.IfRegiModeRead = false;
                TAB.IfRegiMode = this.If_Regist_Mode;


                _make_id_offline();
            }
            catch (Exception _ex)
            {
                GeLog._LogLog(_ex);
                ret = false;
            }


            return ret;
        }


        /// <summary>
        /// Shows the machine name in the first display slot; _check_mst_or_slv writes the same name
        /// into the unit name slot.
        /// </summary>
        private void _make_id_offline()
        {
            Text_List[index_unit_name_offline].Prop_Content.Text = TAB.machine_name;
        }
        #endregion



        #region save in props and write back to collections

        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }


        /// <summary>
        /// _divide_Text must run before _save_Props_to_CollectionData, so that the 15 per-character
        /// tag slots hold the edited Tag when they are written. Any failure in either step is
        /// logged and returns false.
        /// </summary>
        public override bool _SaveRf()
        {
            bool ret = true;

            try
            {
                _divide_Text("tags", DisplayString.showstr.GetString("rstr_tblock_tag15"), 15, "", MemberList);
                _save_Props_to_CollectionData();
            }
            catch
            {
                GeLog._LogLog(this.ToString() + "divide text failed");
                ret = false;
            }
            


            return ret;
        }
        #endregion



        #region private


        /// <summary>
        /// With in = 8 and out = 16, the three slots become "8 &lt;point&gt;", "16 &lt;point&gt;"
        /// and "8 / 16 &lt;point&gt;", where &lt;point&gt; is the localized unit string.
        /// </summary>
        private void _add_a_unit_display_after_pts()
        {
            Text_List[index_input_points].Prop_Content.Text = Text_List[index_in_points].Prop_Content.Text + " " + DisplayString.showstr.GetString("rstr_tbox_point");
            Text_List[index_output_points].Prop_Content.Text = Text_List[index_out_points].Prop_Content.Text + " " + DisplayString.showstr.GetString("rstr_tbox_point");
            Text_List[index_inout_points].Prop_Content.Text = 
            Text_List[index_in_points].Prop_Content.Text + " / " +
            Text_List[index_out_points].Prop_Content.Text + " " + DisplayString.showstr.GetString("rstr_tbox_point");
        }

        /// <summary>
        /// Any value other than 1 shows the factory error string as the device status.
        /// </summary>
        private void _check_factory_status()
        {

            if (Text_List[index_factory].Prop_Value == 1)
                Text_List[index_device_status].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tbox_OK");
            else
                Text_List[index_device_status].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tbox_factory error");

        }


        private void _check_mst_or_slv()
        {
            Text_List[index_unit_name].Prop_Content.Text =TAB.machine_name;

        }


        /// <summary>
        /// Joins the raw groups into shown strings: the MAC with ':', the IP address with '.', and
        /// the product ID and tag with no separator. The nine version parts are joined in groups of
        /// three with the two separators given. Its own try block means a failure here is only
        /// logged.
        /// </summary>
        private void _try_to_combine_text()
        {
            try
            {
                _combineText("macs", DisplayString.showstr.GetString("rstr_tblock_MAC"), 6, ":", MemberList);
                _combineText("ips", DisplayString.showstr.GetString("rstr_tblock_ip_address"), 4, ".", MemberList);
                _combineText("ids", DisplayString.showstr.GetString("rstr_tblock_product_id"), 4, "", MemberList);
                _combineText("tags", DisplayString.showstr.GetString("rstr_tblock_tag15"), 15, "", MemberList);
                GeLog._LogLog(this.ToString() + " Unit TAG is [ " + Tag.ToString() + " ].", GeLog.LogLevels.MustBeRecordedIndentityLog);

                _combineTextBoxWithMutilSepstr(
                    "vers", DisplayString.showstr.GetString("rstr_tblock_soft_ver"), MemberList,
                    new List<int>() { 3, 3 },
                    new List<string>() { ".", "  " });
                // Keeps the version text up to its first space. For example, "1.0.3  2.1.0" finds
                // the space at position 5 and becomes "1.0.3". Text with no space stays whole,
                // because Remove is then called with a count of zero.
                if (Text_List[index_ver].Text.Length > 0)
                {//去除FC、SC版本
                    int i = 0;
                    foreach (char item in Text_List[index_ver].Text)
                    {
                        if (item == ' ')
                        {
                            break;
                        }
                        i++;
                    }
                    string temp = Text_List[index_ver].Text.Remove(i, Text_List[index_ver].Text.Length - i);
                    Text_List[index_ver].Text = temp;
                    // An all-zero MAC is shown as empty. This check sits inside the non-empty
                    // version branch, so it runs only when the version text is non-empty.
                    if (Text_List[index_mac].Text == "00:00:00:00:00:00")
                    {
                        Text_List[index_mac].Text = "";
                    }
                }
                GeLog._LogLog(this.ToString() + " Unit softVER is [ " + Text_List[index_ver].Prop_Content.Text + " ].", GeLog.LogLevels.MustBeRecordedIndentityLog);
                GeLog._LogLog(this.ToString() + "combine text failed");
            }
            catch
            {
                GeLog._LogLog(this.ToString() + "combine text failed");
            }
        }
        #endregion
    }


    /// <summary>
    /// The tunnel variant shows the IP address, subnet mask and input and output point counts,
    /// built from raw tunnel slots.
    /// </summary>
    public class Tab1_Collection_UInfo_Tunnel : Quabelix.DataCollections.PropCollection_Text_Tunnel
    {
        private int index_in_points;
        private int index_out_points;

        private int index_ip;
        private int index_submask;
        private int index_input;
        private int index_output;

        public List<int> Prop_Display_Index_List_Mst;

        private const byte REGACY_MODE = 1;
        private const byte ADVANCE_MODE = 2;

        public override string ToString()
        {
            return "Collection Base Info (tunnel) TAB1";
        }


        public Tab1_Collection_UInfo_Tunnel()
        {
            GeLog._LogLog(this.ToString() + " ");
        }


        public override string Collection_Name
        {
            get { return "Tab1 collection uinfo tunnel part"; }
        }


        public override List<string> NameList
        {
            get
            {
                List<string> retList = new List<string>();

                retList.Add(DisplayString.showstr.GetString("rstr_tblock_ip_address"));
                retList.Add(DisplayString.showstr.GetString("rstr_tblock_subnet_mask"));
                retList.Add(DisplayString.showstr.GetString("rstr_tblock_input"));
                retList.Add(DisplayString.showstr.GetString("rstr_tblock_output"));


                return retList;
            }
        }


        /// <summary>
        /// The four display slots are added first, at positions 0–3; _Update relies on input and
        /// output being at positions 2 and 3. The raw in, out, "ips" and "masks" slots follow.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab1 define base info tunnel parts.");
            
            index_ip = MemberList.Count;
            MemberList.Add(
                new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_tblock_ip_address"))
                { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA) { Text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate") } }
            );
            index_submask = MemberList.Count;
            MemberList.Add(
                new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_tblock_subnet_mask"))
                { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA) { Text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate") } }
            );
            index_input = MemberList.Count;
            MemberList.Add(
                new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_tblock_input"))
                { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA) { Text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate") } }
            );
            index_output = MemberList.Count;
            MemberList.Add(
                new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_tblock_output"))
                { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA) { Text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate") } }
            );
            
            index_in_points = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel("in", 1, 8, 0, 7,
                PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_out_points = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel("out", 1, 9, 0, 7,
                PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            // Four "ips" parts and four "masks" parts, each joined with '.' in _Update; these
            // counts must match the counts passed to _combineText.
            for (int iii = 0; iii < 4; iii++)
                MemberList.Add(new Prop_Text_Tunnel("ips", 1, 0 + iii, 0, 7,
                    PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            for (int iii = 0; iii < 4; iii++)
                MemberList.Add(new Prop_Text_Tunnel("masks", 1, 4 + iii, 0, 7,
                    PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            Prop_Display_Index_List_Mst = new List<int>()
                        { index_ip, index_submask, index_input, index_output  };
            Text_Display_List_Mst = new List<Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List_Mst, Text_Display_List_Mst);
        }

        public List<Prop_Text> Text_Display_List_Mst { get; set; }
        private void _add_items_to_displaylist(List<int> index_list, List<Prop_Text> display_list)
        {
            foreach (int item in index_list)
            {
                display_list.Add(this.Text_List[item]);
            }
        }


        #region unsupported
        /// <summary>
        /// Saving is not supported here: it logs and always returns false.
        /// </summary>
        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            return false;
        }
        #endregion



        #region read from collection and update to props


        /// <summary>
        /// Loads raw values, then writes the combined IP address and mask and the point-count
        /// texts. Any exception is logged and returns false.
        /// </summary>
        public override bool _Update()
        {
            bool ret = true;
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");
            try
            {
                _update_Value_from_CollectionData_to_Props();
                _combineText("ips", DisplayString.showstr.GetString("rstr_tblock_ip_address"), 4, ".", MemberList);
                _combineText("masks", DisplayString.showstr.GetString("rstr_tblock_subnet_mask"), 4, ".", MemberList);
                // The literals 2 and 3 are the input and output display slots, because those were
                // the third and fourth Adds in _defineMembers.
                Text_List[2].Prop_Content.Text = Text_List[index_in_points].Prop_Content.Text + " " + DisplayString.showstr.GetString("rstr_tbox_point");
                Text_List[3].Prop_Content.Text = Text_List[index_out_points].Prop_Content.Text + " " + DisplayString.showstr.GetString("rstr_tbox_point");

            }
            catch (Exception _ex)
            {
                GeLog._LogLog(_ex);
                ret = false;
            }

            return ret;
        }
        #endregion



        /// <summary>
        /// Prepares the command object with _MakeNfcReady, runs the command, and returns the first
        /// collected byte. The readiness result is passed into _DoCmd, and ret is then overwritten
        /// with the command's result.
        /// </summary>
        public byte _read_tab3_io_mode(ref bool ret)
        {
            byte retbyte = 0;
            GeLog._LogLog(this.ToString() + "  _read_tab3_io_mode ");
            Tcp3803_1 tcpone = new Tcp3803_1();
            List<object> collect = new List<object>();
            ret = tcpone._MakeNfcReady();
            ret = tcpone._DoCmd(ret, null, collect);
            // If the command fails or returns nothing, the method falls back to 1, the same value
            // as REGACY_MODE, and sets ret to true. A caller therefore sees true even when nothing
            // was read.
            if (ret && collect.Count > 0)
            {
                // This is an unboxing cast, so a first element that is not a boxed byte throws
                // InvalidCastException, and _CloseNFC is then skipped.
                retbyte = (byte)collect[0];
            }
            else
            {
                retbyte = 1;
                ret = true;
            }
            // _CloseNFC runs on both the success and the fallback paths, but not when an exception
            // escapes earlier.
            tcpone._CloseNFC();
            return retbyte;
        }
    }
}
