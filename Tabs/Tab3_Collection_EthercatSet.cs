/*
 * Presents one enable/disable choice for a custom setting and keeps it as three stored combo-box
 * values. _defineMembers builds one display combo box and three stored combo boxes, and each
 * stored box gets the numbers 0 through 0x050505 as text options. Only the display box goes into
 * Combo_Display_List_ECAT. _SaveRf turns the display choice into the triple 5,5,5 or 1,0,0 before
 * the base save copies the members into the collection data. _UpdateRf runs the base load first,
 * then maps the triple back to a choice, or to no choice when the triple matches neither pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Quabelix.NoWire;
using System.Data;

using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using Quabelix.DataAdapter;

namespace Quabelix.Tabs
{
    //設備: 配置乙太設定
    public class Tab3_Collection_EthercatSet : PropCollection_ComboBox_RF, ICanCheckRule, ICanClearAllData
    {
        private AdSampleModule mAdModule = new AdSampleModule();

        #region Define Members
        //----ComboBox Number:4
        //[0]Ethercat
        private int index_custom_set;

        //[1]FB1

        //[2]FB2

        //[3]FB3
        private int index_custom_set_1;
        private int index_custom_set_2;
        private int index_custom_set_3;

        public override string ToString()
        {
            return "Collection ethercat Setting TAB3";
        }

        public override string Collection_Name
        {
            get { return "Ethercat Setting"; }
        }

        public override List<string> NameList
        {
            get { return new List<string> { DisplayString.showstr.GetString("rstr_btn_save_all"), DisplayString.showstr.GetString("rstr_btn_default") }; }
        }

        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab3 define ethercat setting.");
            //set combobox
            //[0]
            index_custom_set = MemberList.Count;
            // The display member: option 0 is the disable text and option 1 the enable text, and
            // it is built without the numeric arguments that the stored members get. Each index is
            // MemberList.Count taken just before its Add, and the same number is used to index
            // ComboBox_List.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_custom_set"))
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox
                {
                    Options = new List<string>
                    {
                        DisplayString.showstr.GetString("rstr_combo_iolink_disable"), //disable
                        DisplayString.showstr.GetString("rstr_combo_iolink_enable")  //enable
                    },
                },
            });
            //[1]
            index_custom_set_1 = MemberList.Count;
            // First stored member. The four numbers after the label go to the base
            // Prop_ComboBox_RF constructor and are not read anywhere in this class. Its option
            // list starts empty and the loop below fills it.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_custom_set"),
                                                               8, 3, 0, 7)
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox()
                {
                    Options = new List<string> { }
                },
            });
            
            // Adds every integer from 0 to 0x050505 (327680 + 1280 + 5 = 328965) as decimal text,
            // 328966 entries in all, so the option at position n is the text of n.
            for (int x = 0x000000; x <= 0x050505; x++)
            {
                // ComboBox_List is indexed with the MemberList position, which reaches the member
                // just added.
                ComboBox_List[index_custom_set_1].Prop_Content.Options.Add(x.ToString());
            }

            //[2]
            index_custom_set_2 = MemberList.Count;
            // Gets its own copy of the first stored member's options through the List copy
            // constructor, so a later change to one option list does not show in the others.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_custom_set"),
                                                               8, 4, 0, 7)
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>(ComboBox_List[index_custom_set_1].Prop_Content.Options)
                },               
            }
            );
            //[3]
            index_custom_set_3 = MemberList.Count;
            // Third stored member, built like the second; only the second numeric argument
            // changes, from 3 and 4 to 5.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_custom_set"),
                                                               8, 5, 0, 7)
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>(ComboBox_List[index_custom_set_1].Prop_Content.Options)
                },
            }
            );
            #region Display List
            //Combo_Display_Index_List_ECAT
            Combo_Display_Index_List_ECAT = new List<int> 
            { 
                index_custom_set,//0 
            };
            // Only the display member is listed, so _ClearAll resets it alone and the three stored
            // members stay out of the display list.
            Combo_Display_List_ECAT = new List<Props.Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List_ECAT, Combo_Display_List_ECAT);
            #endregion
        }

        #region Display List
        //Prop_Display_List_ECAT
        public List<Int32> Combo_Display_Index_List_ECAT;
        public List<Props.Prop_ComboBox> Combo_Display_List_ECAT { get; set; }
        /// <summary>
        /// Appends the ComboBox_List entry at each given position, in the order of index_list.
        /// </summary>
        private void _add_items_to_displaylist(List<Int32> index_list, List<Props.Prop_ComboBox> display_list)
        {
            foreach (var i in index_list)
            {
                display_list.Add(ComboBox_List[i]);
            }
        }
        #endregion

        #endregion

        #region implement ICanSave
        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            // _Save only logs and delegates, so both entry points apply the same mapping.
            bool ret = _SaveRf();
            return ret;
        }

        public override bool _SaveRf()
        {
            bool ret_save = true;
            #region save all to Collection_Data_List
            try
            {
                // Enable (option 1) writes 5 to each stored member, which _UpdateRf later combines
                // into 0x050505. Any other choice writes 1,0,0, which combines to 0x010000; that
                // includes disable and also no selection (-1).
                if (ComboBox_List[index_custom_set].Prop_Content.IndexNow == 1)
                {
                    ComboBox_List[index_custom_set_1].Prop_Value = 5; //修改下拉的索引                
                    ComboBox_List[index_custom_set_2].Prop_Value = 5;
                    ComboBox_List[index_custom_set_3].Prop_Value = 5;
                }
                else
                {
                    ComboBox_List[index_custom_set_1].Prop_Value = 1; //修改下拉的索引                
                    ComboBox_List[index_custom_set_2].Prop_Value = 0;
                    ComboBox_List[index_custom_set_3].Prop_Value = 0;
                }

                // The stored values must be set before this call, which copies the members into
                // the collection data. An exception from either step is logged and makes the
                // result false.
                _save_Props_to_CollectionData();
               
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret_save = false;
            }
            #endregion
            return ret_save;
        }

        #endregion

        #region implement ICanUpdate
        public override bool _Update()
        {
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");
            bool ret = _UpdateRf();
            return ret;
        }

        public override bool _UpdateRf()
        {
            bool ret_update = true;

            #region update all from Collection_Data_List           
            // Loads the collection data into the members first, because the combination below
            // reads the values it leaves.
            _update_Value_from_CollectionData_to_Props();

            var index1 = ComboBox_List[index_custom_set_1].Prop_Value;
            var index2 = ComboBox_List[index_custom_set_2].Prop_Value;
            var index3 = ComboBox_List[index_custom_set_3].Prop_Value;
            // Packs the three stored values into one number, one value per 8-bit slot: 5,5,5 gives
            // 0x050505 and 1,0,0 gives 0x010000.
            var val_all = (index1 << 16) + (index2 << 8) + (index3);

            // Only these two exact triples map back to a choice. Any other triple, e.g. 1,0,5
            // (0x010005), sets the display to -1, the same value _ClearAll uses.
            if (val_all == 0x050505)
            {
                ComboBox_List[index_custom_set].Prop_Content.IndexNow = 1; //customeED
            }
            else if(val_all == 0x010000)
            {
                ComboBox_List[index_custom_set].Prop_Content.IndexNow = 0; //default
            }
            else
            {
                ComboBox_List[index_custom_set].Prop_Content.IndexNow = -1;
            }

            #endregion
            return ret_update;
        } 
        #endregion

        #region implement ICanCheckRule
        public bool _CheckRule_Read(bool ret)
        {
            //no rule is before read
            return true;
        }

        /// <summary>
        /// Ignores ret and returns true, so this collection adds no write rule of its own.
        /// </summary>
        public bool _CheckRule_Write(bool ret)
        {
            return true;
        }
        #endregion

        #region implement ICanClearAll
        public void _ClearAll()
        {
            // Resets only the members in the display index list, which here is the enable choice
            // alone; the three stored values keep what they held.
            foreach (var i in Combo_Display_Index_List_ECAT)
            {
                ComboBox_List[i].Prop_Content.IndexNow = -1;
            }
        }
        #endregion
    }
}
