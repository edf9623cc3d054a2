/*
 * Reads CC-Link status for a master or slave module into text properties for the info tab.
 * _defineMembers adds raw DEC2TXT items and display items that start with the
 * rstr_tbox_pleaseupdate text, recording each item's position. _Tell_Mst_Or_Slave sets the role
 * flags that _Update uses to pick commands: both roles read input and output points, and only the
 * master then reads the live slave count and five CC-Link parameters, advancing the progress bar
 * after each step. _UpdataLostSlaves later joins the live count with a registered count passed in
 * by the caller. _Save sends nothing.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.LanguageResource;
using Quabelix.Props;
using Quabelix.TCPCommand;
using Quabelix.ToolKits;
namespace Quabelix.Tabs {
    /// <summary>
    /// The role flags must be set through _Tell_Mst_Or_Slave before _Update, or no command is sent.
    /// </summary>
    public class Tab1_Collection_UInfo_CCLink_AddCom : PropCollection_Text, IUseProgressBar, INeedToKnowMstOrSlv {

        // progress reporting
        String progresspassword;
        /// <summary>
        /// Both stay unset until _Init_Progress_Bar gets a non-null bar; until then _updatepb does
        /// nothing. The password is handed back on each progress update.
        /// </summary>
        Tool_ProgressBar progressbar = null;

        // 某些text的显示控制
        public List<int> Prop_Display_Index_List_Mst;
        
        // indexs under cclink  5
        int index_in_points;
        /// <summary>
        /// These fields hold positions in MemberList set by _defineMembers, and the class uses the
        /// same numbers to index Text_List.
        /// </summary>
        int index_out_points;
        int index_slvlost_display;      // 在线从站/总从站
        int index_slvliv_display;           // 总在线从站
        /// <summary>
        /// index_slvliv holds the raw live count that NumOfLivingSlaves returns and
        /// _get_lost_slaves formats; its _display twin is what the page shows.
        /// </summary>
        int index_slvliv;
        int index_slvlost;
        int index_station_num;
        int index_commu_speed_display;
        int index_cclink_version;
        int index_cyclic;

        int index_have_num;     // 可连站数     
        int index_commu_speed;
        int index_cclink_version_display;
        int index_cyclic_display;
        int index_have_num_display;    // 可连站数     

        /// <summary>
        /// Both start false; with both false, _Update sends no command and still returns true. If
        /// both are true, the master branch wins in _get_in_out_points.
        /// </summary>
        bool if_mst = false;
        bool if_slv = false;

        public override string Collection_Name {
            get { return "Collection Infomation Addcom CCLink"; }
        }

        protected void _updatepb(){
            // Called once after each step of _Update, so a master update advances the bar three
            // times and a slave update once.
            if (progressbar != null) {
                progressbar._Update_Progress(progresspassword);
            }
        }

        public void _Init_Progress_Bar(Tool_ProgressBar tpb, String p) {
            // A null bar is ignored, keeping any earlier bar and password.
            if (tpb != null) {
                this.progressbar = tpb;
                this.progresspassword = p;
            }
        }

        /// <summary>
        /// Each index is read from MemberList.Count just before its Add, so the order of these adds
        /// fixes every index. Starting from an empty list, index_slvliv is 0, index_in_points 4,
        /// index_station_num 6 and index_cyclic 14, for 15 items.
        /// </summary>
        protected override void _defineMembers() {
            // 从站在线数
            index_slvliv = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_slv_living"), PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            // 从站在线数 (用来显示)
            index_slvliv_display = MemberList.Count;
            // The display item starts as the rstr_tbox_pleaseupdate text; _get_lost_slaves
            // compares against that text to tell whether a live count has been fetched.
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_slv_living"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"), PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            // 在线从站/总从站
            index_slvlost = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_slv_online_all"), PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            // 在线从站/总从站(用来显示)
            index_slvlost_display = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_slv_online_all"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"), PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            // 主站输入点数
            index_in_points = MemberList.Count;
            // Input and output points get a fresh DEC2TXT content; _get_in_out_points fills their
            // values and then doubles them.
            this.MemberList.Add(new Prop_Text_RF("inp", 4, 1, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) {
                Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT),
            });

            // 主站输出点数
            index_out_points = MemberList.Count;
            this.MemberList.Add(new Prop_Text_RF("outp", 4, 2, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) {
                Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT),
            });

            // 站数   
            index_station_num = MemberList.Count;
            // Station number has no raw twin: _get_station_num writes its Text directly, and this
            // item itself goes into the display list.
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_station_num"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"), PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            // 通信速度
            index_commu_speed_display = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_commu_speed"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"), PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            index_commu_speed = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_commu_speed"), PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            // CCLink 版本  
            index_cclink_version_display = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_version"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"), PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            index_cclink_version = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_version"), PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            // 可连接站数
            index_have_num_display = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_have_num"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"), PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            index_have_num = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_have_num"), PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            // 循环传送倍率
            index_cyclic_display = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"), PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            index_cyclic = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic"), PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));


            // 决定text在哪一页显示
            Prop_Display_Index_List_Mst = new List<int>() {
                index_slvliv_display,  // Display
                index_slvlost_display, // Display
                index_station_num,
                index_commu_speed_display,
                index_cclink_version_display,
                index_have_num_display ,
                index_cyclic_display
            };
            ///////////////// 显示处理
            // CCLink转换  用作显示
            Text_Display_List_Mst = new List<Prop_Text>();
            // Adds the Text_List items at these seven indexes, in this order, to
            // Text_Display_List_Mst, leaving the raw items out.
            _add_items_to_displaylist(Prop_Display_Index_List_Mst,Text_Display_List_Mst);
          
        }

        /// <summary>
        /// Replaced by a new list each time _defineMembers runs.
        /// </summary>
        public List<Prop_Text> Text_Display_List_Mst { get; set; }
        private void _add_items_to_displaylist(List<int> index_list, List<Prop_Text>display_list){
            // No range check: an index beyond Text_List throws here.
            foreach (int indx in index_list) {
                display_list.Add(Text_List[indx]);
            }
        }

        public void _Tell_Mst_Or_Slave(bool mst, bool slv) {
            // The flags are read at the next _Update, so calling this again changes which commands
            // the following update sends.
            GeLog._LogLog(this.ToString() + "  _Tell_Mst_Or_Slave ");
            if_mst = mst;
            if_slv = slv;
        }

        public int Master_Input_Number {
            // After a successful update, this is the device value already doubled by
            // _get_in_out_points.
            get { return Text_List[index_in_points].Prop_Value; }
        }

        public int Master_Output_Number {
            get { return Text_List[index_out_points].Prop_Value; }
        }

        public int NumOfLivingSlaves {
            get { 
                return Text_List[index_slvliv].Prop_Value; 
            }
        }

        public override bool _Save() {
            // Nothing is sent; saving always reports success.
            return true;
        }

        public override bool _Update() {
            // ret is passed through the steps: _get_in_out_points and _get_cclink do nothing when
            // given false, while _get_live_slaves hands the flag on to its command.
            bool ret = true;
            ret = _get_in_out_points(ret);       // 主站输入输出 2个点数
            _updatepb();
            // Only the master reads live slaves and CC-Link parameters; a slave stops after the
            // points step.
            if (if_mst) {
                ret = _get_live_slaves(ret);     // 在线从站数(只有主站需要)
                _updatepb();
                ret = _get_cclink(ret);          // CCLink  这里涉及太多cmd但是forpc没多少参数，所以单独列出来
                _updatepb();
            }
            return ret;
        }
        
        public override bool _Update(bool flag) {
            return base._Update(flag);
        }

        private delegate void Updata_Display_Of_Slaves_Handler();
        internal bool _UpdataLostSlaves(int slaveregisted_from_tree_tunnel, bool ret) {
            // The registered count comes from the caller, and the incoming ret is returned
            // unchanged. With 3 live slaves and 5 registered, the display reads "3 / 5" followed
            // by the rstr_tbox_tais text.
            _get_lost_slaves(slaveregisted_from_tree_tunnel, ret);
            return ret;
        }

        // 0 主站输入 输出
        private bool _get_in_out_points(bool ret) {
            if (ret) {
                try { 
                    // Each command gets the target item as both its input and its output list, and
                    // the doubling below reads the result back from that same item.
                    if (if_mst) { 
                        Cmd1_01 cmd1_01 = new Cmd1_01();
                        ret = cmd1_01._DoCmd(ret, new List<object> { Text_List[index_in_points] }, new List<object> { Text_List[index_in_points] });
                        // The output call gets the input call's result, so a failure there carries
                        // false onward and the doubling is skipped.
                        ret = cmd1_01._DoCmd(ret, new List<object> { Text_List[index_out_points] }, new List<object> { Text_List[index_out_points] });
                    }  else if (if_slv) { 
                        Cmd3_01 cmd3_01 = new Cmd3_01();
                        ret = cmd3_01._DoCmd(ret, new List<object> { Text_List[index_in_points] }, new List<object> { Text_List[index_in_points] });
                        ret = cmd3_01._DoCmd(ret, new List<object> { Text_List[index_out_points] }, new List<object> { Text_List[index_out_points] });
                    }
                    // 点数*2
                    if (ret && (if_mst || if_slv)) {
                        // A reported 8 becomes 16. The byte cast wraps values above 127 under
                        // default unchecked arithmetic, so 130 would store 4.
                        this.Text_List[index_in_points].Prop_Value = (byte)(Text_List[index_in_points].Prop_Value * 2);
                        this.Text_List[index_out_points].Prop_Value = (byte)(Text_List[index_out_points].Prop_Value * 2);
                    }
                }
                catch (Exception e) {
                    // Any exception is logged and turns the result to false for the steps after
                    // it.
                    GeLog._LogLog(e);
                    ret = false;
                }
            }
            return ret;
        }

        // 1 在线从站数
        private bool _get_live_slaves(bool ret) {
            Cmd1_03 cmd = new Cmd1_03();
            List<object> list1 = new List<object>();
            // No input list is given; the reply lands in list1.
            ret = cmd._DoCmd(ret, null, list1); // do
            if (ret) {
                try {
                    // The first reply element is unboxed as int and cut to a byte, so 300 would
                    // store 44; a boxed value of another type throws InvalidCastException, which
                    // is only logged here, and ret stays true.
                    Text_List[index_slvliv].Prop_Value = (byte)(int)list1[0];
                    // Copying the formatted text also replaces the please-update text on the
                    // display item, and that replacement is what lets _get_lost_slaves fill in its
                    // ratio.
                    Text_List[index_slvliv_display].Text = Text_List[index_slvliv].Text;
                } catch (Exception e) {
                    GeLog._LogLog(e);
                }
                
            } else {
                // On failure the item keeps its old value and false is returned, so _get_cclink is
                // skipped.
                GeLog._LogLog("no data" + this.ToString(), GeLog.LogLevels.PredefinedError);
            }
            return ret;
        }

        // 3 cclink
        private bool _get_cclink(bool ret) {
            // Five reads run in a fixed order. Only _get_station_num keeps its command's result;
            // the four after it ignore theirs and return the flag they were given, so their
            // failures show only as exceptions, such as an empty reply making intlist[0] throw.
            if (ret) {
                try {
                    if (if_mst) {
                        // 站数
                        ret = _get_station_num(ret);  // 只有主站才具有
                        // 通信速度
                        ret = _get_commu_speed(ret);
                        // 版本
                        ret = _get_cclink_version(ret);
                        // 可连站数
                        ret = _get_have_num(ret);
                        // 循环传送倍率
                        ret = _get_cyclic(ret);
                    }
                } 
                catch (Exception e) {
                    // An exception in any reader is logged, the result becomes false, and the
                    // readers after it are skipped.
                    GeLog._LogLog(e);
                    ret = false;
                }
            }
            return ret;
        }

        // station num
        private bool _get_station_num(bool ret) {
            // Each reply element is unboxed as byte, so a boxed value of another type throws
            // InvalidCastException; only the first byte is used.
            Tcp4008_1 cmd = new Tcp4008_1();
            List<object> tmplist = new List<object>();
            List<byte> intlist = new List<byte>();
            ret = cmd._DoCmd(ret, null, tmplist);

            for (int i = 0; i < tmplist.Count; i++) {
                intlist.Add((byte)tmplist[i]);
            }

            // An empty reply throws here and is caught in _get_cclink; the value goes straight to
            // Text with no raw copy.
            Text_List[index_station_num].Text = intlist[0].ToString();
            return ret;
        }

        // 通信速度
        private bool _get_commu_speed(bool ret) {

            Tcp3102_1 cmd = new Tcp3102_1();
            List<object> tmplist = new List<object>();
            List<byte> intlist = new List<byte>();
            // The command's result is discarded; the method returns the ret it was given.
            cmd._DoCmd(ret, null, tmplist);

            for (int i = 0; i < tmplist.Count; i++) {
                intlist.Add((byte)tmplist[i]);
            }

            Text_List[index_commu_speed].Prop_Value = intlist[0];

            // Codes 0 to 4 pick a speed text plus its unit text; code 2, for example, gives the
            // rstr_combo_speed_2_5Mbps text followed by the rstr_combo_mpbs text. Any other code
            // leaves the display text as it was, such as the please-update text.
            switch (Text_List[index_commu_speed].Prop_Value) {
                case 0:
                    Text_List[index_commu_speed_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_speed_156kbps") + DisplayString.showstr.GetString("rstr_combo_speed_kbps");
                    break;
                case 1:
                    Text_List[index_commu_speed_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_speed_625kbps") + DisplayString.showstr.GetString("rstr_combo_speed_kbps");
                    break;
                case 2:
                    string str_2_5M = DisplayString.showstr.GetString("rstr_combo_speed_2_5Mbps");
                    string str_unit = DisplayString.showstr.GetString("rstr_combo_mpbs");
                    string str_2_5M_unit = str_2_5M + str_unit;
                    Text_List[index_commu_speed_display].Prop_Content.Text = str_2_5M_unit;
                    break;
                case 3:
                    Text_List[index_commu_speed_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_speed_5Mbps") + DisplayString.showstr.GetString("rstr_combo_mpbs");
                    break;
                case 4:
                    Text_List[index_commu_speed_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_speed_10Mbps") + DisplayString.showstr.GetString("rstr_combo_mpbs");
                    break;
                default:
                    break;
            }

            return ret;
        }

        // cclink版本
        private bool _get_cclink_version(bool ret) {
            Tcp4005_1 cmd = new Tcp4005_1();
            List<object> tmplist = new List<object>();
            List<byte> intlist = new List<byte>();
            cmd._DoCmd(ret, null, tmplist);

            for (int i = 0; i < tmplist.Count; i++) {
                intlist.Add((byte)tmplist[i]);
            }

            Text_List[index_cclink_version].Prop_Value = intlist[0];

            // Only 1 picks the rstr_combo_version_1_10 text; every other value, 0 included, shows
            // the rstr_combo_version_2_00 text.
            if (Text_List[index_cclink_version].Prop_Value == 1) {
                Text_List[index_cclink_version_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_version_1_10");
            } else {
                Text_List[index_cclink_version_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_combo_version_2_00");
            }

            return ret;
        }

        // get have connected num
        private bool _get_have_num(bool ret) {
            Tcp4006_1 cmd = new Tcp4006_1();
            List<object> tmplist = new List<object>();
            List<byte> intlist = new List<byte>();
            cmd._DoCmd(ret, null, tmplist);

            for (int i = 0; i < tmplist.Count; i++) {
                intlist.Add((byte)tmplist[i]);
            }

            Text_List[index_have_num].Prop_Value = intlist[0];

            // The count is followed by the station text, so 42 shows as "42" plus the
            // rstr_tblock_tab1_cclink_station text.
            Text_List[index_have_num_display].Prop_Content.Text = Text_List[index_have_num].Prop_Value.ToString() + DisplayString.showstr.GetString("rstr_tblock_tab1_cclink_station");

            return ret;
        }

        // get cyclic value
        private bool _get_cyclic(bool ret) {
            Tcp4007_1 cmd = new Tcp4007_1();
            List<object> tmplist = new List<object>();
            List<byte> intlist = new List<byte>();
            cmd._DoCmd(ret, null, tmplist);

            for (int i = 0; i < tmplist.Count; i++) {
                intlist.Add((byte)tmplist[i]);
            }

            Text_List[index_cyclic].Prop_Value = intlist[0];

            // Only 1, 2, 4 and 8 have texts; 3 and any other value leave the display text
            // unchanged.
            switch (Text_List[index_cyclic].Prop_Value) {

                case 1:
                    Text_List[index_cyclic_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic_1times") + DisplayString.showstr.GetString("rstr_tblock_times");
                    break;
                case 2:
                    Text_List[index_cyclic_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic2times") + DisplayString.showstr.GetString("rstr_tblock_times");
                    break;
                case 4:
                    Text_List[index_cyclic_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic_4times") + DisplayString.showstr.GetString("rstr_tblock_times");
                    break;
                case 8:
                    Text_List[index_cyclic_display].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_cclink_cyclic_8times") + DisplayString.showstr.GetString("rstr_tblock_times");
                    break;
                case 3:
                    break;
                default:
                    break;
            }

            return ret;
        }

        private void _get_lost_slaves(int slaveregisted_from_tree_tunnel,  bool ret) {  // 在线从站  / 从tree注册到tunnel中的站数
            if (ret) {
                // The comparison uses a fresh lookup of the rstr_tbox_pleaseupdate text, so the
                // ratio is written only after _get_live_slaves has replaced that text; when ret is
                // false nothing changes.
                if (this.Text_List[index_slvliv_display].Text != DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")) {
                    Text_List[index_slvlost_display].Text = Text_List[index_slvliv].Text + " / " + slaveregisted_from_tree_tunnel.ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tais");
                }
            }
        }
    }
}
