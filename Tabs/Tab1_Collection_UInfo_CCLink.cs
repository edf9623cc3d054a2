/*
 * Holds a tab's collection of device base-info properties. _defineMembers registers raw fields
 * read from collection data and text-only display rows, and records each row's list position in an
 * index field. _UpdateRf copies collection data into those props and builds the product-ID and
 * version strings. It then fills the unit name, device status and readable CC-Link texts from the
 * raw values, and publishes the register-mode flag on TAB. _SaveRf writes the props back to the
 * collection data, and the extended properties decode single raw values into flags, a combined
 * code and the product ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.LanguageResource;
using Quabelix.Props;
using Quabelix.DataCollections;
using Quabelix.ToolKits;

namespace Quabelix.Tabs
{
    /// <summary>
    /// TAB1
    /// </summary>
    public class Tab1_Collection_UInfo_CCLink : PropCollection_Text_RF
    {
        #region Members
        /// <summary>
        /// Each index_ field holds the position its member got in memberList when _defineMembers
        /// added it. The same position is used to read Text_List, so every index is 0 and
        /// meaningless until _defineMembers has run.
        /// </summary>
        int index_factory;

        int index_ifmaster;

        int index_unit_pid;

        int index_ver;

        int index_unit_name;

        int index_device_status;

        int index_ver_full;

        int index_station_num;

        int index_cclink_version;

        int index_cyclic;

        int index_have_num;

        int index_commu_speed;

        /// <summary>
        /// The _display indexes point at text-only rows that _update_cclink_rf fills with readable
        /// text decoded from the matching raw field (index_cclink_version, index_cyclic,
        /// index_have_num, index_commu_speed).
        /// </summary>
        int index_cclink_version_display;

        int index_cyclic_display;

        int index_have_num_display;

        int index_commu_speed_display;

        /// <summary>
        /// Positions, in display order, of the rows copied into Text_Display_List; this is null
        /// until _defineMembers runs.
        /// </summary>
        public List<int> Prop_Display_Index_List;

        int index_ifregi;

        int index_code2_1;

        int index_code2_2;
        #endregion

        /// <summary>
        /// The returned text prefixes every log line this class writes.
        /// </summary>
        public override string ToString()
        {
            return "Collection Base Info TAB1";
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public Tab1_Collection_UInfo_CCLink()
        {
            // The constructor only logs; the members and indexes are set up in _defineMembers.
            GeLog._LogLog(this.ToString() + " ");
        }

        /// <summary>
        /// 名称
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Base Info";
            }
        }

        /// <summary>
        /// 获取名称数组
        /// </summary>
        public override List<string> NameList
        {
            // Builds a new list on every read, holding two localized button labels: OK first, then
            // reset slave.
            get
            {
                List<string> nameList = new List<string>();

                nameList.Add(DisplayString.showstr.GetString("rstr_btn_ok"));
                nameList.Add(DisplayString.showstr.GetString("rstr_btn_reset_slave"));

                return nameList;
            }
        }

        /// <summary>
        /// 定义成员
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab1 define base info.");

            // The first member gets no index field. Each later position is captured as
            // memberList.Count just before its Add, so inserting or reordering an Add shifts every
            // index that follows it.
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_type"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
            index_unit_pid = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_product_id"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
            index_ver = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_soft_ver"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
            index_unit_name = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_type"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
            index_device_status = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_status")));
            // Four "ids" members that differ only in the third argument i (0 to 3).
            // _try_to_combine_text passes this name with a count of 4 to _combineText, so the loop
            // length and that count must agree.
            for (int i = 0; i < 4; i++)
            {
                memberList.Add(new Prop_Text_RF("ids", 1, i + 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }
            index_ver_full = memberList.Count;
            // Nine "vers" members sharing one name. _try_to_combine_text passes this name with
            // group sizes {3, 3} to _combineTextBoxWithMutilSepstr.
            for (int i = 0; i < 9; i++)
            {
                memberList.Add(new Prop_Text_RF("vers", 8, i + 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            }
            index_factory = memberList.Count;
            memberList.Add(new Prop_Text_RF("factory", 1, 4, 6, 6, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_ifmaster = memberList.Count;
            memberList.Add(new Prop_Text_RF("ifmaster", 2, 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            index_ifregi = memberList.Count;
            // Read by If_Regist_Mode. Unlike the other data members, this one uses a five-argument
            // constructor.
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_register_mode"), 7, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_code2_1 = memberList.Count;
            // The two code2 parts are only read by Code2, which joins them into one number.
            memberList.Add(new Prop_Text_RF("code2-1", 9, 4, 0, 7, PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            index_code2_2 = memberList.Count;
            memberList.Add(new Prop_Text_RF("code2-2", 9, 5, 0, 7, PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            index_station_num = memberList.Count;
            // Raw CC-Link settings. _update_cclink_rf maps these to readable text in the display
            // rows added below.
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_station_num"), 5, 2, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_commu_speed = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_commu_speed"), 5, 0, 4, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_cclink_version = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_version"), 5, 1, 0, 3, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_have_num = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_have_num"), 5, 1, 4, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_cyclic = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic"), 5, 0, 0, 3, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            // Text-only rows with no data arguments; their text is written only by
            // _update_cclink_rf.
            index_commu_speed_display = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_commu_speed")));
            index_cclink_version_display = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_version")));
            index_have_num_display = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_have_num")));
            index_cyclic_display = memberList.Count;
            memberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic")));

            // The order here is the display order: unit name, product ID, version, station number,
            // then the four CC-Link texts.
            Prop_Display_Index_List = new List<int>(new int[]{ 
                index_unit_name,
                index_unit_pid,
                index_ver,
                index_station_num,
                index_commu_speed_display,
                index_cclink_version_display,
                index_have_num_display,
                index_cyclic_display});

            // Built after all the Adds, so every position in Prop_Display_Index_List already
            // exists in the list.
            Text_Display_List = new List<Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List, Text_Display_List);
        }


        public List<Prop_Text> Text_Display_List { get; set; }

        #region extended properties
        /// <summary>
        /// If the device is in register mode.
        /// </summary>
        public bool If_Regist_Mode
        {
            get
            {
                bool _if = true;

                // Only a raw value of exactly 1 counts as register mode; 0 or any other value
                // yields false.
                if (Text_List[index_ifregi].Prop_Value == 1)
                {
                    _if = true;
                }
                else
                {
                    _if = false;
                }
                return _if;
            }
        }

        /// <summary>
        /// If the device is factory
        /// </summary>
        public bool If_Factory_OK
        {
            get
            {
                bool _if;
                Prop_Text_RF text1 = (Prop_Text_RF)(this.MemberList[index_factory]);
                // Only a raw factory value of exactly 1 yields true. _check_factory_status applies
                // the same test to choose the status text.
                if (Text_List[index_factory].Prop_Value == 1)
                {
                    _if = true;
                }
                else
                {
                    _if = false;
                }
                return _if;
            }
        }

        public int Code2
        {
            get
            {
                // The first part fills the upper bits and the second is added below it. For
                // example, 0x12 and 0x34 give 0x1234, which is 4660. The second part is added
                // without a mask, so a value above 255 carries into the upper byte.
                uint a = ((uint)Text_List[index_code2_1].Prop_Value << 8) & 0xffffff00u;
                uint b = ((uint)Text_List[index_code2_2].Prop_Value);
                uint c = a + b;
                return (int)c;
            }
        }

        /// <summary>
        /// Product ID
        /// </summary>
        public string MstPID
        {
            get
            {
                // Returns the text of the row at index_unit_pid, whose label is the product-ID
                // string that _try_to_combine_text passes to _combineText.
                return Text_List[index_unit_pid].Prop_Content.Text;
            }
        }

        #endregion


        private void _add_items_to_displaylist(List<int> index_list, List<Prop_Text> display_list)
        {
            foreach (int i in index_list)
            {
                // Appends the Text_List entry at each position, keeping the order of index_list.
                display_list.Add(Text_List[i]);
            }
        }

        public override bool _Update()
        {
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");
            // _Update does the same work as _UpdateRf and only adds a log line first.
            bool _if = this._UpdateRf();
            return _if;
        }

        public override bool _UpdateRf()
        {
            bool _if = true;

            // The order matters: raw values must be copied from collection data first, because
            // every later step reads them. An exception in any step is logged, skips the steps
            // after it and makes the method return false.
            try
            {
                this._update_Value_from_CollectionData_to_Props();
                this._try_to_combine_text();
                this._check_mst_or_slv();
                this._check_factory_status();
                // Clears TAB.IfRegiModeRead and sets TAB.IfRegiMode from the register-mode value
                // that was just copied in.
                TAB.IfRegiModeRead = false;
                TAB.IfRegiMode = this.If_Regist_Mode;
                this._update_cclink_rf();
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                _if = false;
            }
            return _if;
        }

        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            bool _if = this._SaveRf();
            return _if;
        }

        public override bool _SaveRf()
        {
            bool _if = true;

            try
            {
                // Any exception here is swallowed and reported only as a false result plus a log
                // line.
                this._save_Props_to_CollectionData();
            }
            catch
            {
                GeLog._LogLog(this.ToString() + "divide text failed");
                _if = false;
            }
            return _if;
        }

        private void _check_mst_or_slv()
        {
            // Despite the method name, it only copies TAB.machine_name into the unit-name row.
            Text_List[index_unit_name].Prop_Content.Text = TAB.machine_name;
        }

        private void _update_cclink_rf()
        {
            // Raw speed values 0 to 4 each pick a localized speed plus its unit: kbps for 0 and 1,
            // Mbps for 2 to 4. Any other value leaves the display row's previous text unchanged.
            switch (Text_List[index_commu_speed].Prop_Value)
            {
                case 0:
                    this.Text_List[index_commu_speed_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_speed_156kbps")
                        + DisplayString.showstr.GetString("rstr_combo_speed_kbps");
                    break;
                case 1:
                    this.Text_List[index_commu_speed_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_speed_625kbps")
                        + DisplayString.showstr.GetString("rstr_combo_speed_kbps");
                    break;
                case 2:
                    string tx1 = DisplayString.showstr.GetString("rstr_combo_speed_2_5Mbps")
                        + DisplayString.showstr.GetString("rstr_combo_mpbs");
                    this.Text_List[index_commu_speed_display].Prop_Content.Text = tx1;
                    break;
                case 3:
                    this.Text_List[index_commu_speed_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_speed_5Mbps")
                        + DisplayString.showstr.GetString("rstr_combo_mpbs");
                    break;
                case 4:
                    this.Text_List[index_commu_speed_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_speed_10Mbps")
                        + DisplayString.showstr.GetString("rstr_combo_mpbs");
                    break;
                default:
                    break;
            }

            // Only 1 maps to the version 1.10 text; 0 and every other value show the version 2.00
            // text.
            if (Text_List[index_cclink_version].Prop_Value == 1)
            {
                this.Text_List[index_cclink_version_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_version_1_10");
            }
            else
            {
                this.Text_List[index_cclink_version_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_version_2_00");
            }

            // Shows the raw number followed by a localized suffix, so a value of 3 gives "3"
            // followed by that suffix.
            this.Text_List[index_have_num_display].Prop_Content.Text = this.Text_List[index_have_num].Prop_Value.ToString()
                + DisplayString.showstr.GetString("rstr_tblock_tab1_cclink_station");

            // Values 1, 2, 4 and 8 set a localized count plus a times suffix. A value of 3, or any
            // other value, leaves the previous text as it was.
            switch(this.Text_List[index_cyclic].Prop_Value)
            {
                case 1:    
                    this.Text_List[index_cyclic_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic_1times") +
                        DisplayString.showstr.GetString("rstr_tblock_times");
                    break;
                case 2:
                    this.Text_List[index_cyclic_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic2times") +
                        DisplayString.showstr.GetString("rstr_tblock_times");
                    break;
                case 3:
                    break;
                case 4:
                    this.Text_List[index_cyclic_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic_4times") +
                        DisplayString.showstr.GetString("rstr_tblock_times");
                    break;
                case 8:
                    this.Text_List[index_cyclic_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic_8times") +
                        DisplayString.showstr.GetString("rstr_tblock_times");
                    break;
                default:
                    break;
            }
        }

        private void _check_factory_status()
        {
            // Shows OK when the raw factory value is 1, and the factory-error text for any other
            // value.
            if (Text_List[index_factory].Prop_Value == 1)
            {
                this.Text_List[index_device_status].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tbox_OK");
            }
            else
            {
                this.Text_List[index_device_status].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tbox_factory error");
            }
        }

        private void _try_to_combine_text()
        {
            // Exceptions are caught and only logged here, so a failed combine does not stop
            // _UpdateRf from running its later steps.
            try
            {
                this._combineText("ids", DisplayString.showstr.GetString("rstr_tblock_product_id"), 4, "", this.memberList);

                // Passes group sizes {3, 3} with the separators "." and two spaces for the nine
                // "vers" members.
                this._combineTextBoxWithMutilSepstr("vers", DisplayString.showstr.GetString("rstr_tblock_soft_ver"),
                    this.memberList, new List<int> { 3, 3 }, new List<string> { ".", "  " });

                // Keeps only the text before the first space. _index counts characters until it
                // reaches a space, then Remove drops the rest, so "ab cd" gives _index 2 and
                // leaves "ab". Text with no space ends with _index equal to its length, so Remove
                // takes nothing, and empty text skips the block entirely.
                if (Text_List[index_ver].Text.Length > 0)
                {
                    int _index = 0;
                    for (int i = 0; i < Text_List[index_ver].Text.Length; i++)
                    {
                        char a = Text_List[index_ver].Text[i];
                        if (a == ' ')
                        {
                            break;
                        }
                        else
                        {
                            _index++;
                        }
                    }

                    string ver_str = Text_List[index_ver].Text.Remove(_index, Text_List[index_ver].Text.Length - _index);
                    Text_List[index_ver].Text = ver_str;
                }

                // Records the trimmed version at the MustBeRecordedIndentityLog level.
                GeLog._LogLog(this.ToString() + " Unit softVER is [ " + Text_List[index_ver].Prop_Content.Text + " ].", GeLog.LogLevels.MustBeRecordedIndentityLog);
                GeLog._LogLog(this.ToString() + "combine text failed");
            }
            catch
            {
                GeLog._LogLog(this.ToString() + "combine text failed");
            }
        }
    }
}
