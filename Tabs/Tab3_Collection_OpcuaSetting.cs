/*
 * Maps the OPC UA security mode, anonymous login and security policy between the choices a user
 * picks and the coded numbers kept in the collection data. Security mode and anonymous login each
 * have a stored member, whose options come from mAdModule.getOptions255(), and a separate display
 * member with readable options. The security policy is held as four boolean flags, which are
 * summed as a bitmask into the stored policy member. _SaveRf converts the display state into the
 * stored codes and then calls the base save. _UpdateRf calls the base load first and then decodes
 * the stored codes back. A write-enable member is both displayed and stored.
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
    //設備: 配置乙太網路 OPCUA
    public class Tab3_Collection_OpcuaSetting : PropCollection_ComboBox_RF, ICanCheckRule, ICanClearAllData
    {
        /// <summary>
        /// Provides the option lists of the three stored members built with getOptions255.
        /// </summary>
        private AdSampleModule mAdModule = new AdSampleModule();

        #region Define Members
        //----ComboBox Number:6
        //[0]Security Mode
        private int index_security_mode;

        //[1]安全模式存檔
        private int index_security_mode_save;
        /// <summary>
        /// Policy flags that _SaveRf sums into the stored policy value: flag 1 adds 1, flag 2 adds
        /// 2, flag 3 adds 4 and flag 4 adds 8. The starting state, with flags 3 and 4 set, encodes
        /// as 12.
        /// </summary>
        private bool _if_securitypolicy1_checked = false;
        private bool _if_securitypolicy2_checked = false;
        private bool _if_securitypolicy3_checked = true;
        private bool _if_securitypolicy4_checked = true;

        //[2]Security Policy
        private int index_security_policy;

        //[3]匿名登入
        private int index_anonymous_login_save;

        //[4]
        private int index_anonymous_login;

        //[5]OPCUA 寫入使能
        private int index_opcua_write_enable;
        public override string ToString()
        {
            return "Collection opcua Setting TAB3";
        }

        public override string Collection_Name
        {
            get { return "Opcua Setting"; }
        }

        public override List<string> NameList
        {
            get { return new List<string> { DisplayString.showstr.GetString("rstr_btn_save_all"), 
                                            DisplayString.showstr.GetString("rstr_btn_default"), 
                                            DisplayString.showstr.GetString("rstr_button_returnfactoryclearsalves")}; 
            }
        }

        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab3 define opcua setting.");
            //set combobox
            //[0]
            index_security_mode_save = MemberList.Count;
            // Stored security-mode code. It is added before the display member, so it takes the
            // lower position. The display member below uses 0 for sign-and-encrypt, 1 for sign and
            // 2 for none, and _SaveRf writes codes 4, 2 and 1 for them.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_security_mode"),
                                                        4, 12, 0, 7)
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox
                {
                    Options = mAdModule.getOptions255()
                },
            });

            index_security_mode = MemberList.Count;
            // Display member for the security mode, built without numeric arguments. Its option
            // order is the one that _SaveRf and _UpdateRf translate.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_security_mode"))            
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox
                {
                    Options = new List<string>
                    {
                        DisplayString.showstr.GetString("rstr_combo_sign_encrypt"),  //sign_encrypt
                        DisplayString.showstr.GetString("rstr_combo_sign"),  //sign                          
                        DisplayString.showstr.GetString("rstr_combo_none")  //none
                    },
                },
            });

            //[1]
            index_security_policy = MemberList.Count;
            // Stored security policy: _SaveRf writes the sum of the checked flag values, from 0 to
            // 15, as its selected index.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_security_policy"),
                                                        4, 13, 0, 7)
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox
                {
                    Options = mAdModule.getOptions255()
                },
            });

            //[2]
            index_anonymous_login_save = MemberList.Count;
            // Stored anonymous-login code; _SaveRf writes 2 for disable and 3 for enable.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_anonymous_login"),
                                                        4, 14, 4, 7)
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox
                {
                    Options = mAdModule.getOptions255()
                },
            });

            index_anonymous_login = MemberList.Count;
            // Display member for anonymous login: option 0 is disable and option 1 is enable.
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_anonymous_login"))           
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox
                {
                    Options = new List<string>
                    {
                        DisplayString.showstr.GetString("rstr_combo_disable"), //disable
                        DisplayString.showstr.GetString("rstr_combo_enable")  //enable
                    },
                },
            });
            //[3]
            index_opcua_write_enable = MemberList.Count;
            // Displayed and stored at once. It shares its first two numeric arguments with the
            // stored anonymous-login member and differs only in the last two (0, 3 against 4, 7).
            MemberList.Add(new Props.Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_opcua_write_enable"),
                                                                4, 14, 0, 3)
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>
                    {
                        DisplayString.showstr.GetString("rstr_combo_disable"), //disable
                        DisplayString.showstr.GetString("rstr_combo_enable")  //enable
                    },
                },
            });

            #region Display List
            //Prop_Display_List
            Combo_Display_Index_List = new List<int> { index_security_mode, //0 
                                                       index_security_policy, //1
                                                       index_anonymous_login, //2
                                                       index_opcua_write_enable,// 3
            };
            // The display list holds mode, policy, anonymous login and write enable; the two
            // stored code members are left out.
            Combo_Display_List = new List<Props.Prop_ComboBox>();
            _add_items_to_displaylist(Combo_Display_Index_List, Combo_Display_List);
            #endregion
        }

        #region Display List
        //Prop_Display_List
        public List<Int32> Combo_Display_Index_List;
        public List<Props.Prop_ComboBox> Combo_Display_List { get; set; }
        private void _add_items_to_displaylist(List<Int32> index_list, List<Props.Prop_ComboBox> display_list)
        {
            foreach (var i in index_list)
            {
                display_list.Add(ComboBox_List[i]);
            }
        }
        #endregion

        #region ComboBox Properties
        /// <summary>
        /// Direct access to the display security-mode member. The setter replaces the entry in
        /// ComboBox_List only; Combo_Display_List is not updated by it.
        /// </summary>
        public Quabelix.Props.Prop_ComboBox Security_Mode
        {
            get
            {
                return ComboBox_List[index_security_mode];
            }
            set
            {
                ComboBox_List[index_security_mode] = value;
            }
        }

        /// <summary>
        /// Each flag setter stores the value and raises OnPropertyChanged with the property's name.
        /// Because of this, the assignments made in _UpdateRf send notifications just as direct
        /// changes do.
        /// </summary>
        public bool If_SecurityPolicy1Checked
        {
            get
            {
                return _if_securitypolicy1_checked;
            }
            set
            {
                _if_securitypolicy1_checked = value;
                OnPropertyChanged("If_SecurityPolicy1Checked");
            }
        }
        public bool If_SecurityPolicy2Checked
        {
            get
            {
                return _if_securitypolicy2_checked;
            }
            set
            {
                _if_securitypolicy2_checked = value;
                OnPropertyChanged("If_SecurityPolicy2Checked");
            }
        }
        public bool If_SecurityPolicy3Checked
        {
            get
            {
                return _if_securitypolicy3_checked;
            }
            set
            {
                _if_securitypolicy3_checked = value;
                OnPropertyChanged("If_SecurityPolicy3Checked");
            }
        }
        public bool If_SecurityPolicy4Checked
        {
            get
            {
                return _if_securitypolicy4_checked;
            }
            set
            {
                _if_securitypolicy4_checked = value;
                OnPropertyChanged("If_SecurityPolicy4Checked");
            }
        }

        /// <summary>
        /// The stored policy member itself, not a display translation. _SaveRf writes its index
        /// from the flags, and _UpdateRf reads its value to set the flags.
        /// </summary>
        public Quabelix.Props.Prop_ComboBox Security_Policy
        {
            get
            {
                return ComboBox_List[index_security_policy];
            }
            set
            {
                ComboBox_List[index_security_policy] = value;
            }
        }

        /// <summary>
        /// The display anonymous-login member, whose value _SaveRf translates into the stored code.
        /// </summary>
        public Quabelix.Props.Prop_ComboBox Anonymous_Login
        {
            get
            {
                return ComboBox_List[index_anonymous_login];
            }
            set
            {
                ComboBox_List[index_anonymous_login] = value;
            }
        }
 

        #endregion
        #endregion
        #region implement ICanSave
        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }

        public override bool _SaveRf()
        {
            bool ret_save = true;
            #region save all to Collection_Data_List
            try
            {
                //安全模式
                switch (Security_Mode.Prop_Value)
                {
                    // Display mode 0 (sign and encrypt) is stored as code 4, 1 (sign) as 2, and 2
                    // (none) as 1. Any other value, such as -1 after _ClearAll, matches no case
                    // and leaves the stored code as it was.
                    case 0:
                        ComboBox_List[index_security_mode_save].Prop_Content.IndexNow = 4;
                        break;
                    case 1:
                        ComboBox_List[index_security_mode_save].Prop_Content.IndexNow = 2;
                        break;
                    case 2:
                        ComboBox_List[index_security_mode_save].Prop_Content.IndexNow = 1;
                        break;
                }
                //匿名登入
                switch (Anonymous_Login.Prop_Value)
                {
                    // Disable (0) is stored as 2 and enable (1) as 3; any other value leaves the
                    // stored code untouched.
                    case 0:
                        ComboBox_List[index_anonymous_login_save].Prop_Content.IndexNow = 2;
                        break;
                    case 1:
                        ComboBox_List[index_anonymous_login_save].Prop_Content.IndexNow = 3;
                        break;
                }
                // Reset to 0 before each checked flag's value is added, so the result is exactly
                // the sum of the current flags. Example: with only flags 1 and 3 checked, 0 + 1 +
                // 4 gives 5.
                Security_Policy.Prop_Content.IndexNow = 0;
                //安全策略
                if (If_SecurityPolicy1Checked)
                {
                    Security_Policy.Prop_Content.IndexNow += 1; //1
                }
                if (If_SecurityPolicy2Checked)
                {
                    Security_Policy.Prop_Content.IndexNow += 2; //2
                }
                if (If_SecurityPolicy3Checked)
                {
                    Security_Policy.Prop_Content.IndexNow += 4; //4
                }
                if (If_SecurityPolicy4Checked)
                {
                    Security_Policy.Prop_Content.IndexNow += 8; //8
                }   
                // Runs only after all three stored members are set, so the converted codes are
                // what reach the collection data. An exception in any step is logged and makes the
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
            // Load comes first, so the decoding below reads the freshly loaded stored members.
            // This call sits outside the try.
            _update_Value_from_CollectionData_to_Props();           
            try
            {
                //安全模式
                switch (ComboBox_List[index_security_mode_save].Prop_Value)
                {
                    // Reverse of the save mapping: code 1 shows none (2), code 2 shows sign (1)
                    // and code 4 shows sign and encrypt (0). Any other code leaves the display
                    // selection unchanged.
                    case 1:
                        Security_Mode.Prop_Content.IndexNow = 2;
                        break;
                    case 2:
                        Security_Mode.Prop_Content.IndexNow = 1;
                        break;
                    case 4:
                        Security_Mode.Prop_Content.IndexNow = 0;
                        break;
                }
                //匿名登入
                switch (ComboBox_List[index_anonymous_login_save].Prop_Value)
                {
                    // Code 2 shows disable and code 3 shows enable; any other code keeps the
                    // current display selection.
                    case 2:
                        Anonymous_Login.Prop_Content.IndexNow = 0;
                        break;
                    case 3:
                        Anonymous_Login.Prop_Content.IndexNow = 1;
                        break;
                }

                //安全策略
                switch (Security_Policy.Prop_Value)
                {
                    // Decodes the bitmask, with each value from 0 to 15 listed as its own case: 1
                    // sets flag 1, 2 sets flag 2, 4 sets flag 3 and 8 sets flag 4. For example, 12
                    // (8 + 4) checks flags 3 and 4 only. A value outside 0 to 15 matches no case
                    // and leaves all four flags as they were.
                    case 0:
                        If_SecurityPolicy1Checked = false;
                        If_SecurityPolicy2Checked = false;
                        If_SecurityPolicy3Checked = false;
                        If_SecurityPolicy4Checked = false;
                        break;
                    case 1:
                        If_SecurityPolicy1Checked = true;
                        If_SecurityPolicy2Checked = false;
                        If_SecurityPolicy3Checked = false;
                        If_SecurityPolicy4Checked = false;
                        break;
                    case 2:
                        If_SecurityPolicy1Checked = false;
                        If_SecurityPolicy2Checked = true;
                        If_SecurityPolicy3Checked = false;
                        If_SecurityPolicy4Checked = false;
                        break;
                    case 4:
                        If_SecurityPolicy1Checked = false;
                        If_SecurityPolicy2Checked = false;
                        If_SecurityPolicy3Checked = true;
                        If_SecurityPolicy4Checked = false;
                        break;
                    case 8:
                        If_SecurityPolicy1Checked = false;
                        If_SecurityPolicy2Checked = false;
                        If_SecurityPolicy3Checked = false;
                        If_SecurityPolicy4Checked = true;
                        break;
                    case 3:
                        If_SecurityPolicy1Checked = true;
                        If_SecurityPolicy2Checked = true;
                        If_SecurityPolicy3Checked = false;
                        If_SecurityPolicy4Checked = false;
                        break;
                    case 5:
                        If_SecurityPolicy1Checked = true;
                        If_SecurityPolicy2Checked = false;
                        If_SecurityPolicy3Checked = true;
                        If_SecurityPolicy4Checked = false;
                        break;
                    case 9:
                        If_SecurityPolicy1Checked = true;
                        If_SecurityPolicy2Checked = false;
                        If_SecurityPolicy3Checked = false;
                        If_SecurityPolicy4Checked = true;
                        break;
                    case 6:
                        If_SecurityPolicy1Checked = false;
                        If_SecurityPolicy2Checked = true;
                        If_SecurityPolicy3Checked = true;
                        If_SecurityPolicy4Checked = false;
                        break;
                    case 10:
                        If_SecurityPolicy1Checked = false;
                        If_SecurityPolicy2Checked = true;
                        If_SecurityPolicy3Checked = false;
                        If_SecurityPolicy4Checked = true;
                        break;
                    case 12:
                        If_SecurityPolicy1Checked = false;
                        If_SecurityPolicy2Checked = false;
                        If_SecurityPolicy3Checked = true;
                        If_SecurityPolicy4Checked = true;
                        break;
                    case 7:
                        If_SecurityPolicy1Checked = true;
                        If_SecurityPolicy2Checked = true;
                        If_SecurityPolicy3Checked = true;
                        If_SecurityPolicy4Checked = false;
                        break;
                    case 14:
                        If_SecurityPolicy1Checked = false;
                        If_SecurityPolicy2Checked = true;
                        If_SecurityPolicy3Checked = true;
                        If_SecurityPolicy4Checked = true;
                        break;
                    case 13:
                        If_SecurityPolicy1Checked = true;
                        If_SecurityPolicy2Checked = false;
                        If_SecurityPolicy3Checked = true;
                        If_SecurityPolicy4Checked = true;
                        break;
                    case 11:
                        If_SecurityPolicy1Checked = true;
                        If_SecurityPolicy2Checked = true;
                        If_SecurityPolicy3Checked = false;
                        If_SecurityPolicy4Checked = true;
                        break;
                    case 15:
                        If_SecurityPolicy1Checked = true;
                        If_SecurityPolicy2Checked = true;
                        If_SecurityPolicy3Checked = true;
                        If_SecurityPolicy4Checked = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Decoding errors are only logged; ret_update stays true, so the caller sees
                // success.
                GeLog._LogLog(ex);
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
        /// Passes ret through unchanged, so an earlier failure is kept but nothing new fails here.
        /// </summary>
        public bool _CheckRule_Write(bool ret)
        {
            //no rule is before write
            return ret;
        }
        #endregion

        #region implement ICanClearAll
        public void _ClearAll()
        {
            // Sets the four display members to -1; the stored codes and the policy flags are not
            // reset. A following _SaveRf leaves the stored mode and anonymous codes alone, because
            // -1 matches none of their cases.
            foreach (var i in Combo_Display_Index_List)
            {
               ComboBox_List[i].Prop_Content.IndexNow = -1;
            }
        }
        #endregion
    }
}
