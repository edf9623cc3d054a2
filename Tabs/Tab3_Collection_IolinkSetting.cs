/*
 * Builds the IO-Link settings tab as a list of combo-box properties and moves their values between
 * the props, the collection data and the device. _defineMembers adds every entry in a fixed order
 * and records each one's position in an index field. Later code uses those positions to reach
 * entries in ComboBox_List, so it must run before any other member here. Saving converts the
 * visible port modes into the raw mode entries and may refresh the power-monitor choices from an
 * NFC read before writing the props out; updating does the reverse. Before a write,
 * _CheckRule_Write compares the summed input and output lengths of active ports with a limit,
 * either read from the unit or fixed at IO_LINK_POINTS_MAX, and shows a message box if a sum is
 * too large.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.BasicDef;
using Quabelix.ToolKits;
using Quabelix.DataAdapter;
using Quabelix.MasterSlave;
using System.Windows;
using Quabelix.AddCommand;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Entries are reached by the positions stored in the index fields below, so the class depends
    /// on ComboBox_List positions matching the MemberList positions read while the entries were
    /// added.
    /// </summary>
    public class Tab3_Collection_IolinkSetting : PropCollection_ComboBox_RF, ICanCheckRule, ICanGiveMessageBox, ICanClearAllData
    {
        /// <summary>
        /// Each index field holds MemberList.Count read just before its entry was added, which is
        /// the position of that entry. Fields stay 0 until _defineMembers runs.
        /// </summary>
        int index_power_monitor_output;
        int index_power_monitor_input;
        int index_port1_mode;
        int index_port1_mode_disp;
        int index_port1_length_input;
        int index_port1_format_input;
        int index_port1_length_output;
        int index_port1_format_output;
        int index_port1_short_L;
        int index_port1_short_IQ;
        int index_port2_mode;
        int index_port2_mode_disp;
        int index_port2_length_input;
        int index_port2_format_input;
        int index_port2_length_output;
        int index_port2_format_output;
        int index_port2_short_L;
        int index_port2_short_IQ;
        int index_port3_mode;
        int index_port3_mode_disp;
        int index_port3_length_input;
        int index_port3_format_input;
        int index_port3_length_output;
        int index_port3_format_output;
        int index_port3_short_L;
        int index_port3_short_IQ;
        int index_port4_mode;
        int index_port4_mode_disp;
        int index_port4_length_input;
        int index_port4_format_input;
        int index_port4_length_output;
        int index_port4_format_output;
        int index_port4_short_L;
        int index_port4_short_IQ;
        int index_extport_length_input;
        int index_extport_format_input;
        int index_extport_length_output;
        int index_extport_format_output;
        int index_port1_mode_IQ;
        int index_port2_mode_IQ;
        int index_port3_mode_IQ;
        int index_port4_mode_IQ;

        /// <summary>
        /// Positions of the entries shown to the user. The raw per-port mode entries are left out
        /// and their _disp counterparts are listed instead. _ClearAll also walks this list.
        /// </summary>
        public List<int> Combo_Display_Index_List;

        /// <summary>
        /// Upper bound on the summed input bytes and on the summed output bytes of active ports,
        /// checked in _checkIfInOutBytesOverDo. It equals the largest length option, 24 octets.
        /// </summary>
        byte IO_LINK_POINTS_MAX = 24;

        /// <summary>
        /// Looks up a localized display string by its resource key; every label and option text in
        /// this class goes through here.
        /// </summary>
        static string GetString(string key)
        {
            return Quabelix.LanguageResource.DisplayString.showstr.GetString(key);
        }

        public override string ToString()
        {
            return ("Collection iolink Setting TAB3");
        }

        public override string Collection_Name
        {
            get
            {
                return "IOLink Setting";
            }
        }

        /// <summary>
        /// Localized labels for the tab: three button captions, then the four port headings and the
        /// extension port heading, then three section headings, eleven strings in all. A new list
        /// is built on each read.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                var ret = new List<string>() 
                { 
                    GetString("rstr_btn_save_all"),
                    GetString("rstr_btn_default"),
                    GetString("rstr_button_returnfactoryclearsalves"),
                    GetString("rstr_tblock_iolink_port1"),
                    GetString("rstr_tblock_iolink_port2"),
                    GetString("rstr_tblock_iolink_port3"),
                    GetString("rstr_tblock_iolink_port4"),
                    GetString("rstr_tblock_iolink_extport"),
                    GetString("rstr_tblock_iolink_input_process_data"),
                    GetString("rstr_tblock_iolink_output_process_data"),
                    GetString("rstr_tblock_iolink_short_circuit_detection"),
                };
                return ret;
            }
        }
        /// <summary>
        /// Adds every property of the tab in a fixed order. Several entries copy the option list of
        /// a port 1 entry, so port 1's lists must be filled before those copies are made. At the
        /// end the method builds Combo_Display_List from Combo_Display_Index_List.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define iolink setting."); 
            // The position is read before Add, so it points at the entry added next. The same
            // pattern repeats for every entry below.
            index_power_monitor_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
                (
                    GetString("rstr_tblock_power_monitor_output"),
                    4, 5, 5, 5
                )
            { Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                        GetString("rstr_combo_iolink_disable"),
                        GetString("rstr_combo_iolink_enable"),
                    }
                }
            }
            );
            index_power_monitor_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
                (
                    GetString("rstr_tblock_power_monitor_input"),
                    4, 5, 6, 6
                )
            { Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                        GetString("rstr_combo_iolink_disable"),
                        GetString("rstr_combo_iolink_enable"),
                    }
                }
            }
            );
            // Raw port mode entry. It is not in the display list; _SaveRf and _UpdateRf keep it in
            // step with the matching _disp entry through IolinkPort.
            index_port1_mode = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_mode"),
                7, 1, 0, 7
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                    }
            }
            );
            // Gives the raw mode entry 256 options, "0" to "255", so option position n reads as n.
            for (int i = 0; i < 256; i++)
            {
                ComboBox_List[index_port1_mode].Prop_Content.Options.Add(i.ToString());
            }
            // Display mode entry, built with the name alone and none of the four numbers the other
            // entries get. Its three options are deactivated, IO autostart and DI. Position 1 (IO
            // autostart) is the only mode whose lengths count in the size sums.
            index_port1_mode_disp = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_mode")
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_deactivated"),
                            GetString("rstr_combo_ioautostart"),
                            GetString("rstr_combo_di"),
                        }
                    }
            }
            );
            // Input length entry. The two loops below make option position n read as n octets,
            // from 0 to 24: 25 options in all.
            index_port1_length_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_input"),
                7, 2, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                    }
            }
            );
            // Counts 0 and 1 take the singular "octet" text.
            for (int i = 0; i <= 1; i++)
            {
                ComboBox_List[index_port1_length_input].Prop_Content.Options.Add(i.ToString() + " " +GetString("rstr_tbox_octet"));
            }
            // Counts 2 to 24 take the plural text.
            for (int i = 2; i <= 24; i++)
            {
                ComboBox_List[index_port1_length_input].Prop_Content.Options.Add(i.ToString() + " " + GetString("rstr_tbox_octets"));
            }
            index_port1_format_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_input"),
                7, 4, 0, 1
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_direct"),
                            GetString("rstr_combo_swap_16_bit"),
                            GetString("rstr_combo_swap_32_bit"),
                            GetString("rstr_combo_swap_all"),
                        }
                    }
            }
            );
            // Copies the filled input length options into a new List, so the output list holds the
            // same 25 strings but later changes to either list do not reach the other.
            index_port1_length_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_output"),
                7, 3, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            // Output format reuses the four input format options by copying them.
            index_port1_format_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_output"),
                7, 4, 2, 3
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_format_input].Prop_Content.Options)
                    }
            }
            );
            index_port1_short_L = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_short_L"),
                7, 4, 5, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_iolink_disable"),
                            GetString("rstr_combo_iolink_enable"),
                        }
                    }
            }
            );
            index_port1_short_IQ = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_short_IQ"),
                7, 4, 4, 4
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_iolink_disable"),
                            GetString("rstr_combo_iolink_enable"),
                        }
                    }
            }
            );
            // Ports 2 to 4 copy their mode, length and format options from the port 1 entries
            // built above; only the four numbers differ per port. The short-circuit entries get
            // their own two-option lists.
            index_port2_mode = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_mode"),
                7, 5, 0, 7
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_mode].Prop_Content.Options)
                    }
            }
            );
            // Copy of port 1's three display mode options.
            index_port2_mode_disp = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_mode")
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_mode_disp].Prop_Content.Options)
                    }
            }
            );
            index_port2_length_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_input"),
                7, 6, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            index_port2_format_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_input"),
                7, 8, 0, 1
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_format_input].Prop_Content.Options)
                    }
            }
            );
            index_port2_length_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_output"),
                7, 7, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            index_port2_format_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_output"),
                7, 8, 2, 3
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_format_input].Prop_Content.Options)
                    }
            }
            );
            index_port2_short_L = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_short_L"),
                7, 8, 5, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_iolink_disable"),
                            GetString("rstr_combo_iolink_enable"),
                        }
                    }
            }
            );
            index_port2_short_IQ = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_short_IQ"),
                7, 8, 4, 4
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_iolink_disable"),
                            GetString("rstr_combo_iolink_enable")
                        }
                    }
            }
            );
            index_port3_mode = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_mode"),
                7, 9, 0, 7
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_mode].Prop_Content.Options)
                    }
            }
            );
            index_port3_mode_disp = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_mode")
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_mode_disp].Prop_Content.Options)
                    }
            }
            );
            index_port3_length_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_input"),
                7, 10, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            index_port3_format_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_input"),
                7, 12, 0, 1
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_format_input].Prop_Content.Options)
                    }
            }
            );
            index_port3_length_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_output"),
                7, 11, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            index_port3_format_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_output"),
                7, 12, 2, 3
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_format_input].Prop_Content.Options)
                    }
            }
            );
            index_port3_short_L = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_short_L"),
                7, 12, 5, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_iolink_disable"),
                            GetString("rstr_combo_iolink_enable"),
                        }
                    }
            }
            );
            index_port3_short_IQ = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_short_IQ"),
                7, 12, 4, 4
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_iolink_disable"),
                            GetString("rstr_combo_iolink_enable")
                        }
                    }
            }
            );
            index_port4_mode = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_mode"),
                4, 11, 0, 7
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_mode].Prop_Content.Options)
                    }
            }
            );
            index_port4_mode_disp = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_mode")
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_mode_disp].Prop_Content.Options)
                    }
            }
            );
            index_port4_length_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_input"),
                4, 12, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            index_port4_format_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_input"),
                4, 14, 0, 1
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_format_input].Prop_Content.Options)
                    }
            }
            );
            index_port4_length_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_output"),
                4, 13, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            index_port4_format_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_output"),
                4, 14, 2, 3
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_format_input].Prop_Content.Options)
                    }
            }
            );
            index_port4_short_L = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_short_L"),
                4, 14, 5, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_iolink_disable"),
                            GetString("rstr_combo_iolink_enable"),
                        }
                    }
            }
            );
            index_port4_short_IQ = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_short_IQ"),
                4, 14, 4, 4
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_iolink_disable"),
                            GetString("rstr_combo_iolink_enable")
                        }
                    }
            }
            );
            // The extension port has length and format entries but no mode entry. It is therefore
            // never counted in IOLink_Input_Size_Disp, IOLink_Output_Size_Disp or
            // _checkIfInOutBytesOverDo.
            index_extport_length_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_input"),
                7, 13, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            // The extension port format options stop after the 32-bit swap; unlike ports 1 to 4,
            // they have no "swap all" choice.
            index_extport_format_input = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_input"),
                4, 10, 0, 1
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>() 
                        {                       
                            GetString("rstr_combo_direct"),
                            GetString("rstr_combo_swap_16_bit"),
                            GetString("rstr_combo_swap_32_bit"),
                        }
                    }
            }
            );
            index_extport_length_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_length_output"),
                7, 14, 0, 5
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>(ComboBox_List[index_port1_length_input].Prop_Content.Options)
                    }
            }
            );
            index_extport_format_output = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
            (
                GetString("rstr_tblock_port_format_output"),
                4, 10, 2, 3
            )
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>()
                        {
                            GetString("rstr_combo_direct"),
                            GetString("rstr_combo_swap_16_bit"),
                            GetString("rstr_combo_swap_32_bit")
                        }
                    }
            }
            );
            // IQ mode entry for port 1 with options "0", "1" and "2". Ports 2 to 4 below copy this
            // list.
            index_port1_mode_IQ = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
                (
                    GetString("rstr_tblock_port_mode_iq"),
                    1, 14, 0, 1
                )
            { Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                    {
                        "0",
                        "1",
                        "2",
                    }
                }
            }
            );
            index_port2_mode_IQ = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
                (
                    GetString("rstr_tblock_port_mode_iq"),
                    1, 14, 2, 3
                )
            { Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>(ComboBox_List[index_port1_mode_IQ].Prop_Content.Options)
                }
            }
            );
            index_port3_mode_IQ = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
                (
                    GetString("rstr_tblock_port_mode_iq"),
                    1, 14, 4, 5
                )
            { Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>(ComboBox_List[index_port1_mode_IQ].Prop_Content.Options)
                }
            }
            );
            index_port4_mode_IQ = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
                (
                    GetString("rstr_tblock_port_mode_iq"),
                    1, 14, 6, 7
                )
            { Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>(ComboBox_List[index_port1_mode_IQ].Prop_Content.Options)
                }
            }
            );


            // Lists every entry shown on the tab. It is every entry except the four raw mode
            // entries.
            Combo_Display_Index_List = new List<int>() 
            {
                index_power_monitor_output,
                index_power_monitor_input,
                index_port1_mode_disp,
                index_port1_length_input,
                index_port1_format_input,
                index_port1_length_output,
                index_port1_format_output,
                index_port1_short_L,
                index_port1_short_IQ,
                index_port2_mode_disp,
                index_port2_length_input,
                index_port2_format_input,
                index_port2_length_output,
                index_port2_format_output,
                index_port2_short_L,
                index_port2_short_IQ,
                index_port3_mode_disp,
                index_port3_length_input,
                index_port3_format_input,
                index_port3_length_output,
                index_port3_format_output,
                index_port3_short_L,
                index_port3_short_IQ,
                index_port4_mode_disp,
                index_port4_length_input,
                index_port4_format_input,
                index_port4_length_output,
                index_port4_format_output,
                index_port4_short_L,
                index_port4_short_IQ,
                index_extport_length_input,
                index_extport_format_input,
                index_extport_length_output,
                index_extport_format_output,
                index_port1_mode_IQ,
                index_port2_mode_IQ,
                index_port3_mode_IQ,
                index_port4_mode_IQ,
            };

            // Combo_Display_List is rebuilt from scratch each time _defineMembers runs.
            Combo_Display_List = new List<Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List, Combo_Display_List);
        }

        public List<Prop_ComboBox> Combo_Display_List { get; set; }
        /// <summary>
        /// Appends the entry found at each position to display_list, in the order of index_list.
        /// The list stores the objects themselves, not positions.
        /// </summary>
        void _add_items_to_displaylist(List<int> index_list, List<Prop_ComboBox> display_list)
        {
            foreach (var index in index_list)
            {
                display_list.Add(ComboBox_List[index]);
            }
        }

        /// <summary>
        /// The setters replace the object at that position in ComboBox_List. Combo_Display_List
        /// keeps the object captured in _defineMembers, so replacing a _disp entry here does not
        /// reach it.
        /// </summary>
        public Prop_ComboBox MODE_PORT1 { get { return ComboBox_List[index_port1_mode]; } set { ComboBox_List[index_port1_mode] = value; } }
        public Prop_ComboBox MODE_PORT1_DISP { get { return ComboBox_List[index_port1_mode_disp]; } set { ComboBox_List[index_port1_mode_disp] = value; } }
        public Prop_ComboBox MODE_PORT2 { get { return ComboBox_List[index_port2_mode]; } set { ComboBox_List[index_port2_mode] = value; } }
        public Prop_ComboBox MODE_PORT2_DISP { get { return ComboBox_List[index_port2_mode_disp]; } set { ComboBox_List[index_port2_mode_disp] = value; } }
        public Prop_ComboBox MODE_PORT3 { get { return ComboBox_List[index_port3_mode]; } set { ComboBox_List[index_port3_mode] = value; } }
        public Prop_ComboBox MODE_PORT3_DISP { get { return ComboBox_List[index_port3_mode_disp]; } set { ComboBox_List[index_port3_mode_disp] = value; } }
        public Prop_ComboBox MODE_PORT4 { get { return ComboBox_List[index_port4_mode]; } set { ComboBox_List[index_port4_mode] = value; } }
        public Prop_ComboBox MODE_PORT4_DISP { get { return ComboBox_List[index_port4_mode_disp]; } set { ComboBox_List[index_port4_mode_disp] = value; } }

        /// <summary>
        /// Sums the input lengths of ports 1 to 4 whose display mode value is 1; other modes add
        /// nothing. Example: port 1 mode 1 with length 4, port 2 mode 2 with length 8, and port 3
        /// mode 1 with length 2 give 6.
        /// </summary>
        public int IOLink_Input_Size_Disp
        {
            get
            {
                int ret = 0;
                List<int> modes = new List<int>() 
                {
                    (int)ComboBox_List[index_port1_mode_disp].Prop_Value,
                    (int)ComboBox_List[index_port2_mode_disp].Prop_Value,
                    (int)ComboBox_List[index_port3_mode_disp].Prop_Value,
                    (int)ComboBox_List[index_port4_mode_disp].Prop_Value ,
                };
                List<int> lengths = new List<int>()
                {
                    (int)ComboBox_List[index_port1_length_input].Prop_Value,
                    (int)ComboBox_List[index_port2_length_input].Prop_Value,
                    (int)ComboBox_List[index_port3_length_input].Prop_Value,
                    (int)ComboBox_List[index_port4_length_input].Prop_Value ,
                };
                // Lists modes and lengths share positions 0 to 3 for ports 1 to 4.
                for (int i = 0; i < 4; i++)
                {
                    if (modes[i] == 1)
                    {
                        ret += lengths[i];
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Same rule as IOLink_Input_Size_Disp, applied to the output length entries. Example:
        /// ports 1 and 4 in mode 1 with output lengths 3 and 5 give 8.
        /// </summary>
        public int IOLink_Output_Size_Disp
        {
            get
            {
                int ret = 0;
                List<int> modes = new List<int>() 
                {
                    (int)ComboBox_List[index_port1_mode_disp].Prop_Value,
                    (int)ComboBox_List[index_port2_mode_disp].Prop_Value,
                    (int)ComboBox_List[index_port3_mode_disp].Prop_Value,
                    (int)ComboBox_List[index_port4_mode_disp].Prop_Value ,
                };
                List<int> lengths = new List<int>()
                {
                    (int)ComboBox_List[index_port1_length_output].Prop_Value,
                    (int)ComboBox_List[index_port2_length_output].Prop_Value,
                    (int)ComboBox_List[index_port3_length_output].Prop_Value,
                    (int)ComboBox_List[index_port4_length_output].Prop_Value ,
                };
                for (int i = 0; i < 4; i++)
                {
                    if (modes[i] == 1)
                    {
                        ret += lengths[i];
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Logs the call, then runs _SaveRf and passes on its result.
        /// </summary>
        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }
        /// <summary>
        /// Returns false if anything in the try block throws, or if the power-monitor NFC read
        /// fails. In the second case the props are still written to the collection data.
        /// </summary>
        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                // Each call receives the display entry first and the raw entry second, the reverse
                // of the order used in _UpdateRf.
                IolinkPort iolink_port = new IolinkPort();
                iolink_port.saveToData(MODE_PORT1_DISP, MODE_PORT1);
                iolink_port.saveToData(MODE_PORT2_DISP, MODE_PORT2);
                iolink_port.saveToData(MODE_PORT3_DISP, MODE_PORT3);
                iolink_port.saveToData(MODE_PORT4_DISP, MODE_PORT4);
                // Every machine type except SLV_IOLINK_S refreshes the two power-monitor choices
                // from the device before saving.
                if (TAB.machine_type != MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_S)
                {
                    DataAdapter.DataAdapter_NFC_RF data_adapter = new DataAdapter.DataAdapter_NFC_RF();
                    List<List<byte>> ret_data = new List<List<byte>>();

                    // A failed read sets ret to false, so _SaveRf reports failure even though the
                    // save below still runs.
                    ret = data_adapter._Read_From_NFC_without_timeout(4, 4, ret_data);
                    if (ret && ret_data.Count > 4)
                    {
                        // Bit 5 of byte 5 in entry 4 selects the output choice and bit 6 selects
                        // the input choice. Each result is 0 or 1, matching the disable/enable
                        // option positions. Example: byte 0x60 gives 1 and 1; byte 0x20 gives
                        // output 1 and input 0.
                        byte power_out = (byte)((ret_data[4][5] >> 5) & 1);
                        byte power_in = (byte)((ret_data[4][5] >> 6) & 1);
                        ComboBox_List[index_power_monitor_output].Prop_Content.IndexNow = power_out;
                        ComboBox_List[index_power_monitor_input].Prop_Content.IndexNow = power_in;
                    }
                }
                // Runs after the mode conversion and the power-monitor refresh, so the collection
                // data receives those values too.
                _save_Props_to_CollectionData();            
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into a false result instead of being passed to
                // the caller.
                GeLog._LogLog(ex);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Logs the call, then runs _UpdateRf and passes on its result.
        /// </summary>
        public override bool _Update()
        {
            GeLog._LogLog(ToString() + "  _UpdataValue ");
            bool ret = _UpdateRf();
            return ret;
        }

        /// <summary>
        /// Always returns true. Exceptions from the mode conversion are only logged.
        /// </summary>
        public override bool _UpdateRf()
        {
            bool ret = true;
            // Loads the stored values into the props first, so the conversion below works from
            // fresh raw modes.
            _update_Value_from_CollectionData_to_Props();

            try
            {
                // The raw mode entry is passed first here, the reverse of _SaveRf, to derive each
                // port's display mode from it.
                IolinkPort iolink_port = new IolinkPort();
                iolink_port.updateFromData(MODE_PORT1, MODE_PORT1_DISP);
                iolink_port.updateFromData(MODE_PORT2, MODE_PORT2_DISP);
                iolink_port.updateFromData(MODE_PORT3, MODE_PORT3_DISP);
                iolink_port.updateFromData(MODE_PORT4, MODE_PORT4_DISP);
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }

            return ret;
        }

        /// <summary>
        /// Reading has no rule to check and always passes.
        /// </summary>
        public bool _CheckRule_Read(bool ret)
        {
            return true;
        }
        /// <summary>
        /// Runs the size check only when the incoming result is already true; a false input is
        /// returned unchanged. The cursor shows wait during the device check and is reset to the
        /// arrow afterwards.
        /// </summary>
        public bool _CheckRule_Write(bool ret)
        {
            if (ret)
            {
                MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Wait);
                ret = _checkIfInOutBytesOver(ret);
                MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            }
            return ret;
        }

        /// <summary>
        /// Picks the size check by machine type. If the device cannot be made ready, the check is
        /// skipped and the write passes. Machine types other than the three handled here also pass.
        /// </summary>
        bool _checkIfInOutBytesOver(bool ret)
        {
            if (ret)
            {
                Cmd1_01 cmd = new Cmd1_01();
                // If this call fails, the device-based checks below cannot run.
                ret = cmd._MakeNfcReady();
                if (!ret)
                {
                    // Returning true here lets the write go ahead without any size check.
                    ret = true;
                    //if not ret, skip this check
                }
                else
                {
                    // SLV_IOLINK_IN and SLV_IOLINK_OUT both check against the sizes reported by
                    // the unit. SLV_IOLINK_S checks against the fixed IO_LINK_POINTS_MAX.
                    if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN)
                    {
                        ret = _checkIfInOutBytesOverwithUnitInOutSizeDo(ret);
                    }
                    // This is a separate if, not an else branch. For SLV_IOLINK_IN neither branch
                    // of this chain matches, so the unit check above runs only once.
                    if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT)
                    {
                        ret = _checkIfInOutBytesOverwithUnitInOutSizeDo(ret);
                    }
                    else if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_S)
                    {
                        ret = _checkIfInOutBytesOverDo(ret);
                    }
                }
                // Called whether or not the device became ready.
                cmd._CloseNFC();
            }
            return ret;
        }

        /// <summary>
        /// Fails, and shows a message, when the unit's input size is smaller than
        /// IOLink_Input_Size_Disp or its output size is smaller than IOLink_Output_Size_Disp. The
        /// regi flag chooses which of the two unit messages appears.
        /// </summary>
        bool _checkIfInOutBytesOverwithUnitInOutSizeDo(bool ret)
        {
            if (ret)
            {
                int input_size_unit = 0;
                int output_size_unit = 0;
                bool regi = false;
                // The sizes start at 0 and regi starts false. If the read inside fails, they stay
                // that way, and any active port with a nonzero length then fails the check.
                getUnitSetInOutSize(ref input_size_unit, ref output_size_unit, ref regi);
                // Example: the unit allows 12 input bytes and the active ports total 14, so the
                // check fails. Equal sizes pass.
                if (input_size_unit < IOLink_Input_Size_Disp || output_size_unit < IOLink_Output_Size_Disp)
                {
                    // Chooses between the IolinkUnitsetOverSize and IolinkUnitsetOverSizeRegi
                    // messages.
                    if (!regi)
                    {
                        _Give_Message(MessageTypes.IolinkUnitsetOverSize);
                    }
                    else
                    {
                        _Give_Message(MessageTypes.IolinkUnitsetOverSizeRegi);
                    }
                    ret = false;
                }
                else
                { 
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads entries from the device and sets the unit's input and output sizes, plus regi. The
        /// outputs change only if the read succeeds and returns more than four entries.
        /// </summary>
        void getUnitSetInOutSize(ref int input_size_unit, ref int output_size_unit, ref bool regi)
        {
            DataAdapter.DataAdapter_NFC_RF data_adapter = new DataAdapter.DataAdapter_NFC_RF();
            List<List<byte>> ret_data = new List<List<byte>>();
            // Reads with the arguments 2 and 4. Only entries 2 and 4 of the result are used below.
            bool ret = data_adapter._Read_From_NFC_without_timeout(2, 4, ret_data);
            // At least five entries are needed because entry 4 is indexed below.
            if (ret && ret_data.Count > 4)
            {
                // Bytes 4 to 7 of entry 2 choose which source the sizes come from.
                List<byte> com = new List<byte>();
                com.Add(ret_data[2][4]);
                com.Add(ret_data[2][5]);
                com.Add(ret_data[2][6]);
                com.Add(ret_data[2][7]);
                // Entry 4 supplies the sizes used when those four bytes are all zero; entry 2
                // supplies them otherwise.
                byte out_1 = ret_data[4][2];
                byte in_1 = ret_data[4][1];
                byte out_2 = ret_data[2][2];
                byte in_2 = ret_data[2][1];

                // All four bytes zero: sizes come from entry 4 and regi is false.
                if (com[0] == 0x00 && com[1] == 0x00 && com[2] == 0x00 && com[3] == 0x00)
                {
                    // Both raw bytes must be at least 4 so that the doubled value minus 8 is not
                    // negative. Otherwise both sizes are 0.
                    if (in_1 >= 4 && out_1 >= 4)
                    {
                        // Doubles the raw byte and subtracts 8. Example: in_1 = 10 gives 20 - 8 =
                        // 12 input bytes.
                        input_size_unit = (in_1 * 2 - 8);
                        output_size_unit = (out_1 * 2 - 8);
                    }
                    else
                    {
                        input_size_unit = 0;
                        output_size_unit = 0;
                    }
                    regi = false;
                }
                else
                {
                    // At least one of the four bytes is nonzero: sizes come from entry 2 without
                    // doubling, and regi is true. Both bytes must be at least 8, or both sizes are
                    // 0.
                    if (in_2 >= 8 && out_2 >= 8)
                    {
                        // Example: in_2 = 20 gives 20 - 8 = 12 input bytes.
                        input_size_unit = (in_2 - 8);
                        output_size_unit = (out_2 - 8);
                    }
                    else
                    {
                        input_size_unit = 0;
                        output_size_unit = 0;
                    }
                    regi = true;
                }
            }
        }

        /// <summary>
        /// Check used for SLV_IOLINK_S. It sums the input and output lengths of ports in display
        /// mode 1 and fails, with the InOutOverSize message, if either sum exceeds
        /// IO_LINK_POINTS_MAX.
        /// </summary>
        bool _checkIfInOutBytesOverDo(bool ret)
        {
            if (ret)
            {
                // The sums are bytes. With four ports and a top length option of 24, the largest
                // possible sum is 96.
                byte sum_input_bytes = 0;
                byte sum_output_bytes = 0;
                // Positions 0 to 3 hold the input lengths of ports 1 to 4, and positions 4 to 7
                // hold their output lengths.
                List<byte> lengths = new List<byte>()
                { 
                    ComboBox_List[index_port1_length_input].Prop_Value,
                    ComboBox_List[index_port2_length_input].Prop_Value,
                    ComboBox_List[index_port3_length_input].Prop_Value,
                    ComboBox_List[index_port4_length_input].Prop_Value,
                    ComboBox_List[index_port1_length_output].Prop_Value,
                    ComboBox_List[index_port2_length_output].Prop_Value,
                    ComboBox_List[index_port3_length_output].Prop_Value,
                    ComboBox_List[index_port4_length_output].Prop_Value
                };

                // Display mode values for ports 1 to 4, tested against 1 below.
                List<byte> modes = new List<byte>() 
                {
                    ComboBox_List[index_port1_mode_disp].Prop_Value,
                    ComboBox_List[index_port2_mode_disp].Prop_Value,
                    ComboBox_List[index_port3_mode_disp].Prop_Value,
                    ComboBox_List[index_port4_mode_disp].Prop_Value,
                };

                // Port i adds lengths[i] to the input sum and lengths[i + 4] to the output sum.
                for (int i = 0; i < 4; i++)
                {
                    if (modes[i] == 1)
                    {
                        sum_input_bytes += lengths[i];
                        sum_output_bytes += lengths[i + 4];
                    }
                }

                // Strictly greater fails, so a total of exactly 24 passes. Example: active input
                // lengths 8, 8, 8 and 2 total 26, which fails.
                if (sum_input_bytes > IO_LINK_POINTS_MAX || sum_output_bytes > IO_LINK_POINTS_MAX)
                {
                    ret = false;
                    _Give_Message(MessageTypes.InOutOverSize);
                }
            }
            return ret;
        }
        /// <summary>
        /// The numeric values must match the case labels in _GiveMessage.
        /// </summary>
        public enum MessageTypes
        {
            InOutOverSize = 0,
            IolinkUnitsetOverSize = 1,
            IolinkUnitsetOverSizeRegi = 2
        }
        /// <summary>
        /// Resets the cursor to the arrow before the modal box, since the write check may have set
        /// it to wait. A number with no matching case shows nothing, but the cursor is still reset
        /// and the call is logged.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow); 
            GeLog._LogLog(ToString() + "  _Give_Message ");
            // 0 shows the overall in/out size message, 1 the unit size message and 2 the
            // registered unit size message.
            switch (sn)
            {
                case 0:
                    MessageBox.Show(GetString("rstr_message_iolink_inout_size_over"));
                    break;
                case 1:
                    MessageBox.Show(GetString("rstr_message_iolink_size_over_unitset"));
                    break;
                case 2:
                    MessageBox.Show(GetString("rstr_message_iolink_size_over_unitset_registered"));
                    break;
            }
        }
        /// <summary>
        /// Typed wrapper that passes the enum's numeric value to _GiveMessage.
        /// </summary>
        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }

        /// <summary>
        /// Clears the selection of every displayed entry. The four raw mode entries are not in
        /// Combo_Display_Index_List, so they keep their values.
        /// </summary>
        public void _ClearAll()
        {
            foreach (var index in Combo_Display_Index_List)
            {
                // -1 is the selection value written for "nothing selected".
                ComboBox_List[index].Prop_Content.IndexNow = -1;
            }
        }
    }
}
