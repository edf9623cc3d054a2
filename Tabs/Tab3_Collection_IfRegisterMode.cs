/*
 * Keeps the register-mode flag as two checkbox properties and copies it into the shared TAB state.
 * _UpdateRf loads the stored values, enables the first box and copies its checked state into the
 * second. It then resets both the local and the TAB read flags to false and sets TAB.IfRegiMode
 * from the first box's value. _SaveRf writes the boxes back to the collection data.
 * _TellIfNormalMode answers from TAB.IfRegiMode, so its answer changes only when _UpdateRf runs.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quabelix;

using Quabelix.DataCollections;
using Quabelix.ToolKits;
using Quabelix.Props;

using Quabelix.BasicDef;
using Quabelix.LanguageResource;

namespace Quabelix.Tabs
{
    /// <summary>
    /// 用於管理寫iap或平常模式時所出現或不出現的項目 checkbox版
    /// </summary>
    public class Tab3_Collection_IfRegisterMode : PropCollection_CheckBox_RF
    {
        public override String ToString()
        {
            return "Collection register mode TAB3";
        }

        public override String Collection_Name
        {
            get
            {
                return "If in Register Mode";
            }
        }

        public override List<String> NameList
        {
            get
            {
                List<String> names = new List<string>();
                names.Add(DisplayString.showstr.GetString("rstr_tblock_register_mode"));
                return names;
            }
        }

        /// <summary>
        /// Both checkboxes use the same display string and start unchecked and disabled; only the
        /// first is later enabled, by _UpdateRf.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define registation mode setting.");
            // Added first, so the code reaches it as CheckBox_List[0], the box that If_Regist_Mode
            // reads and _UpdateRf enables.
            MemberList.Add(new Prop_CheckBox_RF(DisplayString.showstr.GetString("rstr_tblock_register_mode"),
                7, 0, 7) { Prop_Content=new PropDef_ValueType_CheckBox()
                {IsChecked=false,IsEnabled=false}
                });
            // Created with only the name; it is CheckBox_List[1], which _UpdateRf sets to match
            // the first box.
            MemberList.Add(new Prop_CheckBox_RF(DisplayString.showstr.GetString("rstr_tblock_register_mode"))
            {
                Prop_Content = new PropDef_ValueType_CheckBox()
                {
                    IsChecked = false,
                    IsEnabled = false
                }
            });
        }

        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }

        /// <summary>
        /// If saving throws, the exception is logged and false is returned instead of being passed
        /// to the caller.
        /// </summary>
        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                _save_Props_to_CollectionData(); //BaseCollection物件
            }
            catch (Exception ex)
            {
                ret = false;
                GeLog._LogLog(ex);
            }

            return ret;
        }

        public override bool _Update()
        {
            GeLog._LogLog(ToString() + "  _UpdataValue ");

            bool ret = _UpdateRf();

            return ret;
        }

        /// <summary>
        /// True only when Prop_Value is exactly 1; 0 or any other value gives false, so the initial
        /// true is always overwritten.
        /// </summary>
        public bool If_Regist_Mode
        {
            get
            {
                bool ifreg = true;

                if (CheckBox_List[0].Prop_Value == 1)
                {
                    ifreg = true;
                }
                else
                {
                    ifreg = false;
                }

                return ifreg;
            }
        }

        /// <summary>
        /// 此function除DataRecord以外主要的目的是用來判讀註冊階段狀態
        /// TAB3.IfRegiMode 是註冊模式判讀依照，數值為真即在註冊模式
        /// </summary>
        public override bool _UpdateRf()
        {

            bool ret = true;
            try
            {
                // Loading must come first so that the copy into the second box and TAB.IfRegiMode
                // use the freshly read values rather than the previous ones.
                _update_Value_from_CollectionData_to_Props();
                CheckBox_List[0].Prop_Content.IsEnabled = true;
                CheckBox_List[1].Prop_Content.IsChecked = CheckBox_List[0].Prop_Content.IsChecked;
                // Each update resets both read flags to false.
                IfRegistModeHaveBeenRead = false;
                TAB.IfRegiModeRead = false;
                // TAB.IfRegiMode is the shared value that _TellIfNormalMode negates.
                TAB.IfRegiMode = If_Regist_Mode;
            }
            catch (Exception ex)
            {
                // If loading throws, the later steps are skipped, so TAB.IfRegiMode and the read
                // flags keep their previous values and false is returned.
                GeLog._LogLog(ex);
                ret = false;
            }

            return ret;
        }


        /// <summary>
        /// Only the two boxes change; TAB.IfRegiMode is not touched and nothing is saved, so
        /// _TellIfNormalMode keeps its previous answer.
        /// </summary>
        public void _ForceChangeDisplayModeToRegi()
        {

            CheckBox_List[0].Prop_Content.IsChecked = true;
            CheckBox_List[1].Prop_Content.IsChecked = true;


        }


        public Boolean _TellIfNormalMode()
        {
            Boolean ret;

            if ((!CheckBox_List[0].Prop_Content.IsChecked)
                   &&
                   (!CheckBox_List[1].Prop_Content.IsChecked))
            {
                ret = true;

            }
            else
            {
                ret = false;
            }
            // The returned value is the negation of TAB.IfRegiMode; for example, after an update
            // that read a Prop_Value of 1 this returns false.
            ret = !(TAB.IfRegiMode);
            return ret;
        }

        /// <summary>
        /// Within this class it is only ever assigned false, by _UpdateRf.
        /// </summary>
        public bool IfRegistModeHaveBeenRead { get; set; }
    }
}
