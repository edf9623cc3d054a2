/*
 * Builds the unit-setting tab as a set of combo boxes and moves values between stored combos and
 * the combos shown for each machine type. _defineMembers adds every combo to MemberList, records
 * each one's position in an index field, and groups those positions into per-machine display
 * lists. _UpdateRf loads stored values into the props and then derives the display combos from
 * them; _SaveRf copies display choices back into the stored combos and then writes the props to
 * the collection data, so each display and stored pair must stay in step across both methods.
 * Before a write, _CheckRule_Write reads the connected unit over NFC and refuses the write when
 * the chosen input and output byte counts exceed what the unit allows. _Tell_Mst_Or_Slave and
 * _Tell_Machine_Type must be called first, because those checks and conversions branch on the
 * state they set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Quabelix.MasterSlave;
using Quabelix.BasicDef;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.DataCollections;
using Quabelix.ToolKits;
using static Quabelix.LanguageResource.DisplayString;
using Quabelix.DataAdapter;
using System.Windows.Controls;

namespace Quabelix.Tabs
{
    /// <summary>
    /// A combo-box collection for the unit-setting tab that also answers master/slave and
    /// machine-type notices, write-rule checks, message boxes and clear-all requests.
    /// </summary>
    public class Tab3_Collection_UnitSetting :
        PropCollection_ComboBox_RF,
        INeedToKnowMstOrSlv,
        ICanCheckRule,
        ICanGiveMessageBox,
        INeedToKnowMachineType,
        ICanClearAllData
    {
        #region index

        /// <summary>
        /// Each index field holds the position of one combo in MemberList, taken from
        /// MemberList.Count just before that combo is added in _defineMembers. The same number is
        /// then used to index ComboBox_List, so the code relies on both lists keeping the same
        /// positions.
        /// </summary>
        int index_inputpoints_save;
        int index_outputpoints_save;

        /// <summary>
        /// Output-point combo shown for ordinary machine types, with 9 options, up to 128 points;
        /// its value is copied to and from index_outputpoints_save.
        /// </summary>
        int index_outputpoints_disp_normal;
        int index_inputpoints_disp_normal;

        /// <summary>
        /// The wireless power combo that is saved, with four options "0" to "3"; users see
        /// index_wireless_power_display, which has only two options.
        /// </summary>
        int index_wireless_power;
        /// <summary>
        /// The hold/clear combo that is saved, with three options; index_hold_clear_display shows
        /// only its first two.
        /// </summary>
        int index_hold_clear;
        int index_nums_of_val_pts;
        int index_nums_of_connection_points;
        int index_IO_mode;
        /// <summary>
        /// Shown in place of index_IO_mode when the standard manager reports the machine type as
        /// not standard; the two values are copied both ways.
        /// </summary>
        int index_IO_mode_spc_disp;
        int index_wireless_power_display;
        int index_hold_clear_display;
        int index_nums_of_val_pts_display;

        /// <summary>
        /// These two display combos start with a single "0" option; _UpdateRf appends text to them
        /// for the IKAINPUTSLV and IKAOUTPUTSLV types, and ClearWuzei empties them.
        /// </summary>
        int index_inputpoints_save_display;
        int index_outputpoints_save_display;

        /// <summary>
        /// Single displayed AD sampling combo; mAdModule converts between it and the upper and
        /// lower stored combos.
        /// </summary>
        int index_slv_ad_sampling;
        int index_slv_ad_sampling_upper;
        int index_slv_ad_sampling_lower;


        /// <summary>
        /// Output-point combo for the IOLink in/out slaves; its options start at 64 points, and
        /// ioLinkModule maps it onto index_outputpoints_save.
        /// </summary>
        int index_outputpoints_regi_or_free_display;

        int index_inputpoints_regi_or_free_display;

        /// <summary>
        /// Power monitor combos; for SLV_IOLINK_S, _SaveRf overwrites their selection with bits
        /// read from the unit over NFC.
        /// </summary>
        int index_power_monitor_output;
        int index_power_monitor_input;

        /// <summary>
        /// Up-off output action combo that is saved, with three options; for SLV_COMPACT and
        /// SLV_EXW1_RDY the hold/clear value is taken from index_up_off_outact_display instead.
        /// </summary>
        int index_up_off_outact;
        int index_wireless_off_outact;
        int index_up_off_outact_display;

        #endregion
        /// <summary>
        /// Lists of ComboBox_List positions, one list per machine group; _defineMembers turns each
        /// into the matching Combo_Display_List property holding the combo objects.
        /// </summary>
        public List<int> Combo_Display_Index_List;
        public List<int> Combo_Display_Index_List_Mst;
        public List<int> Combo_Display_Index_List_Slv;
        public List<int> Combo_Display_Index_List_WuZei;
        public List<int> Combo_Display_Index_List_IOLINK;
        public List<int> Combo_Display_Index_List_SLVINOUT;

        /// <summary>
        /// Converts between the single AD sampling display combo and the upper and lower stored
        /// combos during save and update.
        /// </summary>
        AdSampleModule mAdModule = new AdSampleModule();
        /// <summary>
        /// Maps the IOLink point display combos onto the stored input and output combos for the
        /// SLV_IOLINK_IN and SLV_IOLINK_OUT types.
        /// </summary>
        IOLinkModule ioLinkModule = new IOLinkModule();



        /// <summary>
        /// Set by _Tell_Mst_Or_Slave; if_mst chooses which check _CheckRule_Write runs.
        /// </summary>
        private bool if_mst, if_slv = false;
        /// <summary>
        /// Set by _Tell_Machine_Type; some branches below test this field and others test
        /// TAB.machine_type, so both must name the current machine.
        /// </summary>
        private MachineTypeManager.MACHINE_TYPES machine_type;





        public override string ToString()
        {
            return "Collection unit Setting TAB3";
        }
        public override string Collection_Name
        {
            get
            {
                return "Unit Setting";
            }
        }

        /// <summary>
        /// Builds a new list of three localized button labels on every read, so each caller gets
        /// its own copy.
        /// </summary>
        public override List<String> NameList
        {
            get
            {
                List<string> str_list = new List<string>();
                str_list.Add(showstr.GetString("rstr_btn_save_all"));
                str_list.Add(showstr.GetString("rstr_btn_default"));
                str_list.Add(showstr.GetString("rstr_button_returnfactoryclearsalves"));
                return str_list;
            }
        }

        /// <summary>
        /// Adds every combo in a fixed order, records each position in its index field, and then
        /// builds the per-machine display lists from those positions. All combos must be added
        /// before the display lists are built, since _add_items_to_displaylist reads ComboBox_List
        /// by position.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define unit setting.");

            // Position is read before Add, so it equals the new combo's index; for the first combo
            // that is 0.
            index_nums_of_val_pts = MemberList.Count;
            // Valve point options go from 0 to 32 points in steps of 8, so option n reads "8n
            // point/n bytes"; option 2 is "16 point/2 bytes".
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_valve_points"), 4, 0, 0, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                          "0 " + showstr.GetString("rstr_tbox_point") + "/0 " + showstr.GetString("rstr_tbox_bytes"),
                          "8 " + showstr.GetString("rstr_tbox_point") + "/1 " + showstr.GetString("rstr_tbox_bytes"),
                          "16 " + showstr.GetString("rstr_tbox_point") + "/2 " + showstr.GetString("rstr_tbox_bytes"),
                          "24 " + showstr.GetString("rstr_tbox_point") + "/3 " + showstr.GetString("rstr_tbox_bytes"),
                          "32 " + showstr.GetString("rstr_tbox_point") + "/4 " + showstr.GetString("rstr_tbox_bytes")
                        }
                    }
                });


            index_outputpoints_save = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_output_points"), 4, 2, 0, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                    }
                });
            // Fills 17 options, from "0 point/0 bytes" (i = 0) up to "256 point/32 bytes" (i =
            // 16); option n means 16n points and 2n bytes, which _calcMstInOut relies on when it
            // doubles the value.
            for (int i = 0; i < 17; i++)
            {
                // The combo was just added to MemberList, and it is read back through
                // ComboBox_List with the same position.
                ComboBox_List[index_outputpoints_save].Prop_Content.Options.Add(
                    16 * i + " " + showstr.GetString("rstr_tbox_point") + "/" + 2 * i + " " + showstr.GetString("rstr_tbox_bytes"));
            }



            index_outputpoints_disp_normal = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_output_points"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                    }
                });
            // Nine options, from 0 points up to "128 point/16 bytes" at i = 8; this is the range
            // shown for ordinary types, while the stored combo keeps all 17.
            for (int i = 0; i < 9; i++)
            {
                ComboBox_List[index_outputpoints_disp_normal].Prop_Content.Options.Add(
                    16 * i + " " + showstr.GetString("rstr_tbox_point") + "/" + 2 * i + " " + showstr.GetString("rstr_tbox_bytes"));
            }



            // The stored input combo is added after the output combos so that it can copy their
            // option texts.
            index_inputpoints_save = MemberList.Count;
            // The list constructor makes a separate copy, so later changes to the output options
            // do not affect the input options.
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_input_points"), 4, 1, 0, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_outputpoints_save].Prop_Content.Options)
                    }
                });



            index_inputpoints_disp_normal = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_input_points"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_outputpoints_disp_normal].Prop_Content.Options)
                    }
                });


            // Connection point options are filled below as "0", "15", "31", "63" and "127".
            index_nums_of_connection_points = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                    }
                });
            ComboBox_List[index_nums_of_connection_points].Prop_Content.Options.Add(0.ToString());
            // j starts at 16 and doubles on each pass, so the loop adds j - 1 as 15, 31, 63 and
            // 127; with the "0" added before it, position k matches the count that _clacDiag
            // rebuilds for the same value.
            for (int i = 0, j = 16; i < 4; i++)
            {
                ComboBox_List[index_nums_of_connection_points].Prop_Content.Options.Add((j - 1).ToString());
                j *= 2;
            }


            index_IO_mode = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_IO_mode"), 4, 5, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_normal_mode"),
                            showstr.GetString("rstr_combo_ex600")
                        }
                    }
                });

            index_IO_mode_spc_disp = memberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_IO_mode"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_normal_mode_spc"),
                            showstr.GetString("rstr_combo_ex600_spc")
                        }
                    }
                });


            index_hold_clear = memberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_hold_clear"), 4, 3, 6, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_clear"),
                            showstr.GetString("rstr_combo_hold"),
                            showstr.GetString("rstr_combo_hcssoftcontrol")
                        }
                    }
                });



            // Four stored levels, "0" to "3"; _SaveRf writes only position 0 or IndexMax - 1 from
            // the two-option display combo.
            index_wireless_power = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_wireless_power_level"), 7, 0, 4, 6)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            ("0"),
                            ("1"),
                            ("2"),
                            ("3")
                        }
                    }
                });

            // Two display options; _UpdateRf maps stored value 0 to the first and any other value
            // to the second.
            index_wireless_power_display = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_wireless_power_level"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_wirelesspower_weak"),
                            showstr.GetString("rstr_combo_wirelesspower_strong")
                        }
                    }
                });

            // The display version keeps only clear and hold, so a stored value of 2 is never shown
            // here and is left unchanged on save.
            index_hold_clear_display = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_hold_clear"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_clear"),
                            showstr.GetString("rstr_combo_hold")
                        }
                    }
                });


            index_inputpoints_save_display = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_input_points"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                          {
                              ("0")
                          }
                    }
                });

            index_outputpoints_save_display = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_output_points"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                          {
                              ("0")
                          }
                    }
                });


            // Always shows "0 point/0 bytes"; _UpdateRf sets its IndexNow to 0.
            index_nums_of_val_pts_display = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_valve_points"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                          {
                              "0 "+
                              showstr.GetString("rstr_tbox_point")+
                              "/0 "+
                              showstr.GetString("rstr_tbox_bytes")
                          }
                    }
                });


            //====================
            //20150722. AD sample
            //====================
            index_slv_ad_sampling_upper = MemberList.Count;
            // The upper and lower AD sampling combos are stored, and the single combo added after
            // them is the one shown.
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_slv_ad_sampling"), 4, 8)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = mAdModule.getOptions255()
                    }
                });
            index_slv_ad_sampling_lower = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_slv_ad_sampling"), 4, 9)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = mAdModule.getOptions255()
                    }
                });

            index_slv_ad_sampling = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_slv_ad_sampling"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = mAdModule.getOptions()
                    }
                });



            //新版SLV-共有
            index_outputpoints_regi_or_free_display = MemberList.Count;
            // Options start at i = 4, so position 0 is "64 point/8 bytes" and position 12 is "256
            // point/32 bytes", 13 entries in all; _checkifIOLinkBytesOver undoes this offset of 4.
            MemberList.Add(
    new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_output_points"))

    {
        Prop_Content = new PropDef_ValueType_ComboBox()
        {
            Options = new List<string>()
        }
    });
            for (int i = 4; i < 17; i++)
            {
                ComboBox_List[index_outputpoints_regi_or_free_display].Prop_Content.Options.Add(
                    16 * i + " " + showstr.GetString("rstr_tbox_point") + "/" + 2 * i + " " + showstr.GetString("rstr_tbox_bytes"));
            }
            // Copies the IOLink output options just built, so both IOLink display combos share the
            // same 13 texts.
            index_inputpoints_regi_or_free_display = MemberList.Count;
            MemberList.Add(
    new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_input_points"))

    {
        Prop_Content = new PropDef_ValueType_ComboBox()
        {
            Options = new List<string>(ComboBox_List[index_outputpoints_regi_or_free_display].Prop_Content.Options)
        }
    });

            // Power monitor output and input use the same disable/enable option pair.
            index_power_monitor_output = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_power_monitor_output"), 4, 5, 5, 5)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_iolink_disable"),
                            showstr.GetString("rstr_combo_iolink_enable")
                        }
                    }
                });
            index_power_monitor_input = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_power_monitor_input"), 4, 5, 6, 6)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_iolink_disable"),
                            showstr.GetString("rstr_combo_iolink_enable")
                        }
                    }
                });


            index_up_off_outact = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_up_off_outact"), 4, 5, 0, 1)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_clear"),
                            showstr.GetString("rstr_combo_hold"),
                            showstr.GetString("rstr_combo_comm_stop_out_action_individual")
                        }
                    }
                });
            // The wireless off action combo is shown directly in the SLVINOUT list, with no
            // separate display copy.
            index_wireless_off_outact = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_wireless_off_outact"), 4, 5, 2, 3)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_clear"),
                            showstr.GetString("rstr_combo_hold")
                        }
                    }
                });
            index_up_off_outact_display = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_up_off_outact"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            showstr.GetString("rstr_combo_clear"),
                            showstr.GetString("rstr_combo_hold"),
                            showstr.GetString("rstr_combo_comm_stop_out_action_individual")
                        }
                    }
                });


            //=========
            // display
            //=========
            Combo_Display_Index_List = new List<int>()
            {
                index_hold_clear
                ,index_inputpoints_disp_normal
                ,index_outputpoints_disp_normal
                ,index_nums_of_val_pts
                ,index_wireless_power_display
                ,index_IO_mode
                ,index_IO_mode_spc_disp
                ,index_inputpoints_save
                ,index_outputpoints_save
            };

            // The default list covers ordinary types; it shows the normal-range point combos
            // together with the full-range stored point combos.
            Combo_Display_List = new List<Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List, Combo_Display_List);

            // The master list is empty, so Combo_Display_List_Mst ends up with no combos.
            Combo_Display_Index_List_Mst = new List<int>()
            {
            };

            Combo_Display_List_Mst = new List<Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List_Mst, Combo_Display_List_Mst);

            Combo_Display_Index_List_Slv = new List<int>()
            {
                index_slv_ad_sampling
            };
            Combo_Display_List_Slv = new List<Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List_Slv, Combo_Display_List_Slv);


            // This list shows the fixed one-option display combos for points and valves instead of
            // the editable stored ones.
            Combo_Display_Index_List_WuZei = new List<int>()
            {
                index_hold_clear_display
                ,
                index_inputpoints_save_display,
                index_outputpoints_save_display
                ,
                index_nums_of_val_pts_display
                ,
                index_wireless_power_display
                ,
                index_IO_mode
                ,
                index_IO_mode_spc_disp
                ,
                index_power_monitor_output,
                index_power_monitor_input
            };
            Combo_Display_List_WuZei = new List<Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List_WuZei, Combo_Display_List_WuZei);


            // The IOLink list shows the stored point combos together with the IOLink range display
            // combos that ioLinkModule maps onto them.
            Combo_Display_Index_List_IOLINK = new List<int>()
            {
                index_hold_clear_display
                
                ,index_inputpoints_save
                ,index_outputpoints_save
                
                ,index_nums_of_val_pts

                ,index_wireless_power_display

                ,index_inputpoints_regi_or_free_display
                ,index_outputpoints_regi_or_free_display,

                index_power_monitor_output,
                index_power_monitor_input
            };
            Combo_Display_List_IOLINK = new List<Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List_IOLINK, Combo_Display_List_IOLINK);

            // The SLVINOUT list shows index_up_off_outact_display; for SLV_COMPACT and
            // SLV_EXW1_RDY its value is copied into the hold/clear combo on save.
            Combo_Display_Index_List_SLVINOUT = new List<int>()
            {
                index_hold_clear_display
                
                ,index_inputpoints_save
                ,index_outputpoints_save
                
                ,index_wireless_power_display

                ,index_power_monitor_input
                ,index_power_monitor_output
                ,index_up_off_outact_display,
                index_wireless_off_outact
            };
            Combo_Display_List_SlvInOut = new List<Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List_SLVINOUT, Combo_Display_List_SlvInOut);
        }
        /// <summary>
        /// Each display list holds the combo objects captured in _defineMembers; replacing an entry
        /// in ComboBox_List through a setter below does not change these lists.
        /// </summary>
        public List<Prop_ComboBox> Combo_Display_List { get; set; }
        public List<Prop_ComboBox> Combo_Display_List_Mst { get; set; }
        public List<Prop_ComboBox> Combo_Display_List_Slv { get; set; }
        public List<Prop_ComboBox> Combo_Display_List_WuZei { get; set; }
        public List<Prop_ComboBox> Combo_Display_List_IOLINK { get; set; }
        public List<Prop_ComboBox> Combo_Display_List_SlvInOut { get; set; }


        /// <summary>
        /// Appends ComboBox_List entries in the order of index_list; every index must already
        /// exist, or the indexer throws.
        /// </summary>
        private void _add_items_to_displaylist(List<int> index_list, List<Prop_ComboBox> display_list)
        {
            foreach (int i in index_list)
            {
                display_list.Add(ComboBox_List[i]);
            }
        }
        /// <summary>
        /// The setters below write into ComboBox_List at the recorded position, so the new object
        /// replaces the old one only there.
        /// </summary>
        public Prop_ComboBox Hold_Clear_RF_DIS
        {
            get
            {
                return ComboBox_List[index_hold_clear_display];
            }
            set
            {
                ComboBox_List[index_hold_clear_display] = value;
            }
        }
        /// <summary>
        /// The shown AD sampling combo, converted to and from AD_SAMPLING_Upper and
        /// AD_SAMPLING_Lower by mAdModule.
        /// </summary>
        public Prop_ComboBox AD_SAMPLING
        {
            get
            {
                return ComboBox_List[index_slv_ad_sampling];
            }
            set
            {
                ComboBox_List[index_slv_ad_sampling] = value;
            }
        }

        public Prop_ComboBox AD_SAMPLING_Upper
        {
            get
            {
                return ComboBox_List[index_slv_ad_sampling_upper];
            }
            set
            {
                ComboBox_List[index_slv_ad_sampling_upper] = value;
            }
        }

        public Prop_ComboBox AD_SAMPLING_Lower
        {
            get
            {
                return ComboBox_List[index_slv_ad_sampling_lower];
            }
            set
            {
                ComboBox_List[index_slv_ad_sampling_lower] = value;
            }
        }
        public Prop_ComboBox Hold_Clear_RF
        {
            get
            {
                return ComboBox_List[index_hold_clear];
            }
            set
            {
                ComboBox_List[index_hold_clear] = value;
            }
        }
        public Prop_ComboBox Wireless_Power_RF
        {
            get
            {
                return ComboBox_List[index_wireless_power];
            }
            set
            {
                ComboBox_List[index_wireless_power] = value;
            }
        }

        public Prop_ComboBox Wireless_Power_RF_Display
        {
            get
            {
                return ComboBox_List[index_wireless_power_display];
            }
            set
            {
                ComboBox_List[index_wireless_power_display] = value;
            }
        }

        /// <summary>
        /// Master and slave accessors for input points both read index_inputpoints_save, so each
        /// returns the same combo.
        /// </summary>
        public Prop_ComboBox Input_Points_Master
        {
            get
            {
                return ComboBox_List[index_inputpoints_save];
            }
            set
            {
                ComboBox_List[index_inputpoints_save] = value;
            }
        }
        public Prop_ComboBox Input_Points_Slave
        {
            get
            {
                return ComboBox_List[index_inputpoints_save];
            }
            set
            {
                ComboBox_List[index_inputpoints_save] = value;
            }
        }
        /// <summary>
        /// The output point accessors for master and slave both read index_outputpoints_save, the
        /// same combo.
        /// </summary>
        public Prop_ComboBox Output_Points_Master
        {
            get
            {
                return ComboBox_List[index_outputpoints_save];
            }
            set
            {
                ComboBox_List[index_outputpoints_save] = value;
            }
        }
        public Prop_ComboBox Output_Points_Slave
        {
            get
            {
                return ComboBox_List[index_outputpoints_save];
            }
            set
            {
                ComboBox_List[index_outputpoints_save] = value;
            }
        }
        public Prop_ComboBox IO_Mode
        {
            get
            {
                return ComboBox_List[index_IO_mode];
            }
            set
            {
                ComboBox_List[index_IO_mode] = value;
            }
        }
        public Prop_ComboBox IO_Mode_Spc_Disp
        {
            get
            {
                return ComboBox_List[index_IO_mode_spc_disp];
            }
            set
            {
                ComboBox_List[index_IO_mode_spc_disp] = value;
            }
        }
        /// <summary>
        /// Read-only: these two have no setter, unlike the other accessors.
        /// </summary>
        public Prop_ComboBox Input_Point_IOLINK_Disp
        {
            get
            {
                return ComboBox_List[index_inputpoints_regi_or_free_display];
            }
        }
        public Prop_ComboBox Output_Point_IOLINK_Disp
        {
            get
            {
                return ComboBox_List[index_outputpoints_regi_or_free_display];
            }
        }
        /// <summary>
        /// Logs, then delegates to _SaveRf and returns its result.
        /// </summary>
        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");
            bool ret = this._SaveRf();
            return ret;
        }
        /// <summary>
        /// Copies each display combo back into its stored combo according to the machine type,
        /// refreshes a few values from the unit, and finally writes all props to the collection
        /// data. The write comes last so that every derived value goes into the data. Any exception
        /// skips the write and returns false.
        /// </summary>
        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                // Display position 0 stores position 0, and any other display value stores
                // IndexMax - 1 of the stored combo, so only these two stored values come from this
                // tab; a middle level loaded by _UpdateRf is shown as the second option and saved
                // back as IndexMax - 1.
                if (Wireless_Power_RF_Display.Prop_Value == 0)
                {
                    Wireless_Power_RF.Prop_Content.IndexNow = 0;
                }
                else
                {
                    Wireless_Power_RF.Prop_Content.IndexNow = Wireless_Power_RF.Prop_Content.IndexMax - 1;
                }


                // When the machine type is reported as not standard, the special IO mode display
                // is the source of the saved IO mode.
                bool stdspc = false;
                MachineStandardManager msm = new MachineStandardManager();
                msm._TellStandOrSpcByMachineType(machine_type, out stdspc);
                if (stdspc == false)
                {
                    IO_Mode.Prop_Value = IO_Mode_Spc_Disp.Prop_Value;
                }

                // save
                if (machine_type == MachineTypeManager.MACHINE_TYPES.IKAOUTPUTSLV)
                {
                    if (Hold_Clear_RF_DIS.Prop_Value < 2)
                    {
                        Hold_Clear_RF.Prop_Value = this.Hold_Clear_RF_DIS.Prop_Value;
                    }
                }
                if (MachineTypeManager._TellMachineSeries(machine_type) == MachineTypeManager.MACHINE_SERIES.IOLINK_SERIES)
                {
                    if (Hold_Clear_RF_DIS.Prop_Value < 2)
                    {
                        Hold_Clear_RF.Prop_Value = this.Hold_Clear_RF_DIS.Prop_Value;
                    }
                }
                if (machine_type == MachineTypeManager.MACHINE_TYPES.SLV_COMPACT)
                {
                    if (Hold_Clear_RF_DIS.Prop_Value < 2)
                    {
                        Hold_Clear_RF.Prop_Value = this.Hold_Clear_RF_DIS.Prop_Value;
                    }
                }


                // Ordinary types, meaning not UNKNOWN_SLV, not UNKNOWN_SLV_S, not in the IOLink
                // series and not SLV_COMPACT, save the normal-range display point values into the
                // stored point combos.
                if (TAB.machine_type != MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV
                    &&
                    TAB.machine_type != MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S
                    &&
                    MachineTypeManager._TellMachineSeries(machine_type) != MachineTypeManager.MACHINE_SERIES.IOLINK_SERIES
                    &&
                TAB.machine_type != MachineTypeManager.MACHINE_TYPES.SLV_COMPACT)
                {
                    ComboBox_List[index_inputpoints_save].Prop_Value = ComboBox_List[index_inputpoints_disp_normal].Prop_Value;
                    ComboBox_List[index_outputpoints_save].Prop_Value = ComboBox_List[index_outputpoints_disp_normal].Prop_Value;
                }

                // IOLink in/out types get their stored point combos from the IOLink range display
                // combos through ioLinkModule.
                if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN
                    || TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT)
                {
                    ioLinkModule.saveToData(ComboBox_List[index_inputpoints_regi_or_free_display], ComboBox_List[index_inputpoints_save]);
                    ioLinkModule.saveToData(ComboBox_List[index_outputpoints_regi_or_free_display], ComboBox_List[index_outputpoints_save]);
                }

                // Runs for every machine type, so the AD sampling combos are always stored.
                this.mAdModule.saveToData(AD_SAMPLING, AD_SAMPLING_Upper, AD_SAMPLING_Lower);

                // For SLV_IOLINK_S the power monitor selection comes from the unit, not from the
                // user. ret takes the read result, so a failed read still lets the save go on but
                // makes the method return false.
                if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_S)
                {
                    DataAdapter_NFC_RF NfcRf = new DataAdapter_NFC_RF();
                    List<List<byte>> dat_out = new List<List<byte>>();
                    ret = NfcRf._Read_From_NFC_without_timeout(4, 4, dat_out);
                    // Count > 4 ensures that row 4 exists before it is indexed.
                    if (ret == true && dat_out.Count > 4)
                    {
                        // Bit 5 of byte 5 in row 4 selects the output option and bit 6 the input
                        // option; for a byte of 0x20 the output is 1 and the input is 0, and for
                        // 0x60 both are 1.
                        byte power_monitor_output_val = (byte)((dat_out[4][5] >> 5) & 0x01);
                        ComboBox_List[index_power_monitor_output].Prop_Content.IndexNow = power_monitor_output_val;
                        byte power_monitor_input_val = (byte)((dat_out[4][5] >> 6) & 0x01);
                        ComboBox_List[index_power_monitor_input].Prop_Content.IndexNow = power_monitor_input_val;
                    }
                }


                // For these two types the up-off action display sets hold/clear; this runs after
                // the SLV_COMPACT copy above, so for SLV_COMPACT its value is the one saved.
                if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_COMPACT || TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDY)
                {
                    ComboBox_List[index_hold_clear].Prop_Value = this.ComboBox_List[index_up_off_outact_display].Prop_Value;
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
        /// Logs, then delegates to _UpdateRf and returns its result.
        /// </summary>
        public override bool _Update()
        {
            GeLog._LogLog(ToString() + "  _UpdataValue ");
            bool ret = this._UpdateRf();
            return ret;
        }
        /// <summary>
        /// Loads the stored values into the props, then derives each display combo from its stored
        /// pair; this mirrors _SaveRf step by step, so a change to one conversion needs the
        /// matching change in the other.
        /// </summary>
        public override bool _UpdateRf()
        {
            bool ret = true;
            // Runs before the try so that every later step reads freshly loaded values; an
            // exception here reaches the caller, while exceptions inside the try are only logged
            // and the method still returns true.
            this._update_Value_from_CollectionData_to_Props();
            try
            {
                //20150722AD sampling
                this.mAdModule.updateFromData(AD_SAMPLING_Upper, AD_SAMPLING_Lower, AD_SAMPLING);



                // Stored 0 shows the first option and any stored level from 1 to 3 shows the
                // second; for example, stored 2 shows index 1.
                if (Wireless_Power_RF.Prop_Value == 0)
                {
                    Wireless_Power_RF_Display.Prop_Content.IndexNow = 0;
                }
                else
                {
                    Wireless_Power_RF_Display.Prop_Content.IndexNow = 1;
                }

                bool stdspc = false;
                MachineStandardManager msm = new MachineStandardManager();
                msm._TellStandOrSpcByMachineType(machine_type, out stdspc);
                if (stdspc == false)
                {
                    IO_Mode_Spc_Disp.Prop_Value = IO_Mode.Prop_Value;
                }
                // Stored hold/clear values 0 and 1 are shown; a stored 2 leaves the display combo
                // as it was, because the display has only two options.
                if (Hold_Clear_RF.Prop_Value < 2)
                {
                    Hold_Clear_RF_DIS.Prop_Content.IndexNow = Hold_Clear_RF.Prop_Content.IndexNow;
                }

                // The stored input value selects the option text to append; (Int32) Prop_Value
                // must lie within the stored combo's options, or the indexer throws and the
                // exception is logged.
                if (this.machine_type == MachineTypeManager.MACHINE_TYPES.IKAINPUTSLV)
                {
                    ComboBox_List[index_inputpoints_save_display].Prop_Content.Options.Add(ComboBox_List[index_inputpoints_save].Prop_Content.Options[(Int32)ComboBox_List[index_inputpoints_save].Prop_Value]);
                    ComboBox_List[index_outputpoints_save_display].Prop_Content.Options.Add("0 " + showstr.GetString("rstr_tbox_point") + "/0 " + showstr.GetString("rstr_tbox_bytes"));
                    // Options are appended rather than replaced, so entry 0 is the new text only
                    // when ClearWuzei has emptied these lists beforehand.
                    ComboBox_List[index_inputpoints_save_display].Prop_Content.IndexNow = 0;
                    ComboBox_List[index_outputpoints_save_display].Prop_Content.IndexNow = 0;

                }

                if (this.machine_type == MachineTypeManager.MACHINE_TYPES.IKAOUTPUTSLV)
                {
                    ComboBox_List[index_inputpoints_save_display].Prop_Content.Options.Add("0 " + showstr.GetString("rstr_tbox_point") + "/0 " + showstr.GetString("rstr_tbox_bytes"));
                    ComboBox_List[index_outputpoints_save_display].Prop_Content.Options.Add(ComboBox_List[index_outputpoints_save].Prop_Content.Options[(Int32)ComboBox_List[index_outputpoints_save].Prop_Value]);
                    ComboBox_List[index_inputpoints_save_display].Prop_Content.IndexNow = 0;
                    ComboBox_List[index_outputpoints_save_display].Prop_Content.IndexNow = 0;
                }

                // The valve display has the single "0 point/0 bytes" option, so position 0 is the
                // only choice.
                ComboBox_List[index_nums_of_val_pts_display].Prop_Content.IndexNow = 0;


                // Same machine-type test as in _SaveRf, in reverse: the stored point values fill
                // the normal display combos. Stored values above 8 have no matching option in the
                // nine-entry display combos.
                if (TAB.machine_type != MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV
                    &&
                    TAB.machine_type != MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S
                    &&
                    MachineTypeManager._TellMachineSeries(TAB.machine_type) != MachineTypeManager.MACHINE_SERIES.IOLINK_SERIES
                    &&
TAB.machine_type != MachineTypeManager.MACHINE_TYPES.SLV_COMPACT)
                {
                    ComboBox_List[index_inputpoints_disp_normal].Prop_Value = ComboBox_List[index_inputpoints_save].Prop_Value;
                    ComboBox_List[index_outputpoints_disp_normal].Prop_Value = ComboBox_List[index_outputpoints_save].Prop_Value;
                }
                // ioLinkModule sets the IOLink range display combos from the stored point combos;
                // this is the reverse of saveToData in _SaveRf.
                if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN
                    || TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT)
                {
                    ioLinkModule.updateFromData(ComboBox_List[index_inputpoints_regi_or_free_display], ComboBox_List[index_inputpoints_save]);
                    ioLinkModule.updateFromData(ComboBox_List[index_outputpoints_regi_or_free_display], ComboBox_List[index_outputpoints_save]);
                }



                // The up-off action display takes the stored hold/clear value for these two types,
                // matching the copy in the other direction in _SaveRf.
                if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_COMPACT || TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDY)
                {
                    ComboBox_List[index_up_off_outact_display].Prop_Value = this.ComboBox_List[index_hold_clear].Prop_Value;
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }

            return ret;
        }
        /// <summary>
        /// Must be called before _CheckRule_Write, which reads if_mst to choose its check.
        /// </summary>
        public void _Tell_Mst_Or_Slave(bool mst, bool slv)
        {
            GeLog._LogLog(ToString() + "  _Tell_Mst_Or_Slave ");
            this.if_mst = mst;
            this.if_slv = slv;
        }

        /// <summary>
        /// Reads are allowed without any check, whatever ret holds.
        /// </summary>
        public bool _CheckRule_Read(bool ret)
        {
            return true;
        }
        /// <summary>
        /// A false ret passes through unchanged. When ret is true, a master runs the byte-limit
        /// check against the unit, with a wait cursor while it runs, and IOLink in/out slaves run
        /// the IOLink size check. Every other slave passes.
        /// </summary>
        public bool _CheckRule_Write(bool ret)
        {
            if (ret)
            {
                if (this.if_mst)
                {

                    MouseWithTimeOut.SetCursor(Cursors.Wait);
                    ret = this._checkIfInOutBytesOver(ret);
                    MouseWithTimeOut.SetCursor(Cursors.Arrow);

                }
                else
                {

                    if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN
                        || TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT)
                    {
                        ret = this._checkifIOLinkBytesOver(ret);
                    }
                }



            }

            return ret;
        }
        /// <summary>
        /// Compares the IOLink byte sizes chosen on this tab with the total port sizes the unit
        /// reports, and shows the over-size message and returns false when either chosen size is
        /// smaller.
        /// </summary>
        private bool _checkifIOLinkBytesOver(bool ret)
        {
            if (ret)
            {
                // Adding 4 undoes the option offset, doubling gives the bytes of the option text,
                // and subtracting 8 takes away the first option's 8 bytes; value 0 gives (0+4)*2-8
                // = 0 and value 3 gives 14-8 = 6.
                int iolink_input_size = (this.Input_Point_IOLINK_Disp.Prop_Value + 4) * 2 - 8;
                int iolink_output_size = (this.Output_Point_IOLINK_Disp.Prop_Value + 4) * 2 - 8;

                int adapter_input_port_size = 0;
                int adapter_output_port_size = 0;

                // Both sums start at 0 here, because getIolinkPortSize adds to its ref arguments
                // instead of assigning them.
                this.getIolinkPortSize(ref adapter_input_port_size, ref adapter_output_port_size);

                if (iolink_input_size < adapter_input_port_size || iolink_output_size < adapter_output_port_size)
                {
                    ret = false;
                    this._Give_Message(MessageTypes.IolinkUnitsetOverSize);
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads the unit over NFC and adds the input and output sizes of each of four port slots
        /// whose selector byte equals 2. If the read fails, or returns eight rows or fewer, both
        /// sizes stay as passed in, which the caller treats as no ports.
        /// </summary>
        private void getIolinkPortSize(ref int iolink_input_size, ref int iolink_output_size)
        {

            DataAdapter_NFC_RF _NfcRf = new DataAdapter_NFC_RF();
            List<List<byte>> _nfc_dat_out = new List<List<byte>>();


            // Count > 7 guards row 7 and so also row 4; the byte positions inside the rows are not
            // checked.
            if (_NfcRf._Read_From_NFC_without_timeout(2, 7, _nfc_dat_out) && _nfc_dat_out.Count > 7)
            {
                // Position i in constVal, inputSize and outputSize refers to the same slot: three
                // slots come from row 7 and the fourth from row 4.
                List<byte> constVal = new List<byte>();
                constVal.Add(_nfc_dat_out[7][1]);
                constVal.Add(_nfc_dat_out[7][5]);
                constVal.Add(_nfc_dat_out[7][9]);
                constVal.Add(_nfc_dat_out[4][11]);

                List<byte> inputSize = new List<byte>();
                // Masking with 0x3F keeps the low six bits, so each size is 0 to 63; a byte of
                // 0xC5 gives 5.
                inputSize.Add((byte)(_nfc_dat_out[7][2] & 0x3F));
                inputSize.Add((byte)(_nfc_dat_out[7][6] & 0x3F));
                inputSize.Add((byte)(_nfc_dat_out[7][10] & 0x3F));
                inputSize.Add((byte)(_nfc_dat_out[4][12] & 0x3F));

                List<byte> outputSize = new List<byte>();
                outputSize.Add((byte)(_nfc_dat_out[7][3] & 0x3F));
                outputSize.Add((byte)(_nfc_dat_out[7][7] & 0x3F));
                outputSize.Add((byte)(_nfc_dat_out[7][11] & 0x3F));
                outputSize.Add((byte)(_nfc_dat_out[4][13] & 0x3F));


                // Only slots whose selector equals 2 are counted; for example, with selectors 2,
                // 0, 2, 1 and input sizes 4, 8, 6, 2 the input total is 10.
                for (int i = 0; i < 4; i++)
                {
                    if (constVal[i] == 2)
                    {
                        iolink_input_size += inputSize[i];
                        iolink_output_size += outputSize[i];
                    }
                }
            }
        }
        /// <summary>
        /// Opens NFC, runs the byte check, and closes NFC on both paths. If NFC cannot be made
        /// ready, the check counts as passed and the write goes ahead.
        /// </summary>
        private bool _checkIfInOutBytesOver(bool ret)
        {
            if (ret)
            {

                Cmd1_01 _Cmd1_01 = new Cmd1_01();
                ret = _Cmd1_01._MakeNfcReady();
                if (ret == false)
                {
                    ret = true;
                }
                else
                {
                    ret = this._checkIfInOutBytesOverDo(ret);
                }
                _Cmd1_01._CloseNFC();
            }

            return ret;
        }
        /// <summary>
        /// Reads the slave's input and output byte counts with Cmd1_60, then works out the
        /// diagnosis bytes and the master's bytes, and passes them to _judgeIfIOOVer. A failed
        /// Cmd1_60 lets the write go ahead, but a failed diagnosis read makes ret false, and the
        /// method then returns false without any message.
        /// </summary>
        private bool _checkIfInOutBytesOverDo(bool ret)
        {
            if (ret)
            {
                Cmd1_60 _Cmd1_60 = new Cmd1_60();
                List<object> dat4del = new List<object>();
                ret = _Cmd1_60._DoCmd(ret, null, dat4del);
                if (ret)
                {
                    // dat4del must hold the slave input count at position 0 and the output count
                    // at position 1, as ints, after a successful Cmd1_60.
                    int sl_in = (int)dat4del[0];
                    int sl_out = (int)dat4del[1];

                    int dgsta = 0;
                    ret = this._clacDiag(ret, out dgsta);

                    int mst_in = 0;
                    int mst_out = 0;
                    ret = this._calcMstInOut(ret, out mst_in, out mst_out);

                    // Diagnosis bytes count toward the input side only; the output side adds
                    // nothing for them.
                    int mst_in_all = mst_in + dgsta;
                    ret = this._judgeIfIOOVer(ret, mst_in, mst_out, dgsta, mst_in_all, sl_in, sl_out);
                }
                else
                {
                    ret = true;
                }
            }

            return ret;
        }
        /// <summary>
        /// Each direction may hold at most 160 bytes in total; for example, slave input 100, master
        /// input 40 and diagnosis 28 give 168, so the detailed message is shown and false is
        /// returned.
        /// </summary>
        private bool _judgeIfIOOVer(bool ret, int mst_in, int mst_out, int diagsta, int mst_in_all, int slv_in, int slv_out)
        {
            if (ret)
            {
                int t1 = slv_in + mst_in_all;
                int t2 = slv_out + mst_out;
                if (t1 > 160 || t2 > 160)
                {
                    _Give_Message(MessageTypes.over, mst_in, diagsta, mst_out, slv_in, slv_out);
                    ret = false;
                }
            }
            return ret;
        }
        /// <summary>
        /// Only the over type produces text here; the limit lines show 160 minus the slave input
        /// and diagnosis bytes, and 160 minus the slave output bytes.
        /// </summary>
        private void _Give_Message(MessageTypes messageTypes, int mst_in, int diagsta, int mst_out, int slv_in, int slv_out)
        {
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            if (messageTypes == MessageTypes.over)
            {
                MessageBox.Show(showstr.GetString("rstr_message_mstiochk_mes1")
                    + Environment.NewLine
                    + showstr.GetString("rstr_message_mstiochk_mes2")
                    + Environment.NewLine + showstr.GetString("rstr_message_mstiochk_mess3")
                    + Environment.NewLine + Environment.NewLine + showstr.GetString("rstr_message_mstiochk_mes4") + Environment.NewLine
                    + showstr.GetString("rstr_message_mstiochk_mes5diag") + diagsta.ToString()
                    + Environment.NewLine

                    + showstr.GetString("rstr_message_mstiochk_mes6mstin") + slv_in.ToString()
                    + Environment.NewLine
                    + showstr.GetString("rstr_message_mstiochk_mes7maxslvin") + (160 - slv_in - diagsta).ToString()
                    + Environment.NewLine
                    + showstr.GetString("rstr_message_mstiochk_mess8curslvin") + mst_in.ToString()
                    + Environment.NewLine + Environment.NewLine
                    + showstr.GetString("rstr_message_mstiochk_mes9")

                    + Environment.NewLine
                    + showstr.GetString("rstr_message_mstiochk_mes10mstout") + slv_out.ToString()
                    + Environment.NewLine
                    + showstr.GetString("rstr_message_mstiochk_mes11maxslvout") + (160 - slv_out).ToString()
                    + Environment.NewLine
                    + showstr.GetString("rstr_message_mstiochk_mes12curslvout") + mst_out.ToString());
            }
        }
        /// <summary>
        /// Doubling the stored value converts option n, "16n point/2n bytes", into its byte count;
        /// for example, value 5 gives 10 bytes.
        /// </summary>
        private bool _calcMstInOut(bool ret, out int mst_in, out int mst_out)
        {
            mst_in = 0;
            mst_out = 0;
            if (ret)
            {
                mst_in = this.Input_Points_Master.Prop_Value * 2;
                mst_out = this.Output_Points_Master.Prop_Value * 2;
            }
            return ret;
        }
        /// <summary>
        /// Reads the unit's diagnosis level and connection point setting through temporary combos
        /// filled by Cmd1_01, and turns them into the number of input bytes taken by diagnosis.
        /// diagsta stays 0 if either read fails.
        /// </summary>
        private bool _clacDiag(bool ret, out int diagsta)
        {
            diagsta = 0;
            if (ret)
            {
                //Diagnose
                Prop_ComboBox_RF Diag_ComboBox = new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_diagnose"), 4, 3, 4, 5)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<String>()
                            {
                                showstr.GetString("rstr_combo_no_diagnose"),
                                showstr.GetString("rstr_combo_simple_diagnose"),
                                showstr.GetString("rstr_combo_advance_diagnose"),
                            }
                    }
                };
                Cmd1_01 _Cmd1_01 = new Cmd1_01();
                ret = _Cmd1_01._DoCmd
                (ret
                    , new List<object> { Diag_ComboBox }
                    , new List<Object>() { Diag_ComboBox }
                    );
                int diag_level = 0;
                if (ret)
                {
                    // Values 0, 1 and 2 set the level directly; 3 and any other value leave the
                    // level at 0, so no diagnosis bytes are added.
                    switch (Diag_ComboBox.Prop_Value)
                    {
                        case 0:
                            diag_level = 0;
                            break;
                        case 1:
                            diag_level = 1;
                            break;
                        case 2:
                            diag_level = 2;
                            break;
                        case 3:
                            break;
                        default:
                            break;
                    }
                }


                // The same options as the connection point combo built in _defineMembers, so that
                // Cmd1_01 can fill this temporary copy without touching the tab's own combo.
                Prop_ComboBox_RF Output_ComboBox = new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<String>()
                            {
                                "0",
                                "15",
                                "31",
                                "63",
                                "127"
                            }
                    }
                };
                ret = _Cmd1_01._DoCmd
                (ret
                    , new List<object> { Output_ComboBox }
                    , new List<Object>() { Output_ComboBox }
                );

                if (ret)
                {
                    int max_con_pts;
                    // Value 0 gives 0 points and value v ≥ 1 gives 16 doubled v - 1 times: 1 → 16,
                    // 2 → 32, 3 → 64, 4 → 128, one more than the option text shown.
                    if (Output_ComboBox.Prop_Value == 0)
                    {
                        max_con_pts = 0;
                    }
                    else
                    {
                        max_con_pts = 16;
                    }
                    for (int i = 1; i < Output_ComboBox.Prop_Value; i++)
                    {
                        max_con_pts = max_con_pts * 2;
                    }
                    //最大端子数　＝　　バイトの8倍
                    int tmp_con_byte = max_con_pts / 8;
                    // Simple diagnosis adds 4 bytes, and advanced adds 4 plus 3 per connection
                    // byte; for value 3, 64 points make 8 bytes, so 4 + 8*3 = 28.
                    switch (diag_level)
                    {
                        case 0:
                            diagsta = 0;
                            break;
                        case 1:
                            diagsta = 4;
                            break;
                        case 2:
                            diagsta = 4 + tmp_con_byte * 3;
                            break;
                        default:
                            break;
                    }
                }
            }
            return ret;


        }
        /// <summary>
        /// Shows a message chosen by number: 0 shows an empty string, 1 the not-online text and 2
        /// the unit-setting over-size text; other numbers show nothing.
        /// </summary>
        public void _GiveMessage(Int32 sn)
        {
            GeLog._LogLog(ToString() + "  _Give_Message ");
            string strShow = "";
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            switch (sn)
            {
                case 0: MessageBox.Show(strShow); break;

                case 1: MessageBox.Show(showstr.GetString("rstr_message_passmodify_notonline")); break;
                case 2: MessageBox.Show(showstr.GetString("rstr_message_unitset_size_over")); break;

            }
        }
        /// <summary>
        /// The order of these values sets the numbers _GiveMessage switches on, so reordering
        /// changes which message appears.
        /// </summary>
        public enum MessageTypes
        {
            over,
            notonline,
            IolinkUnitsetOverSize
        }
        /// <summary>
        /// Passing over here reaches case 0 and shows an empty box; the detailed over text comes
        /// only from the six-argument overload.
        /// </summary>
        public void _Give_Message(MessageTypes mt)
        {
            this._GiveMessage((int)mt);
        }
        /// <summary>
        /// Must be called before _SaveRf and _UpdateRf, since their branches on the machine_type
        /// field read the value set here.
        /// </summary>
        public void _Tell_Machine_Type(MachineTypeManager.MACHINE_TYPES machinetype)
        {
            machine_type = machinetype;
        }


        /// <summary>
        /// Empties both point display lists so that the next _UpdateRf append becomes entry 0, and
        /// clears all three display selections; the hold/clear display keeps its options.
        /// </summary>
        public void ClearWuzei()
        {
            this.ComboBox_List[index_inputpoints_save_display].Prop_Content.IndexNow = -1;
            this.ComboBox_List[index_inputpoints_save_display].Prop_Content.Options.Clear();
            this.ComboBox_List[index_outputpoints_save_display].Prop_Content.IndexNow = -1;
            this.ComboBox_List[index_outputpoints_save_display].Prop_Content.Options.Clear();
            this.ComboBox_List[index_hold_clear_display].Prop_Content.IndexNow = -1;
        }

        /// <summary>
        /// Clears the selection of every combo in the default and WuZei display lists; combos found
        /// only in other lists, such as the AD sampling or IOLink combos, keep their selection.
        /// Positions listed in both are simply cleared twice.
        /// </summary>
        public void _ClearAll()
        {
            foreach (int i in this.Combo_Display_Index_List)
            {
                this.ComboBox_List[i].Prop_Content.IndexNow = -1;
            }
            foreach (int i in this.Combo_Display_Index_List_WuZei)
            {
                this.ComboBox_List[i].Prop_Content.IndexNow = -1;
            }
        }

    }
}
