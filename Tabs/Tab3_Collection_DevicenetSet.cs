/*
 * A settings collection of three combo-box properties, MAC ID, baud rate and quick connect, whose
 * labels and options come from the DisplayString resources. _defineMembers adds them to
 * MemberList, records their positions, and gathers the same entries into
 * Combo_Display_List_ExwDevicenet. Saving and updating move values between the properties and the
 * collection data through base-class methods. Both rule checks return true, and _ClearAll resets
 * the three selections.
 */
using System.Collections.Generic;
using System.Text;
using Quabelix.ToolKits;
using Quabelix.Props;
using Quabelix.BasicDef;
using Quabelix.LanguageResource;

namespace Quabelix.Tabs
{
    public class Tab3_Collection_DevicenetSet : DataCollections.PropCollection_ComboBox_RF,
        DataCollections.ICanCheckRule, ICanClearAllData   
    {
        #region function
            public override string ToString()
            {
                return "Collection devicenet Setting TAB3";
            }
        #endregion

        #region property
        /// <summary>
        /// Collection_Name
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return ("Devicenet Setting");
            }
        }


        /// <summary>
        /// Built anew on each get, so the captions follow the current DisplayString resources.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                return new List<string>() 
                {DisplayString.showstr.GetString("rstr_btn_save_all"),DisplayString.showstr.GetString("rstr_btn_default"),
                };
            }
        }
        #endregion

       
        int index_mac_id;

        int index_baud_rate;
        int index_quick_connect;
        public List<int> Combo_Display_Index_List_EXWDN;
        /// <summary>
        /// Each index is taken from MemberList.Count just before its Add, and that number is then
        /// used to reach the same property through ComboBox_List.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab3 define devicenet setting.");
            #region MAC-ID
            index_mac_id = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF
                (
                DisplayString.showstr.GetString("rstr_tblock_mac_id"),
                5,2,0,7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                        {
                            Options = new  List<string>()
                        }
                });
            // The options hold "0" to "63" at positions 0 to 63 and the PGM entry at position 64,
            // 65 options in all.
            for (int i = 0; i < 64 ; i++)
            {
                ComboBox_List[index_mac_id].Prop_Content.Options.Add(i.ToString());
            }
            ComboBox_List[index_mac_id].Prop_Content.Options.Add(
                DisplayString.showstr.GetString("rstr_combo_PGM"));
            #endregion
            
            #region BAUD-RATE
            index_baud_rate = MemberList.Count;
            // Options in order: 125, 250 and 500 with the kbps suffix, then auto at position 3 and
            // PGM at position 4.
            MemberList.Add(new Prop_ComboBox_RF
                (DisplayString.showstr.GetString("rstr_tblock_baud_rate"),5, 0, 4, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>() 
                        {
                            "125"+DisplayString.showstr.GetString("rstr_combo_speed_kbps"),
                            "250"+DisplayString.showstr.GetString("rstr_combo_speed_kbps"),
                            "500"+DisplayString.showstr.GetString("rstr_combo_speed_kbps"),
                            DisplayString.showstr.GetString("rstr_combo_devicenet_auto"),
                            DisplayString.showstr.GetString("rstr_combo_PGM"),
                        }
                    }
                });
            #endregion

            #region Icon-Linkement
            index_quick_connect = MemberList.Count;
            // Disable is at position 0 and enable at position 1.
            MemberList.Add(new Prop_ComboBox_RF
                (
                  DisplayString.showstr.GetString("rstr_tblock_quick_connect_devicenet")+"™",
                  5,0, 0, 0
                )
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string>() 
                        {
                            DisplayString.showstr.GetString("rstr_combo_iolink_disable"),
                            DisplayString.showstr.GetString("rstr_combo_iolink_enable")
                        }
                    }
                });
            #endregion

            // The three indexes in display order. _ClearAll walks this list, and it is set only
            // here.
            Combo_Display_Index_List_EXWDN = new List<int>()
            {
               index_mac_id,
               index_baud_rate,
               index_quick_connect,
            };
            // A new display list is made on each _defineMembers call and filled from
            // ComboBox_List.
            Combo_Display_List_ExwDevicenet = new List<Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List_EXWDN, Combo_Display_List_ExwDevicenet);
        }

        public List<Prop_ComboBox> Combo_Display_List_ExwDevicenet { get; set; }
        /// <summary>
        /// Appends the ComboBox_List entry at each index, in list order. An index past the end
        /// throws.
        /// </summary>
        void _add_items_to_displaylist(List<int> index_list, List<Prop_ComboBox> display_list)
        {
            foreach (int ii in index_list)
            {
                display_list.Add(this.ComboBox_List[ii]);
            }
        }
        #region function to save value to sfp

        List<int> exweip_inoutpoints_list = new List<int>()
        {
            0,
            1,
            2,
            4,
            6,
            8,
            10,
            16,
            24,
            32,
            40,
            48,
            56,
            64,
            72,
            80,
            88,
        };
        #endregion

        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }

        /// <summary>
        /// Any exception while writing the properties into the collection data is logged and turned
        /// into false.
        /// </summary>
        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                this._save_Props_to_CollectionData();

                
            }
            catch (System.Exception exp)
            {
                GeLog._LogLog(exp);
                ret = false;                
            }
            return ret;
        }

        /// <summary>
        /// _Update()
        /// </summary>
        public override bool _Update()
        {
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");
            bool ret = this._UpdateRf();
            return ret;
        }
        /// <summary>
        /// There is no try block here, so an exception from the update reaches the caller.
        /// Otherwise it returns true.
        /// </summary>
        public override bool _UpdateRf()
        {
            bool ret = true;

            this._update_Value_from_CollectionData_to_Props();
            
            return ret;
        }

        #region CheckRule members
        /// <summary>
        /// Both rule checks ignore ret and return true.
        /// </summary>
        public bool _CheckRule_Read(bool ret)
        {
            return true;
        }
        public bool _CheckRule_Write(bool ret)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Sets IndexNow to -1 for each listed combo box. Combo_Display_Index_List_EXWDN is
        /// assigned only in _defineMembers, so that must run first.
        /// </summary>
        public void _ClearAll()
        {
            foreach (int i in this.Combo_Display_Index_List_EXWDN)
            {
                this.ComboBox_List[i].Prop_Content.IndexNow = -1;
            }
        }
    }
}
