/*
 * Two option collections for the third tab's Ethernet settings. Tab3_Collection_ConnectionNums
 * builds one combo box of connection-point counts; its saves write nothing and its update only
 * copies collection data into the combo. Tab3_Collection_EthSetting builds twelve combo boxes
 * whose positions are fixed by the order they are added. These include a stored IP set mode plus
 * two display-only variants, one for each firmware kind, and the shared IfNewFirmWare flag decides
 * which variant is copied from on save and into on update. Before a write it enforces the
 * quick-connect rule, forcing port settings and showing a message when they clash, and it can
 * blank all displayed choices.
 */
using System;
using Quabelix.DataAdapter;
using Quabelix.ToolKits; 
using System.Collections.Generic;
using System.Text;
using Quabelix.Props;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.LanguageResource;
using Quabelix.MasterSlave;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Holds a single combo box and has no write path: both save methods return true without
    /// touching data.
    /// </summary>
    public class Tab3_Collection_ConnectionNums : DataCollections.PropCollection_ComboBox_RF
    {
        #region ZZZ Auto Header

        public override string ToString()
        {
            return "Collection Num of Connections TAB3";
        }

        #endregion

        public override string Collection_Name
        {
            get
            {
               return "Connection Nums";
            }
        }

        

        public override List<string> NameList
        {
            get
            {
                List<string> rt = new List<string>();
                return rt;
            }
        }

        /// <summary>
        /// Position of the only combo in MemberList, recorded when it is added.
        /// </summary>
        int maxslavenumbers_index = 0;


        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab3 define max connection nums.");
            this.maxslavenumbers_index = this.MemberList.Count;
            // The combo starts with an empty option list, which the following lines fill.
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() } });
            this.ComboBox_List[maxslavenumbers_index].Prop_Content.Options.Add("0");
            // tt doubles on each pass and the entry added is tt - 1, so 16, 32, 64 and 128 give
            // 15, 31, 63 and 127. With the entries before and after, the options are 0, 15, 31,
            // 63, 127, 4, so an option's position is not its number (position 5 holds "4").
            for (int i = 0, tt = 16; i < 4; i++)
            {
                this.ComboBox_List[maxslavenumbers_index].Prop_Content.Options.Add("" + (tt - 1));
                tt = tt * 2;
            }
            this.ComboBox_List[maxslavenumbers_index].Prop_Content.Options.Add("4");
        }

        /// <summary>
        /// The setter replaces the whole combo in ComboBox_List at the recorded position.
        /// </summary>
        public Props.Prop_ComboBox Max_Slave_Numbers
        {
            get
            {
                return this.ComboBox_List[maxslavenumbers_index];
            }
            set
            {
                this.ComboBox_List[maxslavenumbers_index] = value;
            }
        }

        /// <summary>
        /// Logs at debug level and reports success; no data is written.
        /// </summary>
        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ", GeLog.LogLevels.CommonDebugLog);

            return true;
        }
        public override bool _SaveRf()
        {
            return true;
        }
        /// <summary>
        /// Any exception raised while updating is logged and turned into false instead of
        /// propagating.
        /// </summary>
        public override bool _Update()
        {
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");

            bool ret = false;
            try
            {
                ret = this._UpdateRf();
            }
            catch (Exception ex)
            {
                ret = false;
                GeLog._LogLog(ex);
            }

            return ret;
        }

        /// <summary>
        /// Copies collection data into the combo; an exception is logged and reported as false.
        /// </summary>
        public override bool _UpdateRf()
        {
            bool ret = true;
            
            try
            {
                this._update_Value_from_CollectionData_to_Props();
                
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret = false;
            }
            return ret;
        }

       

        

    }

    /// <summary>
    /// Port settings come in pairs for port 0 and port 1. Each port-1 combo copies its options from
    /// the port-0 combo at a fixed position, so those positions hold only as long as the add order
    /// in _defineMembers stays the same.
    /// </summary>
    public class Tab3_Collection_EthSetting : DataCollections.PropCollection_ComboBox_RF, DataCollections.ICanCheckRule, BasicDef.ICanGiveMessageBox, BasicDef.ICanClearAllData
    {
        #region ZZZ Auto Header

        public override string ToString()
        {
            return "Collection ethernet Setting TAB3";
        }

        #endregion

        public override string Collection_Name
        {
            get
            {
                return "Ethernet Setting";
            }
        }

        

        public override List<string> NameList
        {
            get
            {
                List<string> rt = new List<string>();
                rt.Add(DisplayString.showstr.GetString("rstr_btn_save_all"));
                rt.Add(DisplayString.showstr.GetString("rstr_btn_default"));
                rt.Add(DisplayString.showstr.GetString("rstr_tblock_port0"));
                rt.Add(DisplayString.showstr.GetString("rstr_tblock_port1"));
                return rt;
            }
        }

        /// <summary>
        /// Positions in MemberList recorded as each combo is added. With the current order: 0 IP
        /// set mode, 1 dummy, 2 and 3 connection speed, 4 and 5 cable select, 6 and 7 connection
        /// method, 8 quick connect, 9 reset, and 10 and 11 the old and new firmware IP mode
        /// displays.
        /// </summary>
        private int index_ip_set_mode = 0;
        private int index_ip_set_mode_for_oldfirm_disp = 0;
        private int index_ip_set_mode_for_newfirm_disp = 0;
        private int index_dummy = 0;
        private int index_conn_speed_p0 = 0;
        private int index_conn_speed_p1 = 0;
        private int index_cable_select_p0 = 0;
        private int index_cable_select_p1 = 0;
        private int index_conn_meth_p0 = 0;
        private int index_conn_meth_p1 = 0;
        private int index_quick_conn = 0;
        private int index_reset = 0;

        /// <summary>
        /// Positions of the six port combos and of the two IP mode displays; _ClearAll walks both
        /// lists, so they are null until _defineMembers runs.
        /// </summary>
        public List<int> Combo_Display_Index_List = null;
        public List<int> Combo_Display_Index_List_ipmode = null;
        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab3 define ethernet setting.");
            this.index_ip_set_mode = this.MemberList.Count;
            // The stored IP set mode. It is never shown directly; _UpdateRf and _SaveRf move its
            // value to and from one of the two display combos.
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_ip_set_mode"), 5, 0, 6, 7) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() 
                                           { 
                                               DisplayString.showstr.GetString("rstr_combo_manual"),
                                               DisplayString.showstr.GetString("rstr_combo_dhcp"),
                                               DisplayString.showstr.GetString("rstr_combo_remote"),
                                           } } });
            
            this.index_dummy = this.MemberList.Count;
            // Reads ComboBox_List[0], which must be the IP set mode combo added just above, so
            // this line relies on that combo staying first. The options are copied into a new
            // list.
            this.MemberList.Add(new Prop_ComboBox_RF("dummy", 0, 0, 0, 0) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>(this.ComboBox_List[0].Prop_Content.Options)}});
            this.index_conn_speed_p0 = this.MemberList.Count;
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_connection_speed"), 5, 0, 4, 5) 
            { 
                Prop_Content = new PropDef_ValueType_ComboBox() 
                { 
                    Options = new List<string>() 
                    { 
                        DisplayString.showstr.GetString("rstr_combo_auto"), 
                        DisplayString.showstr.GetString("rstr_combo_100mpbs") + DisplayString.showstr.GetString("rstr_combo_mpbs"), 
                        DisplayString.showstr.GetString("rstr_combo_10mpbs") + DisplayString.showstr.GetString("rstr_combo_mpbs"), 
                    } 
                } 
            });
            this.index_conn_speed_p1 = this.MemberList.Count;
            // Copies port 0's speed options from position 2 into a new list, so the two ports do
            // not share one option list.
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_connection_speed"), 5, 1, 4, 5) 
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>(this.ComboBox_List[2].Prop_Content.Options) }
            });
            this.index_cable_select_p0 = this.MemberList.Count;
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_cable_select"), 5, 0, 1, 2) 
            { 
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() 
                { 
                    DisplayString.showstr.GetString("rstr_combo_auto"), 
                    DisplayString.showstr.GetString("rstr_combo_mdix"), 
                    DisplayString.showstr.GetString("rstr_combo_mdi") } } });
            // As with speed, port 1 copies port 0's options by fixed position: 4 for cable select
            // here, and 6 for connection method below.
            this.index_cable_select_p1 = this.MemberList.Count;
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_cable_select"), 5, 1, 1, 2) 
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>(this.ComboBox_List[4].Prop_Content.Options) }
            });
            this.index_conn_meth_p0 = this.MemberList.Count;
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_connection_method"), 5, 0, 3) 
            { 
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() 
                { 
                    DisplayString.showstr.GetString("rstr_combo_full_duplex"), 
                    DisplayString.showstr.GetString("rstr_combo_half_duplex") } } });
            this.index_conn_meth_p1 = this.MemberList.Count;
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_connection_method"), 5, 1, 3) 
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>(this.ComboBox_List[6].Prop_Content.Options) }
            });
            
            this.index_quick_conn = this.MemberList.Count;
            // Quick connect options come from COMBOTEXT_CAN and reset options from COMBOTEXT_REQ,
            // each copied into a new list.
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_quick_connect"), 5, 0, 0) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>(COMBOTEXT_CAN) } });

            this.index_reset = this.MemberList.Count;
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_reset"), 0, 0, 0, 0) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>(COMBOTEXT_REQ) } });



            // Display-only IP mode combos: the old firmware list has two entries and the new one
            // has three. Their selection is copied to and from the stored IP set mode according to
            // IfNewFirmWare.
            this.index_ip_set_mode_for_oldfirm_disp = this.memberList.Count;
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_ip_set_mode"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>() 
                    { 
                        DisplayString.showstr.GetString("rstr_combo_manual"),
                        DisplayString.showstr.GetString("rstr_combo_bootp_dhcp"),
                    }
                }

            });
            this.index_ip_set_mode_for_newfirm_disp = this.memberList.Count;
            this.MemberList.Add(new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_ip_set_mode"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>() 
                                           { 
                                               DisplayString.showstr.GetString("rstr_combo_manual"),
                                               DisplayString.showstr.GetString("rstr_combo_dhcp"),
                                               DisplayString.showstr.GetString("rstr_combo_remote"),
                                           }
                }

            });
            // Display order groups each port's settings: cable select, method and speed for port
            // 0, then the same for port 1.
            this.Combo_Display_Index_List = new List<int>()
            {
                this.index_cable_select_p0,
                this.index_conn_meth_p0,
                this.index_conn_speed_p0,
                this.index_cable_select_p1,
                this.index_conn_meth_p1,
                this.index_conn_speed_p1,
            };
            // Filled from ComboBox_List in the order of the index list above.
            this.Combo_Display_List = new List<Prop_ComboBox>();
            _add_items_to_displaylist(this.Combo_Display_Index_List, this.Combo_Display_List);


            this.Combo_Display_Index_List_ipmode = new List<int>()
            {
                this.index_ip_set_mode_for_oldfirm_disp,
                this.index_ip_set_mode_for_newfirm_disp,
            };
            this.Combo_Display_List_ipmode = new List<Prop_ComboBox>();
            _add_items_to_displaylist(this.Combo_Display_Index_List_ipmode, this.Combo_Display_List_ipmode);
        }

        public List<Prop_ComboBox> Combo_Display_List { get; set; }
        public List<Prop_ComboBox> Combo_Display_List_ipmode { get; set; }
        /// <summary>
        /// Appends in index-list order; the target list is not cleared first.
        /// </summary>
        private void _add_items_to_displaylist(List<int> index_list, List<Prop_ComboBox> display_list)
        {
            foreach (var c in index_list)
            {
                display_list.Add(this.ComboBox_List[c]);
            }
        }

        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            bool ret = this._SaveRf();
            return ret;
        }
        /// <summary>
        /// The firmware-specific display's selected position is written into the stored IP mode
        /// before _save_Props_to_CollectionData runs, so the saved data carries the shown choice;
        /// reversing the two steps would save the previous mode. Example: with new firmware and the
        /// display on its third entry, 2 is stored.
        /// </summary>
        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                if (TAB.IfNewFirmWare)
                {
                    this.ComboBox_List[this.index_ip_set_mode].Prop_Value = (byte)this.ComboBox_List[this.index_ip_set_mode_for_newfirm_disp].Prop_Content.IndexNow;
                }
                else
                {
                    this.ComboBox_List[this.index_ip_set_mode].Prop_Value = (byte)this.ComboBox_List[this.index_ip_set_mode_for_oldfirm_disp].Prop_Content.IndexNow;
                }
                this._save_Props_to_CollectionData();
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Has no catch of its own; _UpdateRf logs and catches its own exceptions.
        /// </summary>
        public override bool _Update()
        {
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");

            bool ret = this._UpdateRf();

            return ret;
        }

        /// <summary>
        /// Loads collection data first, then mirrors the stored IP mode into the display combo for
        /// the current firmware kind; the other display is left untouched.
        /// </summary>
        public override bool _UpdateRf()
        {
            bool ret = true;
            try
            {
                this._update_Value_from_CollectionData_to_Props();
                if (TAB.IfNewFirmWare)
                {
                    this.ComboBox_List[this.index_ip_set_mode_for_newfirm_disp].Prop_Content.IndexNow = this.ComboBox_List[this.index_ip_set_mode].Prop_Value;
                }
                else
                {
                    this.ComboBox_List[this.index_ip_set_mode_for_oldfirm_disp].Prop_Content.IndexNow = this.ComboBox_List[this.index_ip_set_mode].Prop_Value;
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret = false;
            }
            return ret;

        }

        /// <summary>
        /// Performs no read check and passes ret through.
        /// </summary>
        public bool _CheckRule_Read(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _CheckRule_Read ");
            return ret;
        }



        #region       checkrule write


        /// <summary>
        /// Each value is the number that _GiveMessage switches on; QuickConnErr is 0.
        /// </summary>
        public enum MessageTypes
        {
            QuickConnErr = 0
        }

                /// <summary>
                /// The quick-connect check runs only if the earlier rules passed, and ret is
                /// returned unchanged even when settings were forced.
                /// </summary>
                public bool _CheckRule_Write(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _CheckRule_Write ");
            if (ret)
            {
                this._checkrule_quickconnect();
            }
            return ret;
        }

                /// <summary>
                /// Fires when quick connect (8) is 1 and either the two speeds (2, 3) are not both
                /// 1, port 0's method (6) is not 0, or port 1's method (7) is not 0. It then sets
                /// both speeds to 1 and both methods to 0, which in the option lists built above
                /// are the 100 Mbps and full duplex entries, and shows a message. Example: quick
                /// connect 1, speeds 1 and 1, methods 0 and 1; the last test is true, so port 1's
                /// method becomes 0.
                /// </summary>
                private void _checkrule_quickconnect()
                {
                    GeLog._LogLog(this.ToString() + "  _checkrule_quickconnect ");
                    if (this.ComboBox_List[8].Prop_Value == 1 && (!(this.ComboBox_List[2].Prop_Value == 1 &&
                          this.ComboBox_List[3].Prop_Value == 1 &&
                          this.ComboBox_List[6].Prop_Value == 0) || this.ComboBox_List[7].Prop_Value != 0))
                    {
                        this.ComboBox_List[2].Prop_Value = 1;
                        this.ComboBox_List[3].Prop_Value = 1;
                        this.ComboBox_List[6].Prop_Value = 0;
                        this.ComboBox_List[7].Prop_Value = 0;
                        this._Give_Message(MessageTypes.QuickConnErr);
                    }
                }
        /// <summary>
        /// Sets the cursor back to an arrow before the modal box. Only 0 shows a message; any other
        /// number just logs.
        /// </summary>
        public void  _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            GeLog._LogLog(this.ToString() + "  _Give_Message ");
            switch (sn)
            {
                case 0:
                    System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_quick_connect"));
                    break;
            }
        }

        /// <summary>
        /// Typed wrapper that passes the enum's numeric value to _GiveMessage.
        /// </summary>
        public void _Give_Message(MessageTypes mt)
        {
            this._GiveMessage((int)mt);
        }

        /// <summary>
        /// Sets -1 on the six port combos and on both IP mode displays so that no choice is shown.
        /// The stored IP mode, quick connect and reset combos keep their values.
        /// </summary>
        public void _ClearAll()
        {
            foreach (var i in this.Combo_Display_Index_List)
            {
                this.ComboBox_List[i].Prop_Content.IndexNow = -1;
            }
            foreach (var i in this.Combo_Display_Index_List_ipmode)
            {
                this.ComboBox_List[i].Prop_Content.IndexNow = -1;
            }
        }



        #endregion

    }
}
