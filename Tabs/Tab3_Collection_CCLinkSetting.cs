/*
 * Builds a CC-Link settings tab as a set of combo-box properties and converts between what the
 * user picks and the values kept in the collection data. _defineMembers creates every combo in a
 * fixed order, records each one's position in an index field, and collects the combos to be shown.
 * Saving turns the shown index_action_mode_disp choice into the stored action mode and, through
 * four eight-entry lookup tables, into version, cyclic, have-num and connection-point values; it
 * also turns the shown station choice into the stored station number. Loading reverses only those
 * two mappings. Before a write, a rule check can reject the station choice and show a message, and
 * clearing resets every shown combo to no selection.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Quabelix.ToolKits;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using static Quabelix.LanguageResource.DisplayString;
using System.Windows.Input;
using Quabelix.Props;

namespace Quabelix.Tabs
{
    public class Tab3_Collection_CCLinkSetting
        : PropCollection_ComboBox_RF, ICanCheckRule, ICanClearAllData
    {
        #region field
        /// <summary>
        /// Each index_ field holds the position its combo got in MemberList during _defineMembers,
        /// and is then used to reach that combo through ComboBox_List; until _defineMembers runs
        /// they are all 0.
        /// </summary>
        private int index_action_mode_disp;             //  コンボボックスに表示する基幹局局番        <Incremant by 1>
        private int index_action_mode;                  //  基幹局局番                                <Incremant by 1>
        private int index_cclink_version;               //  CC-Link Ver                               <No change>
        private int index_cyclic;                       //  サイクリック点数の上限            …4局
        private int index_have_num;                     //  リモートI/O点数の従属3/4切り替え…8局
        private int index_rxry;                         //  (RX/RY) 割当40点（デフォルト）       …4局        <No change>
        private int index_rw;                           //  (RWر / RWw) 割当点数の上限        …4局        <No change>

        private int index_commu_speed;                  //  通信速度                                  <No change>
        private int index_station_num;                  //  局数                                      <Disp局番 -1>
        private int index_station_num_disp;             //  コンボボックスに表示する局番
        private int index_nums_of_connection_points;    //  接続点数
        private int index_nums_of_connection_points_cclink;    //  接続点数cclink
        #endregion field
        public override string ToString() { return "Collection cclink Setting TAB3"; }

        public override string Collection_Name { get { return "CCLink Setting"; } }
        /// <summary>
        /// A new two-entry list of localized labels, for the save-all and default buttons, is built
        /// on every read.
        /// </summary>
        public override List<string> NameList
        {
            get {
                var r_list = new List<string>();
                r_list.Add(showstr.GetString("rstr_btn_save_all"));
                r_list.Add(showstr.GetString("rstr_btn_default"));
                return r_list;
            }
        }

      

        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define cc-link setting.");
            //【基幹局局番】コンボボックス
            index_action_mode_disp = MemberList.Count;
            // MemberList.Count is read before the Add, so it equals the new combo's position,
            // which the loop below uses with ComboBox_List to fill the empty option list.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_action_mode"))
            {  Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() } });
            // Shown choices "1" to "8" sit at option indexes 0 to 7, so _SaveRf stores index + 1
            // as the action mode and uses the same index as the row in its eight-entry tables.
            for (int index = 1; index < 9; index++) {
                ComboBox_List[index_action_mode_disp].Prop_Content.Options.Add(index.ToString());
            }
            //【基幹局局番】
            index_action_mode = MemberList.Count;
            // This stored action-mode combo offers "1" to "255" and is left out of the display
            // list; _SaveRf writes its value and _UpdateRf reads it back.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_action_mode"), 5, 3, 0, 7) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() } });
            for (int index = 1; index < 256; index++)
            {
                ComboBox_List[index_action_mode].Prop_Content.Options.Add(index.ToString());
            }
            //【CC-Linkバージョン】 
            index_cclink_version = MemberList.Count;
            // The three options are the same localized string, and _SaveRf takes this combo's
            // value from versionOptions, not from the option picked here.
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_version"), 5, 1, 0, 3)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string> 
                        {
                             showstr.GetString("rstr_combo_version_2_00"),  ///..1 CCLINK2.00 
                             showstr.GetString("rstr_combo_version_2_00"),  ///..2 CCLINK2.00
                             showstr.GetString("rstr_combo_version_2_00"),  ///..3 CCLINK2.00
                        }
                    }
                }
            );
            //【サイクリック点数の上限】
            index_cyclic = MemberList.Count;
            // Options run from "0" to "255", 256 entries; the saved value comes from
            // cyclicOptions.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_cyclic"), 5, 0, 0, 3) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() } });
            for (int index = 0; index < 256; index++)
            {
                ComboBox_List[index_cyclic].Prop_Content.Options.Add(index.ToString());
            }
            //【リモートI/O点数の従属3/4切り替え】
            index_have_num = MemberList.Count;
            // The texts "1" to "4" appear twice; _checkIfStationNumberOver switches on the option
            // index (0 to 7), not the text, and the saved value comes from numOptions.
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_have_num"), 5, 1, 4, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string> 
                        {
                             "1",
                             "2",
                             "3",
                             "4",
                             "1",
                             "2",
                             "3",
                             "4"
                             
                        }
                    }
                }
            );
            //【(RX/RY) 割当点数】
            index_rxry = MemberList.Count;
            // _SaveRf assigns no value to this combo, nor to the rw and communication-speed combos
            // that follow.
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_rxry"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string> 
                        {
                             showstr.GetString("rstr_combo_rxry_32bits"), 
                             showstr.GetString("rstr_combo_rxry_64bits"),
                             showstr.GetString("rstr_combo_rxry_96bits"),
                             showstr.GetString("rstr_combo_rxry_128bits"),
                             showstr.GetString("rstr_combo_rxry_128bits"),
                             showstr.GetString("rstr_combo_rxry_384bits"),
                             showstr.GetString("rstr_combo_rxry_640bits"),
                             showstr.GetString("rstr_combo_rxry_896bits"),
                        }
                    }
                }
            );
            //【(RWر / RWw) 割当点数】
            index_rw = MemberList.Count;
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_rw"))
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string> 
                        {
                             showstr.GetString("rstr_combo_rw_4words"), 
                             showstr.GetString("rstr_combo_rw_8words"),
                             showstr.GetString("rstr_combo_rw_12words"),
                             showstr.GetString("rstr_combo_rw_16words"),
                             showstr.GetString("rstr_combo_rw_32words"),
                             showstr.GetString("rstr_combo_rw_64words"),
                             showstr.GetString("rstr_combo_rw_96words"),
                             showstr.GetString("rstr_combo_rw_128words"),
                        }
                    }
                }
            );
            //【通信速度】
            index_commu_speed = MemberList.Count;
            // Each of the five labels joins a localized rate string with a separate kbps or Mbps
            // unit string.
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_commu_speed"), 5, 0, 4, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string> 
                        {
                             showstr.GetString("rstr_combo_speed_156kbps")+showstr.GetString("rstr_combo_speed_kbps"), 
                             showstr.GetString("rstr_combo_speed_625kbps")+showstr.GetString("rstr_combo_speed_kbps"),
                             showstr.GetString("rstr_combo_speed_2_5Mbps")+showstr.GetString("rstr_combo_mpbs"),
                             showstr.GetString("rstr_combo_speed_5Mbps")+showstr.GetString("rstr_combo_mpbs"),
                             showstr.GetString("rstr_combo_speed_10Mbps")+showstr.GetString("rstr_combo_mpbs"),
                        }
                    }
                }
            );
            //【局数】
            index_station_num_disp = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_station_num")) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() } });
            // Shown stations "1" to "64" are indexes 0 to 63; _SaveRf stores index + 1, so index
            // 24 becomes station 25.
            for (int index = 1; index < 65; index++)
            {
                ComboBox_List[index_station_num_disp].Prop_Content.Options.Add(index.ToString());
            }
            index_station_num = MemberList.Count;
            // The stored station combo offers "1" to "255" and, like the stored action mode, is
            // not shown.
            MemberList.Add(new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_cclink_station_num"), 5, 2, 0, 7) { Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() } });
            for (int index = 1; index < 256; index++)
            {
                ComboBox_List[index_station_num].Prop_Content.Options.Add(index.ToString());
            }

            //【接続ポイント】
            index_nums_of_connection_points = MemberList.Count;
            // Options "0" to "4"; the saved value comes from connectPoints.
            MemberList.Add(
                new Prop_ComboBox_RF(showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string> 
                        {
                             "0", 
                             "1", 
                             "2",
                             "3",
                             "4",
                        }
                    }
                }
            );



            // The stored action-mode and station combos are left out, so they are never shown or
            // cleared and only follow the two display combos through save and update.
            Combo_Display_Index_List = new List<int>()
            {
                index_action_mode_disp,
                index_cclink_version,
                index_cyclic,
                index_have_num,
                index_rxry,
                index_rw,
                index_commu_speed,
                index_station_num_disp,
                index_nums_of_connection_points,
            };
            
            Combo_Display_List = new List<Prop_ComboBox>();
            // The shown combos are copied in the same order as the index list.
            _add_items_to_displaylist(Combo_Display_Index_List, Combo_Display_List);
        }
        /// <summary>
        /// 要顯示的物件都寫到這裡
        /// </summary>
        public List<Prop_ComboBox> Combo_Display_List { get; set; }
        /// <summary>
        /// 要顯示的物件都寫到這裡 在MST時候專用
        /// </summary>
        public List<Prop_ComboBox> Combo_Display_List_Mst { get; set; }
        /// <summary>
        /// 定義要顯示的物件的index
        /// </summary>
        public List<int> Combo_Display_Index_List;
        /// <summary>
        /// Items are appended in index-list order; an index outside ComboBox_List throws.
        /// </summary>
        private void _add_items_to_displaylist(List<int> index_list, List<Prop_ComboBox> display_list)
        {
            foreach (var item in index_list) { display_list.Add(ComboBox_List[item]); }
        }

        ////////////////////////////////////////////////////////
        //  CC-Link Ver 対応表                                  //
        private List<byte> versionOptions
            = new List<byte>() { 1, 1, 2, 2, 2, 2, 2, 2 };
        //  サイクリック点数の上限 対応表                   //
        private List<byte> cyclicOptions
            = new List<byte>() { 1, 1, 8, 8, 8, 8, 8, 8 };
        //  リモートI/O点数の従属3/4切り替え 対応表           //
        private List<byte> numOptions
            = new List<byte>() { 2, 4, 2, 4, 2, 4, 4, 4 };
        //  接続数点   対応表           //
        private List<byte> connectPoints
            = new List<byte>() { 1, 1, 1, 1, 2, 2, 3, 4 };

        public override bool _Save() {
            GeLog._LogLog(ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }

        public override bool _SaveRf()
        {

            var r = true;
            try
            {
                // All rows below are picked by the shown action-mode index; for index 4 (shown
                // "5") the action mode becomes 5, the version 2, the cyclic value 8, have-num 2
                // and connection points 2.
                ComboBox_List[index_action_mode].Prop_Value = (byte)(ComboBox_List[index_action_mode_disp].Prop_Content.IndexNow + 1);
                // With no selection (IndexNow -1, as after _ClearAll) this table lookup throws;
                // the catch returns false, the action mode already holds 0, and the collection
                // data is not written.
                ComboBox_List[index_cclink_version].Prop_Value = versionOptions[ComboBox_List[index_action_mode_disp].Prop_Content.IndexNow];
                ComboBox_List[index_cyclic].Prop_Value = cyclicOptions[ComboBox_List[index_action_mode_disp].Prop_Content.IndexNow];
                ComboBox_List[index_have_num].Prop_Value = numOptions[ComboBox_List[index_action_mode_disp].Prop_Content.IndexNow];
                // A shown station index of 63 stores 64.
                ComboBox_List[index_station_num].Prop_Value 
                    = (byte)(ComboBox_List[index_station_num_disp].Prop_Content.IndexNow + 1);
                ComboBox_List[index_nums_of_connection_points].Prop_Value = connectPoints[ComboBox_List[index_action_mode_disp].Prop_Content.IndexNow];
                // This is reached only if every assignment above succeeded, so a failed mapping
                // leaves the collection data unchanged.
                _save_Props_to_CollectionData();
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                r = false;
            }

            return r;
        }

       
        //// 反向更新主畫面的數值
        public override bool _Update() {
            // Logs, then hands the work to _UpdateRf and returns its result.
            GeLog._LogLog(ToString() + "  _UpdataValue ");
            bool ret = _UpdateRf();
            return ret;
        }
        //// 反向更新主畫面的數值
        public override bool _UpdateRf()
        {
            var r = true;
            // Props are refreshed from the collection data first, so the display indexes below
            // come from the freshly loaded numbers; a stored 0 gives IndexNow -1, the no-selection
            // state.
            _update_Value_from_CollectionData_to_Props();
            try
            {
                ComboBox_List[index_station_num_disp].Prop_Content.IndexNow = ComboBox_List[index_station_num].Prop_Value - 1;
                ComboBox_List[index_action_mode_disp].Prop_Content.IndexNow = ComboBox_List[index_action_mode].Prop_Value - 1;
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }

            // The result is true even when the mapping above threw; the error is only logged.
            return r;
        }

        private bool if_mst;
        private bool if_slv;
        /// <summary>
        /// Both flags are stored as passed, with no check that only one of them is set.
        /// </summary>
        public void _Tell_Mst_Or_Slave(bool mst, bool slv) {
            GeLog._LogLog(ToString() + "  _Tell_Mst_Or_Slave ");
            if_mst = mst;
            if_slv = slv;
        }


        // 這個情況下不會做任何處理
        public bool _CheckRule_Read(bool ret) {

            // Reading is never blocked, whatever ret holds.
            return true;
        }


        /// <summary>
        /// The station check runs only when earlier rules passed; a false ret is returned
        /// unchanged, and the wait cursor is shown only while the check runs.
        /// </summary>
        public bool _CheckRule_Write(bool ret) {
            //錯誤局数：25⇒49局も共有
            if (ret) {
                MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Wait); 
                ret = _checkIfStationNumberOver(ret);
                MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            }
            return ret;
        }

        #region private function

        private bool _checkIfStationNumberOver(bool ret)
        {
            if(ret)
            {
                // NodeNum is the shown station's option index, 0 to 63 for stations 1 to 64, or -1
                // when nothing is chosen.
                int NodeNum = ComboBox_List[index_station_num_disp].Prop_Content.IndexNow;
                // Have-num indexes 1 to 4 each set an upper limit on NodeNum; for index 4 the
                // limit is 62, so shown station 64 (index 63) is rejected.
                switch (ComboBox_List[index_have_num].Prop_Content.IndexNow)
                {
                    case (1):
                    {
                        // Every case also rejects a missing station (-1) with the same message.
                        if (NodeNum > 65 || NodeNum == -1)
                        {
                            _Give_Message(MessageTypes.CCLinkStationNumOverSize);
                            ret = false;
                        }
                        break;
                    }
                    case(2):
                    {
                        if (NodeNum > 64 || NodeNum == -1)
                        {
                            _Give_Message(MessageTypes.CCLinkStationNumOverSize);
                            ret = false;
                        }
                        break;
                    }
                    case(3):
                    {
                        if (NodeNum > 63 || NodeNum == -1)
                        {
                            _Give_Message(MessageTypes.CCLinkStationNumOverSize);
                            ret = false;
                        }
                        break;
                    }
                    case(4):
                    {
                        if (NodeNum > 62 || NodeNum == -1)
                        {
                            _Give_Message(MessageTypes.CCLinkStationNumOverSize);
                            ret = false;
                        }
                        break;
                    }
                    // Have_num index 0 and indexes 5 to 7 pass unless a selection is missing. A
                    // missing selection (-1) is rejected with a message.
                    default:
                    {
                        if (NodeNum == -1 || ComboBox_List[index_have_num].Prop_Content.IndexNow == -1)
                        {
                            _Give_Message(MessageTypes.CCLinkStationNumOverSize);
                            ret = false;
                        }
                        break;
                    }
                }
            }
            return ret;
        }
        #endregion private function

        #region enum

        /// <summary>
        /// The arrow cursor is restored first, so the wait cursor set in _CheckRule_Write is not
        /// left showing while the modal box is open.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            GeLog._LogLog(ToString() + "  _Give_Message ");
            // The int is cast back to MessageTypes; only CCLinkStationNumOverSize shows a box, and
            // any other value returns without a message.
            switch ((MessageTypes)sn)
            {
                case MessageTypes.CCLinkStationNumOverSize:
                    System.Windows.MessageBox.Show(showstr.GetString("rstr_message_cclink_stationnum_need_select_a_value"));
                    break;
                default:
                    return;
            }
        }
        /// <summary>
        /// Typed wrapper that passes the enum's integer value to _GiveMessage.
        /// </summary>
        public void _Give_Message(MessageTypes mt) { _GiveMessage((int)mt); }

        /// <summary>
        /// The single member has the value 0, which _GiveMessage receives as its int argument.
        /// </summary>
        public enum MessageTypes
        {
            CCLinkStationNumOverSize,
        }

        #endregion enum

        #region ICanClearAllData 成員

        /// <summary>
        /// Each shown combo is set to -1, meaning no selection, while the stored action-mode and
        /// station combos keep their values; until the user picks again, _checkIfStationNumberOver
        /// rejects a write and _SaveRf returns false.
        /// </summary>
        public void _ClearAll()
        {
            foreach (var item in Combo_Display_Index_List)
            {
                ComboBox_List[item].Prop_Content.IndexNow = -1;
            }
        }
        #endregion
    }//end class
}//end namespace
