/*
 * Builds the CCLink system-setting tab as a set of combo-box properties and converts between the
 * combos the user sees and the combos whose values are stored. _defineMembers adds every combo to
 * MemberList, records each position in an index_ field and picks the ten that are shown. The named
 * properties and the save and update code reach combos only through those indexes, so
 * _defineMembers must run first. _SaveRf copies the shown choices for points, AD sampling,
 * timeout, wireless power and registration mode into their stored counterparts, then writes all
 * props to the collection data. _UpdateRf reads the data back into the props and derives the shown
 * choices from them, while the master/slave flags and message helpers support rule checks and
 * localized boxes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Quabelix.ToolKits;
using Quabelix.Props;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using System.Windows.Input;
using static Quabelix.LanguageResource.DisplayString;
using Quabelix.NoWire;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Besides building and converting its combos, the class answers the master/slave, rule-check,
    /// message-box and clear-all interfaces through the methods in the regions below.
    /// </summary>
    public class Tab3_Collection_SysSetting_CCLink : PropCollection_ComboBox_RF,INeedToKnowMstOrSlv, ICanCheckRule, ICanGiveMessageBox, ICanClearAllData
    {
        /// <summary>
        /// Supplies the option lists for the AD sampling and timeout combos and converts between
        /// each shown combo and its upper/lower pair in _SaveRf and _UpdateRf.
        /// </summary>
        AdSampleModule mAdModule = new AdSampleModule();
        SlaveConnetionPointsModule mSlavePointsModule = new SlaveConnetionPointsModule();

        /// <summary>
        /// The returned text prefixes every log line this class writes, so changing it changes how
        /// these entries read in the log.
        /// </summary>
        public override string ToString()
        {
            return "Collection cclink system Setting TAB3";
        }

        /// <summary>
        /// Values are cast to int and passed to _GiveMessage, so over selects case 0 and notonline
        /// selects case 1; renumbering them changes which box appears.
        /// </summary>
        public enum MessageTypes
        {
            over = 0,
            notonline = 1,
        }

        #region inherit
       
       public override string Collection_Name
        {
            get
            {
                return "CCLink System Setting";
            }
        }

        /// <summary>
        /// Builds a new list on each read, holding three localized button labels in a fixed order:
        /// save all, default, then factory return clearing slaves.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                List<string> name_ls = new List<string>();
                name_ls.Add(showstr.GetString("rstr_btn_save_all"));
                name_ls.Add(showstr.GetString("rstr_btn_default"));
                name_ls.Add(showstr.GetString("rstr_button_returnfactoryclearsalves"));
                return name_ls;
            }
        }
        #endregion

        #region memberlist

        //----------------------------------------------------------memberlist 
        int index_tblock_diagnose;
        /// <summary>
        /// Each index_ field is one combo's position, taken from MemberList.Count just before its
        /// Add and then used against ComboBox_List; all are 0 until _defineMembers runs, and they
        /// stay valid only while members are not inserted or removed.
        /// </summary>
        int index_outputpoints_mst;
        int index_inputpoints_mst;
        int index_comm_stop_out_action;
        int index_comm_stop_input_action;
        int index_comm_timeout_time;
        int index_wireless_power_display;
        int index_time_info;

        /// <summary>
        /// These save and upper/lower combos hold the stored values; they are not shown, are
        /// derived from the shown combos in _SaveRf and are read back in _UpdateRf.
        /// </summary>
        int index_inputpoints_save;
        int index_outputpoints_save;
        int index_slv_ad_sampling_upper;
        int index_slv_ad_sampling_lower;
        int index_wireless_power;
        int index_fixornot_display_eth;
        int index_IO_mapping;

        int index_slv_ad_sampling;

        /// <summary>
        /// The plain regist mode combo holds the stored mode (1 or 2 after a save), while the
        /// display combo holds the legacy/advanced choice.
        /// </summary>
        int index_wireless_regist_mode;
        int index_wireless_regist_mode_display;

        int index_comm_timeout_time_upper;
        int index_comm_timeout_time_lower;
       

        /// <summary>
        /// 当前Collection 显示的Combo只有部分内容
        /// 此处存储需要显示的Combo的下标
        /// </summary>
        public List<int> Combo_Display_Index_List;

        /// <summary>
        /// 当前Collection 显示的combo
        /// 根据index_list拿相应index的Prop_ComboBox
        /// </summary>
        public List<Prop_ComboBox> Combo_Display_List { get; set; }


        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define unit setting.");
         
            //IO mapping
            index_IO_mapping = MemberList.Count;
            // IO mapping is a shown combo with fix and not-fix options; neither _SaveRf nor
            // _UpdateRf converts it, so its selection reaches the data only through the general
            // prop save.
            MemberList.Add(new Prop_ComboBox_RF
            (
                showstr.GetString("rstr_tblock_IO_mapping"),
                4,
                3,
                2,
                2)
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                      showstr.GetString("rstr_combo_fix"),
                      showstr.GetString("rstr_combo_not_fix"),
                    },
                },
            });

              //Inputpoints save
            index_inputpoints_save = MemberList.Count;
            // Hidden combo for the stored input-point setting; it starts with an empty option list
            // that the loop below fills.
            MemberList.Add(new Prop_ComboBox_RF
                (
                showstr.GetString("rstr_tblock_nums_of_input_points"), 
                4,
                6,
                0,
                7)
            
            { 
               Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() },
            });
            
            // Adds the strings "0" to "255", 256 options, one for every byte value _SaveRf can
            // store; the check at 256 is what ends this open loop.
            for (int i = 0; ; i++)
            {
                if (i== 256)
                {
                    break;
                }
                ComboBox_List[index_inputpoints_save].Prop_Content.Options.Add(i.ToString());
            }

            //inputpoints mst
            index_inputpoints_mst = MemberList.Count;
            // Shown input-point combo built with only a label; _SaveRf stores its selected index,
            // not the point count, in the save combo.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_input_points_system"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() },
            });

            // Builds 11 options: index 0 is 16 points / 2 bytes, and each later index i is 128*i
            // points over 16*i bytes, e.g. i = 3 gives "384 points/48 bytes" and i = 10 gives
            // "1280 points/160 bytes".
            for (int i = 0; i < 11; i++)
            {
                if (i==0) // 16 points
                {
                    ComboBox_List[index_inputpoints_mst].Prop_Content.Options.Add("16 " + showstr.GetString("rstr_tbox_point") + "/2 " + showstr.GetString("rstr_tbox_bytes"));
                }
                else
                {
                    ComboBox_List[index_inputpoints_mst].Prop_Content.Options.Add((128 * i).ToString() + " " + showstr.GetString("rstr_tbox_point") + "/" + (8 * 2 * i).ToString() + " " + showstr.GetString("rstr_tbox_bytes"));
                }
            }

            //outputpoints save
            index_outputpoints_save = MemberList.Count;
            // Copies the input save combo's 256 options into a new list, so it needs the loop
            // above to have run, and later edits to one list do not reach the other.
            MemberList.Add(new Prop_ComboBox_RF
                (
                showstr.GetString("rstr_tblock_nums_of_output_points"),
                4,
                7,
                0,
                7)
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>(ComboBox_List[index_inputpoints_save].Prop_Content.Options) },
            });

            //outputpoints mst
            index_outputpoints_mst = MemberList.Count;
            // Copies the 11 input-point option strings the same way, so the output and input
            // master combos offer identical choices and indexes.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_output_points_system"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>(ComboBox_List[index_inputpoints_mst].Prop_Content.Options) },
            });
            
            //Diagnose
            index_tblock_diagnose = MemberList.Count;
            // Diagnose combo with three options: none, simple and advanced; it is shown and not
            // converted by _SaveRf or _UpdateRf.
            MemberList.Add(new Prop_ComboBox_RF
            (
                showstr.GetString("rstr_tblock_diagnose"), 
                4,
                3,
                4,
                5
            
            ){ Prop_Content = new PropDef_ValueType_ComboBox(){Options = new List<string>()
              { 
                showstr.GetString("rstr_combo_no_diagnose"), 
                showstr.GetString("rstr_combo_simple_diagnose"), 
                showstr.GetString("rstr_combo_advance_diagnose")
              }, 
            } ,
            });

            //slv ad upper
            index_slv_ad_sampling_upper = MemberList.Count;
            // Hidden AD sampling upper combo using mAdModule.getOptions255; mAdModule derives it
            // from the shown AD sampling combo on save and reads it back on update.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_slv_ad_sampling"), 4, 8)
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = mAdModule.getOptions255() },
            });


            //slv ad lower
            index_slv_ad_sampling_lower = MemberList.Count;
            // Lower partner of the upper combo above, with the same option source; both must exist
            // before _SaveRf or _UpdateRf call mAdModule.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_slv_ad_sampling"), 4, 9)
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = mAdModule.getOptions255() },
            });

            //slv ad sampling
            index_slv_ad_sampling = MemberList.Count;
            // Shown AD sampling combo; its options come from mAdModule.getOptions rather than
            // getOptions255, a different list source from the hidden pair.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_mst_ad_sampling"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = mAdModule.getOptions() },
            });
            
            //communication stop action output
            index_comm_stop_out_action = memberList.Count;
            // Shown output action on communication stop with three choices: clear, hold or
            // individual.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_comm_stop_out_action"),
                4,
                5,
                0,
                1)
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                      showstr.GetString("rstr_combo_comm_stop_out_action_clear"),
                      showstr.GetString("rstr_combo_comm_stop_out_action_hold"),
                      showstr.GetString("rstr_combo_comm_stop_out_action_individual"),
                    }
                },
            });

            //communication stop action input
            index_comm_stop_input_action = memberList.Count;
            // Reuses the output action's first two labels, so indexes 0 and 1 mean clear and hold
            // in both combos, but no individual choice exists here.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_comm_stop_input_action"),
                4,
                5,
                2,
                3)
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                      showstr.GetString("rstr_combo_comm_stop_out_action_clear"),
                      showstr.GetString("rstr_combo_comm_stop_out_action_hold"),
                    }
                },
            });

            //time out
            index_comm_timeout_time = memberList.Count;
            // Shown timeout combo with eight fixed choices from 20 to 5000 msec; the numbers live
            // only in the option text, and _SaveRf passes the combo to mAdModule with the
            // upper/lower pair below.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_comm_timeout_time"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                       "20" + showstr.GetString("rstr_combo_comm_timeout_time_msec"),
                       "40" + showstr.GetString("rstr_combo_comm_timeout_time_msec"),
                       "100" + showstr.GetString("rstr_combo_comm_timeout_time_msec"),
                       "200" + showstr.GetString("rstr_combo_comm_timeout_time_msec"),
                       "500" + showstr.GetString("rstr_combo_comm_timeout_time_msec"),
                       "1000" + showstr.GetString("rstr_combo_comm_timeout_time_msec"),
                       "2000" + showstr.GetString("rstr_combo_comm_timeout_time_msec"),
                       "5000" + showstr.GetString("rstr_combo_comm_timeout_time_msec"),
                    }
                },
            });

            //time out upper
            index_comm_timeout_time_upper= MemberList.Count;
            // Hidden timeout upper and lower combos reuse getOptions255 like the AD pair and are
            // set only through mAdModule's timeout conversions.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_comm_timeout_time"), 4, 10, 0, 7)
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = mAdModule.getOptions255() },
            });

            //time out lower
            index_comm_timeout_time_lower = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_comm_timeout_time"), 4, 11, 0, 7)
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = mAdModule.getOptions255() },
            });

            //power level
            index_wireless_power = MemberList.Count;
            // Stored power level with options "0" to "3"; _SaveRf sets its IndexNow to 0 or to
            // IndexMax - 1 depending on the weak/strong display combo.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_wireless_power_level"),
                7,
                0, 
                4,
                6)
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                        "0","1","2","3"
                    }
                },
            });

            index_wireless_power_display = MemberList.Count;
            // Shown weak/strong choice; _UpdateRf maps any stored power value other than 0 to
            // strong.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_wireless_power_level"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                        showstr.GetString("rstr_combo_wirelesspower_weak"),
                        showstr.GetString("rstr_combo_wirelesspower_strong"),
                    }
                },
            });

            //Regist mode
            index_wireless_regist_mode = MemberList.Count;
            // Stored registration mode with options "0", "1", "2" and "else"; _SaveRf writes only
            // the values 1 or 2, from the legacy/advanced display combo.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_wireless_regist_mode"), 
                7,
                0,
                0,
                3)
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                        "0","1","2","else"
                    }
                },
            });

            index_wireless_regist_mode_display = MemberList.Count;
            // Shown legacy/advanced choice; _UpdateRf clears its selection to -1 when the stored
            // mode is neither 1 nor 2.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_wireless_regist_mode"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                      showstr.GetString("rstr_combo_wireless_registmode_legacy"),
                      showstr.GetString("rstr_combo_wireless_registmode_advanced"),
                    }
                },
            });
          
#region to be displayed

            // Lists the ten shown combos in display order; _ClearAll resets exactly these, so a
            // combo added here is also cleared and one left out keeps its value.
            Combo_Display_Index_List = new List<int>()
            {
                index_IO_mapping,
                index_inputpoints_mst,
                index_outputpoints_mst,
                index_tblock_diagnose, 
                index_slv_ad_sampling, 
                index_comm_stop_out_action, 
                index_comm_timeout_time, 
                index_comm_stop_input_action,
                index_wireless_power_display,
                index_wireless_regist_mode_display,
            };

            Combo_Display_List = new List<Prop_ComboBox>();
            // Fills Combo_Display_List in the same order as the index list, holding the
            // ComboBox_List objects themselves.
            _add_items_to_displaylist(Combo_Display_Index_List, Combo_Display_List);
#endregion


        }
        //----------------------------------------------------------
        //-------------------------------------
        private void _add_items_to_displaylist(List<int> index_list,List<Prop_ComboBox> display_list)
        {

            // Every index must already be a valid ComboBox_List position, which holds because each
            // one was taken right before its member was added.
            foreach(int i in index_list)
            {
                display_list.Add(ComboBox_List[i]);
            }

        }
        //-------------------------------------

        public Prop_ComboBox AD_SAMPLING
        {
            // These properties read or replace the combo at a recorded index, giving _SaveRf,
            // _UpdateRf and mAdModule named access; before _defineMembers runs, every index is 0.
            set { this.ComboBox_List[this.index_slv_ad_sampling] = value; }
            get { return this.ComboBox_List[this.index_slv_ad_sampling]; }
        }

        public Prop_ComboBox AD_SAMPLING_Upper
        {
            set { this.ComboBox_List[this.index_slv_ad_sampling_upper] = value; }
            get { return this.ComboBox_List[this.index_slv_ad_sampling_upper]; }
        }

        public Prop_ComboBox AD_SAMPLING_Lower
        {
            set { this.ComboBox_List[this.index_slv_ad_sampling_lower] = value; }
            get { return this.ComboBox_List[this.index_slv_ad_sampling_lower]; }
        }

        public Prop_ComboBox Wireless_Power_RF
        {
            set { this.ComboBox_List[this.index_wireless_power] = value; }
            get { return this.ComboBox_List[this.index_wireless_power]; }
        }

        public Prop_ComboBox Wireless_Power_RF_Display
        {
            set { this.ComboBox_List[this.index_wireless_power_display] = value; }
            get { return this.ComboBox_List[this.index_wireless_power_display]; }
        }

        public Prop_ComboBox Wireless_Regist_Mode_Display
        {
            set { this.ComboBox_List[this.index_wireless_regist_mode_display] = value; }
            get { return this.ComboBox_List[this.index_wireless_regist_mode_display]; }
        }

        public Prop_ComboBox Wireless_Regist_Mode
        {
            set { this.ComboBox_List[this.index_wireless_regist_mode] = value; }
            get { return this.ComboBox_List[this.index_wireless_regist_mode]; }
        }

        public Prop_ComboBox Time_Out
        {
            set { this.ComboBox_List[this.index_comm_timeout_time] = value; }
            get { return this.ComboBox_List[this.index_comm_timeout_time]; }
        }

        public Prop_ComboBox Time_Out_Upper
        {
            set { this.ComboBox_List[this.index_comm_timeout_time_upper] = value; }
            get { return this.ComboBox_List[this.index_comm_timeout_time_upper]; }
        }

        public Prop_ComboBox Time_Out_Lower
        {
            set { this.ComboBox_List[this.index_comm_timeout_time_lower] = value; }
            get { return this.ComboBox_List[this.index_comm_timeout_time_lower]; }
        }




        #endregion

        #region methods

        /// <summary>
        /// Only logs and delegates, so the result is _SaveRf's success flag.
        /// </summary>
        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            bool ret;
            ret = this._SaveRf();
            return ret;
        }

        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                // Stores each master combo's selected index as a byte, e.g. choosing "384
                // points/48 bytes" (index 3) stores 3; with no selection, IndexNow -1 becomes 255
                // under the default unchecked cast.
                ComboBox_List[index_outputpoints_save].Prop_Value = (byte)ComboBox_List[index_outputpoints_mst].Prop_Content.IndexNow;
                ComboBox_List[index_inputpoints_save].Prop_Value = (byte)ComboBox_List[index_inputpoints_mst].Prop_Content.IndexNow;

                // mAdModule derives the AD upper and lower combos from the shown AD combo; here
                // the shown combo comes first, the reverse of updateFromData's order.
                mAdModule.saveToData(AD_SAMPLING,AD_SAMPLING_Upper,AD_SAMPLING_Lower);

                // Same conversion for the timeout, again with the shown combo first.
                mAdModule.save_timeout_ToData(Time_Out,Time_Out_Upper,Time_Out_Lower);

                //power level
                if (Wireless_Power_RF_Display.Prop_Value == 0)
                {
                    // A display Prop_Value of 0 selects the first power option; any other value
                    // selects IndexMax - 1.
                    this.Wireless_Power_RF.Prop_Content.IndexNow = 0;
                }
                else
                {
                    this.Wireless_Power_RF.Prop_Content.IndexNow = this.Wireless_Power_RF.Prop_Content.IndexMax -1;
                }

                //Regist mode
                if (Wireless_Regist_Mode_Display.Prop_Content.IndexNow == 0)
                {
                    // Legacy (display index 0) stores mode 1 and advanced (index 1) stores 2; with
                    // no selection (-1) the stored mode keeps its previous value.
                    Wireless_Regist_Mode.Prop_Value = 1;
                }
                else if (Wireless_Regist_Mode_Display.Prop_Content.IndexNow == 1)
                {
                    Wireless_Regist_Mode.Prop_Value = 2;
                }

                // Runs after every derivation above so the hidden combos' new values are the ones
                // written; moving it earlier would write the previous values.
                _save_Props_to_CollectionData();
            }
            catch (Exception e)
            {
                // Any exception in the conversions or the write is logged and reported as false;
                // steps that ran before the failure have already changed the combos.
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

       

        /// <summary>
        /// Only logs and returns _UpdateRf's result.
        /// </summary>
        public override bool _Update()
        {
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");
            bool ret;
            ret = this._UpdateRf();
            return ret;
        }

        public override bool _UpdateRf()
        {
            bool ret = true;

            // Loads the stored data into every prop first, outside the try block, so an exception
            // here reaches the caller instead of being logged; the shown combos are then derived
            // from the fresh values.
            _update_Value_from_CollectionData_to_Props();
            try
            {
                // Restores each master combo's selection from the byte in its save combo, the
                // reverse of _SaveRf; a stored 3 selects "384 points/48 bytes".
                ComboBox_List[index_outputpoints_mst].Prop_Content.IndexNow = ComboBox_List[index_outputpoints_save].Prop_Value;
                ComboBox_List[index_inputpoints_mst].Prop_Content.IndexNow = ComboBox_List[index_inputpoints_save].Prop_Value;
                // Here the upper and lower combos come first and the shown AD combo last, the
                // reverse of saveToData's order; the timeout call below follows the same pattern.
                mAdModule.updateFromData(AD_SAMPLING_Upper,AD_SAMPLING_Lower,AD_SAMPLING);

                mAdModule.update_timeout_FromData(Time_Out_Upper, Time_Out_Lower, Time_Out);

                //power level
                if (Wireless_Power_RF.Prop_Value == 0)
                {
                    // A stored power value of 0 shows weak; every other value shows strong.
                    this.Wireless_Power_RF_Display.Prop_Content.IndexNow = 0;
                }
                else
                {
                    this.Wireless_Power_RF_Display.Prop_Content.IndexNow = 1;
                }

                // Stored mode 1 shows legacy and 2 shows advanced; any other value clears the
                // display to -1, and a later save then leaves the stored mode unchanged.
                if (Wireless_Regist_Mode.Prop_Value == 1)
                {
                    Wireless_Regist_Mode_Display.Prop_Content.IndexNow = 0;
                }
                else if (Wireless_Regist_Mode.Prop_Value == 2)
                {
                    Wireless_Regist_Mode_Display.Prop_Content.IndexNow = 1;
                }
                else
                {
                    Wireless_Regist_Mode_Display.Prop_Content.IndexNow = -1;
                }


               
            }
            catch (Exception e)
            {
                // Conversion errors here are only logged; ret stays true, so _UpdateRf reports
                // success even when this block throws.
                GeLog._LogLog(e);
            }
            return ret;
        }

        #endregion

        #region tell
        /// <summary>
        /// Set by _Tell_Mst_Or_Slave and false until then; if_mst decides whether _CheckRule_Write
        /// changes the cursor.
        /// </summary>
        bool if_mst;
        bool if_slv;


        /// <summary>
        /// Only stores the two flags; call it before _CheckRule_Write so the master check sees the
        /// current role.
        /// </summary>
        public void _Tell_Mst_Or_Slave(bool mst, bool slv)
        {
            GeLog._LogLog(this.ToString() + "  _Tell_Mst_Or_Slave ");
            if_mst = mst;
            if_slv = slv;
        }
        #endregion

        #region CheckRule
        /// <summary>
        /// Accepts every case and ignores the incoming result.
        /// </summary>
        public bool _CheckRule_Read(bool ret)
        {
            return true;
        }
       
        /// <summary>
        /// Returns the incoming result unchanged; only when it is true and the tab is master does
        /// it set the wait cursor and immediately restore the arrow.
        /// </summary>
        public bool _CheckRule_Write(bool ret)
        {
            if(ret)
            {
                if(if_mst)
                {
                    MouseWithTimeOut.SetCursor(Cursors.Wait);
                    MouseWithTimeOut.SetCursor(Cursors.Arrow);
                }
            }

            return ret;
        }

        /// <summary>
        /// Shows a localized box only for MessageTypes.over; other types do nothing. The computed
        /// line is 160 - slv_in - mst_in, e.g. slv_in 48 and mst_in 32 give 80, and the text ends
        /// with diagsta.
        /// </summary>
        private void _Give_Message(MessageTypes messageTypes
                                        , int mst_in
                                        , int diagsta
                                        , int mst_out
                                        , int slv_in
                                        , int slv_out)
        {
            // Restores the arrow cursor first so the box does not appear under a wait cursor.
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            if (messageTypes == Tab3_Collection_SysSetting_CCLink.MessageTypes.over)
            {
                MessageBox.Show(showstr.GetString("rstr_message_diagchk_mes1") + Environment.NewLine
+ showstr.GetString("rstr_message_diagchk_mes2") + Environment.NewLine
+ showstr.GetString("rstr_message_diagchk_mess3") + Environment.NewLine
+ Environment.NewLine
+ showstr.GetString("rstr_message_diagchk_mes4") + Environment.NewLine
+ showstr.GetString("rstr_message_diagchk_mes5diag") + mst_in.ToString() + Environment.NewLine
+ showstr.GetString("rstr_message_diagchk_mes6mstin") + slv_in.ToString() + Environment.NewLine
+ showstr.GetString("rstr_message_diagchk_mes7maxslvin") + (160 - slv_in - mst_in).ToString()  + Environment.NewLine
+ showstr.GetString("rstr_message_diagchk_mess8curslvin") + diagsta.ToString() 

);
               
            }
        }  
        #endregion

        #region GiveMessageBox
        /// <summary>
        /// Shows a box for sn 0 (empty text) or sn 1 (not-online text); any other value shows
        /// nothing after the cursor reset and log line.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            GeLog._LogLog(this.ToString() + "  _Give_Message ");
            string message = "";
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            switch (sn)
            {
                case 0:
                    MessageBox.Show(message);
                    break;
                case 1:
                    MessageBox.Show(showstr.GetString("rstr_message_passmodify_notonline"));
                    break;
            }           
        }

        /// <summary>
        /// Casts the enum and delegates to _GiveMessage, so over shows the empty box of case 0, not
        /// the six-argument diagnostic message of the private overload.
        /// </summary>
        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }
        #endregion

        #region ClearAll

        /// <summary>
        /// Clears every shown combo by setting IndexNow to -1; the hidden save, upper/lower and
        /// stored wireless combos keep their values until the next _SaveRf derives them from the
        /// cleared selections.
        /// </summary>
        public void _ClearAll()
        {
            foreach( int byte_val in  Combo_Display_Index_List )
            {
                this.ComboBox_List[byte_val].Prop_Content.IndexNow = -1;
            }
        }
        #endregion

        
    }
}
