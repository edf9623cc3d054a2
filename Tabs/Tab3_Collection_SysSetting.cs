/*
 * Holds one combo box of 256 options and moves its selection between the props and the collection
 * data. _Save and _Update go straight to their RF variants, which only copy props to collection
 * data or back and turn any exception into a logged false result. _ClearAll blanks the combo to no
 * selection. Combo_Display_Index_List and Combo_Display_List are built together in _defineMembers,
 * so both exist only after members are defined.
 */
using System;
using System.Collections.Generic;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.ToolKits;
using static Quabelix.LanguageResource.DisplayString;

namespace Quabelix.Tabs
{
    /// <summary>
    /// System settings of masters that are not CC-Link: the FTP address number. It is not kept in
    /// the RF blocks; Tab3_TAB_SysSet reads and writes it through add-commands (Cmd1_54 / Cmd1_55),
    /// one byte whose value is the combo index.
    /// </summary>
    public class Tab3_Collection_SysSetting : PropCollection_ComboBox_RF, ICanClearAllData
    {
        public override string ToString()
        {
            return "Collection system Setting TAB3";
        }

        public override string Collection_Name
        {
            get { return "System Setting"; }
        }

        public override List<string> NameList
        {
            get
            {
                List<string> name_ls = new List<string>();
                name_ls.Add(showstr.GetString("rstr_btn_save_all"));
                name_ls.Add(showstr.GetString("rstr_btn_default"));
                return name_ls;
            }
        }

        /// <summary>
        /// Position of the FTP combo, taken from MemberList.Count just before the Add, so it stays
        /// correct if the base class added members first; it is used as the index into
        /// ComboBox_List.
        /// </summary>
        int index_ftpaddress;

        public List<int> Combo_Display_Index_List;
        public List<Prop_ComboBox> Combo_Display_List { get; set; }

        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define system setting.");

            // Block 0: no RF storage. One option per byte value, so the index read is the number.
            index_ftpaddress = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_ftpaddress"))
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() },
            });
            // Option i is the label followed by i, for i from 0 to 255, so IndexNow 37 stands for
            // byte 37; removing or reordering options would break that index-equals-value mapping.
            for (int i = 0; i < 256; i++)
            {
                ComboBox_List[index_ftpaddress].Prop_Content.Options.Add(showstr.GetString("rstr_combo_ftpaddressno") + i.ToString());
            }

            // The indexes listed here decide what the view shows and what _ClearAll resets.
            Combo_Display_Index_List = new List<int>() { index_ftpaddress };
            Combo_Display_List = new List<Prop_ComboBox>();
            foreach (int i in Combo_Display_Index_List)
            {
                Combo_Display_List.Add(ComboBox_List[i]);
            }
        }

        public Prop_ComboBox FTPAddress
        {
            get { return ComboBox_List[index_ftpaddress]; }
            set { ComboBox_List[index_ftpaddress] = value; }
        }

        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");
            return _SaveRf();
        }

        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                // Exceptions from the copy are logged, not thrown, so the caller only sees false.
                _save_Props_to_CollectionData();
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        public override bool _Update()
        {
            GeLog._LogLog(ToString() + "  _UpdataValue ");
            return _UpdateRf();
        }

        public override bool _UpdateRf()
        {
            bool ret = true;
            try
            {
                // Same pattern as _SaveRf: failures are logged and reported as false.
                _update_Value_from_CollectionData_to_Props();
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        public void _ClearAll()
        {
            foreach (int i in Combo_Display_Index_List)
            {
                // IndexNow -1 leaves no option selected, rather than selecting address 0.
                ComboBox_List[i].Prop_Content.IndexNow = -1;
            }
        }
    }
}
