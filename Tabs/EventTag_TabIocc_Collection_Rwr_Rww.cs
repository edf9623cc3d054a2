/*
 * Reads device data through an NFC dongle or TCP commands and turns it into display text and rows
 * for WPF tabs. EventTag builds a tag string in one of two ways: from a TCP reply cut at its first
 * zero byte, or from fifteen ASCII text slots filled by a handheld command. It publishes the
 * result through the change-notified TagEvent property. TabIocc_Collection_Rwr, started by
 * _UpdateTunnel, opens the dongle and checks whether the unit is a master. It then reads the unit
 * ID, diagnose mode, diagnose length and diagnose bytes into shared fields in a fixed order,
 * builds display_list from them and copies it into RwrList on the window's dispatcher.
 * TabIocc_Collection_Rww runs the same open, ID read and close steps but shows only one header
 * row, and both collection classes need _TransWindowSource called before an update can reach the
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

using System.Windows.Resources;

using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;
using System.Collections.ObjectModel;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.MasterSlave;
using Quabelix.DataAdapter;

using System.Security.Cryptography;
using Quabelix.TCPCommand;

namespace Quabelix.Tabs
{
    // Enemy Setting下のEventTagのデータを扱う
    public class EventTag : PropCollection_Text
    {
        /// <summary>
        /// Backing value for TagEvent. It starts as a localized prompt and is replaced by every
        /// TagEvent assignment, including the empty string written at the start of each read.
        /// </summary>
        private String text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate");

        public override String Collection_Name { get { return "Event Tag"; } }

        /// <summary>
        /// Reading returns the localized tag label, a colon and the stored text, so a stored "ABC"
        /// reads back as label + " : ABC". Setting stores the raw value only and raises the change
        /// notice.
        /// </summary>
        public String TagEvent { 
            get { return DisplayString.showstr.GetString("rstr_slv_tbl_tag") + " : " + text; }
            set { text = value;  OnPropertyChanged("TagEvent"); }
        }


        protected override void _defineMembers()
        {
            // Fifteen ASCII text slots are added first, with the loop index as the only varying
            // argument; _readTagDo and _readTagDo2 join them in this order.
            for (int p = 0; p < 15; ++p)
            {
                MemberList.Add(new Prop_Text_RF("tags", 3, 0 + p, 0, 7, PropDef_ValueType_Text.CONV_TYPES.ASCII));
            }
            // The plain text member must stay last, because both read methods cast
            // MemberList[Count - 1] to IText and write the joined tag into it.
            MemberList.Add(new Prop_Text("TAG"));
        }

        /// <summary>
        /// Dispatches on the command-type string. Only "newtcpcmd" and "oldhandheld" read anything;
        /// "newhandheld", "nosupport" and any other string leave the result empty. The selected
        /// channel is passed through, and if ret is false on entry no command runs.
        /// </summary>
        public String _GetTag(bool ret , String cmdtype , byte selech)
        {
            String tag_txt = "";
            if (ret)
            {
                switch (cmdtype)
                {
                    case "newtcpcmd":
                        tag_txt = _get_tag_tcp(ret, selech);
                        break;
                    case "newhandheld":
                        break;
                    case "oldhandheld":
                        tag_txt = _get_tag_handheld(ret, selech);
                        break;
                    case "nosupport":
                        // Only clears the local flag; the caller still receives an empty string,
                        // since the return value is the text alone.
                        ret = false;
                        break;

                } // Swith(cmdtype);
            }
            // Written whatever the branch, so an unsupported or failed read leaves TagEvent
            // showing the label with empty text.
            TagEvent = tag_txt;
            return tag_txt;


        }

        /// <summary>
        /// Reads the tag over TCP and returns it as ASCII text, or an empty string when ret is
        /// false, the command fails or the reply is empty.
        /// </summary>
        private String _get_tag_tcp(bool ret  , byte seledch)
        {
            String tagtxt = "";
            if (ret)
            {
                List<Object> recvlist = new List<Object>();
                List<Byte> taglist = new List<byte>();

                recvlist.Clear();
                taglist.Clear();

                // Channel 0 uses the command with no arguments; any other channel is sent as the
                // single argument of the channel-specific command.
                if (seledch == 0)
                {
                    Tcp0005_1 mem_cmd = new Tcp0005_1();
                    ret = mem_cmd._DoCmd(ret, null, recvlist);
                }
                else
                {
                    ret = new Tcp0005_1_S()._DoCmd(ret ,new List<Object>{ seledch} , recvlist);
                }


                if (ret && recvlist.Count > 0)
                {
                    // Each reply item is unboxed as a byte, so the command must place boxed bytes
                    // in recvlist. Collection stops at the first zero byte, treating it as the end
                    // of the text: replies 0x41, 0x42, 0x00, 0x43 give "AB".
                    foreach(var t1 in recvlist){
                        if((byte)t1 > 0){
                            taglist.Add((byte)t1);
                        }else{
                            break;
                        }
                    }
                    // 格納できたら
                    tagtxt = Encoding.ASCII.GetString(taglist.ToArray() );
                }
              // recvlist.Count > 0
            }
            return tagtxt;
        }




        /// <summary>
        /// Reads the tag through the handheld commands, with channel 0 choosing Cmd1_01All and any
        /// other channel Cmd2_01All. ret is passed by reference only into the helpers, so a failure
        /// reaches this method's caller only as an empty string.
        /// </summary>
        private String _get_tag_handheld(bool ret , byte seledch)
        {
            String tagstr = "";
            if (ret)
            {
                if (seledch == 0)
                {
                    Cmd1_01All memget_cmd = new Cmd1_01All();
                    tagstr = _readTagDo(memget_cmd, ref ret);
                }
                else
                {
                    Cmd2_01All memget_cmd = new Cmd2_01All();
                    tagstr = _readTagDo2(memget_cmd, seledch , ref ret);
                }
            }
            
            return tagstr;
        }
    

        /// <summary>
        /// Copies the bytes into an array and decodes them with ASCIIEncoding, which turns each
        /// byte above 0x7F into '?'. Unlike the TCP path, it does not stop at a zero byte.
        /// </summary>
        private String _get_tag_acs( List<Byte> taglist)
        {
            String tagstr = "";
            Byte[] recvbytearray = new Byte[taglist.Count];
            for (int i = 0; i < taglist.Count; ++i)
            {
                recvbytearray[i] = taglist[i];
            }
            ASCIIEncoding g = new ASCIIEncoding();
            tagstr = g.GetString(recvbytearray);

            return tagstr;

        }

        /// <summary>
        /// Runs cmd with MemberList as both the request and the reply list, then joins the Text of
        /// every slot whose Prop_Value is nonzero, skipping zero slots rather than stopping at
        /// them. The joined text goes into the last member and into TagEvent, and the backing text
        /// is returned; after a failed command or an exception it stays the empty string set at the
        /// start.
        /// </summary>
        private String _readTagDo(AddCommand.AddCmd cmd, ref bool ret)
        {
            // Clearing first makes a failed read return an empty string instead of the previous
            // tag or the initial prompt.
            TagEvent = "";
            if(ret)
            {
                StringBuilder showtabstr = new StringBuilder();
                try
                {

                    ret = cmd._DoCmd(ret, this.MemberList, this.MemberList);

                    int i = 0;
                    if (ret)
                    {
                        foreach (Object o in this.MemberList)
                        {
                            if (o is Prop_Text_RF)
                            {
                                Prop_Text_RF _again1 = (Prop_Text_RF)o;
                                if (_again1.Prop_Value != 0)
                                {
                                    showtabstr.Append(_again1.Text);
                                }
                            }
                            ++i;
                        }
                        ToolKits.DebugKits._DummyMethod(i);

                        Quabelix.BasicDef.IText showtagtext = (Quabelix.BasicDef.IText)MemberList[MemberList.Count - 1];
                        showtagtext.Text = showtabstr.ToString();
                        TagEvent = showtagtext.Text;
                    }
                    else
                    {
                    }


                }
                catch (Exception e)
                {
                    // An exception, including a failed cast of the last member to IText, is logged
                    // and turned into ret = false rather than passed on.
                    GeLog._LogLog(e);
                    ret = false;
                }
            } 
            return text;

        }
   
        /// <summary>
        /// Same flow as _readTagDo, but the request list is a copy of MemberList with the channel
        /// inserted at index 0 as a boxed int, while replies still land in MemberList itself.
        /// </summary>
        private String _readTagDo2(AddCommand.AddCmd cmd , byte seledch,  ref bool ret)
        {

            TagEvent = "";
            if (ret)
            {
                StringBuilder showtabstr = new StringBuilder();
                try
                {
                    int ss = seledch;
                    // A copy is made so the inserted channel never enters MemberList, whose last
                    // entry must remain the IText member.
                    List<object> tempobj = new List<object>(this.MemberList);
                    tempobj.Insert(0, ss);

                    ret = cmd._DoCmd(ret, tempobj, this.MemberList);

                    
                    
                    if (ret)
                    {
                        foreach (Object o in this.MemberList)
                        {
                            if (o is Prop_Text_RF)
                            {
                                Prop_Text_RF _again1 = (Prop_Text_RF)o;
                                if (_again1.Prop_Value != 0)
                                {
                                    showtabstr.Append(_again1.Text);
                                }
                            }
                        }
                        IText showtagtext = (IText)MemberList[MemberList.Count - 1];
                        showtagtext.Text = showtabstr.ToString();
                        TagEvent = showtagtext.Text;
                    }
                    else
                    {
                    }


                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                    ret = false;
                }
            }
            return text;
        }


        #region IUpdatebale


        /// <summary>
        /// Reports success without sending any command.
        /// </summary>
        public override Boolean _Update()
        {
            return true;
        }

        #endregion IUpdatebale

    }



    // Wireless setting のタブのData表示を管理する
    public class TabIocc_Collection_Rwr : DataAdapter.DataAdapter_NFC, INeedToKnowSourceWindow
    {
        #region param

        /// <summary>
        /// Window whose dispatcher rebuilds RwrList; set through _TransWindowSource and needed
        /// before a successful update reaches the screen.
        /// </summary>
        private Window windowSource;

        /// <summary>
        /// True only when the last check_if_master parsed a channel value of 254. It is reset to
        /// false at the start of each update, and while it is false no diagnose data is read and
        /// display_list stays empty.
        /// </summary>
        public Boolean if_master = false;

        /// <summary>
        /// Channel value parsed from the device by check_if_master.
        /// </summary>
        public int wsc = 0;

        /// <summary>
        /// Set when any of the four Cmd1_07 values is nonzero; it then forces the low bit of the
        /// first Cmd1_09 byte to 1.
        /// </summary>
        public Boolean error_flag = false;
        public ObservableCollection<RxRyRw> RwrList = new ObservableCollection<RxRyRw>();
        /// <summary>
        /// Shared holder for the unit ID, diagnose mode, maximum slave number and diagnose length,
        /// filled step by step during one update.
        /// </summary>
        private MasterSlave.TabIoccMaster mastr = new TabIoccMaster();

        /// <summary>
        /// Number of diagnose_list bytes to turn into rows: 4 when a diagnose mode is set, plus 3 *
        /// DiagnoseLength in Advance mode.
        /// </summary>
        private int sys_diagnose_size = 0;
        /// <summary>
        /// Diagnose bytes in read order: the Cmd1_06 data, then DiagnoseLength bytes each from
        /// Cmd1_08, Cmd1_09 and Cmd1_10. _update_rwrlist_data reads them in low/high pairs
        /// according to this layout.
        /// </summary>
        public List<byte> diagnose_list = new List<byte>();
        /// <summary>
        /// Rows built before the dispatcher call and copied into RwrList by it.
        /// </summary>
        public List<RxRyRw> display_list = new List<RxRyRw>();

        #endregion param

        // Windowソースを与えると，表示を更新するメソッドを用意し、
        // NFCドングルからデータを抜くコマンドがサクセスしたら始まるようにしているコマンドです。
        // 表示を更新する。
        private delegate void Updata_Wirelessloglist_Handler();

        #region コンストラクタ

        public TabIocc_Collection_Rwr()
        {
            GeLog._LogLog(ToString() + " initialazing Base Function.");
        }
        #endregion コンストラクタ



        #region トランスレーター
        /// <summary>
        /// 追加処理のトランスレーターを提供する
        /// もし、NFCの更新が必要なタブなら、NFC専門Commandを使って、教えてください。
        /// </summary>
        public void _TransWindowSource(Window winin)
        {
            windowSource = winin;
        }

        #endregion トランスレーター



        #region NFCドングル関係


        // TabIoccの更新一連の処理はここから始まるのです。
        public Boolean _UpdateTunnel(Boolean ret)
        {
            // Returns false at once if ret is false on entry; otherwise returns the result of the
            // full NFC read.
            ret = _update_rwr_list(ret);
            return ret;
        }

        /// <summary>
        /// Opens the dongle, resets all per-update state, then runs the reads in order: master
        /// check, unit ID, diagnose mode, diagnose length and diagnose data. Each read takes the
        /// previous ret, so a failure carries to the end. The rows are built whatever the outcome,
        /// but only a fully successful run pushes them to the screen.
        /// </summary>
        private Boolean _update_rwr_list(Boolean ret)
        {
            if (ret)
            {
                Cmd1_01All memget_cmd = new Cmd1_01All();
                ret = memget_cmd._MakeNfcReady();   // NFCドンル・クラスの初期化を行う
                if (ret)
                {

                    if_master = false;

                    // A failed or non-master check leaves if_master false, which empties the row
                    // list and skips the diagnose reads.
                    check_if_master(true);

                    // These resets keep data from an earlier update out, since the diagnose
                    // helpers only append to diagnose_list and add to sys_diagnose_size.
                    diagnose_list.Clear();
                    sys_diagnose_size = 0;
                    wsc = 0;
                    error_flag = false;
                    // None is also the mode that stays in place when the device reports a mode
                    // index other than 0, 1 or 2.
                    mastr.MasterDiagMode = Master.MasterDiagModes.None;
                    mastr.MasterMaxSlaveNum = 0;
                    display_list.Clear();
                    {

                        ret = get_pid(ret, mastr);
                        _updatepb();
                        // The order matters: get_diaglen sets the DiagnoseLength that the diagnose
                        // reads use as their request size, and get_sys_diagnose_size checks the
                        // mode set here.
                        ret = get_masterdiagmode(ret, mastr);
                        _updatepb();

                        ret = get_diaglen(ret, mastr);
                        _updatepb();

                        ret = get_sys_diagnose_size(ret, mastr);
                        _updatepb();
                        
                        display_list.Clear();

                        _update_rwrlist_data();
                        _updatepb();

                        if (ret)
                        {
                            _refresh_rwrlist(mastr, windowSource);

                        }// 最後に，ユーザ画面に反映させるためのメソッドである

                    }
                }

                // Closed whether or not _MakeNfcReady succeeded or any read failed.
                memget_cmd._CloseNFC();


            } // if (ret)


            return ret;
        }


        // Windowソースが入る
        private void _refresh_rwrlist(TabIoccMaster mastr, Window wd)   // ここにマスター情報が入る
        {
            GeLog._LogLog(ToString() + @"TabIocc try to update  display after NFC success.");
            // Invoke runs the copy synchronously on the window's dispatcher thread, so RwrList is
            // changed only on that thread and this call returns after the copy is done.
            wd.Dispatcher.Invoke((Delegate)new TabIocc_Collection_Rwr.Updata_Wirelessloglist_Handler(_update_rwrlist_invoker), new object[0]);
        }

        /// <summary>
        /// Replaces the contents of RwrList with display_list. An exception is logged and can leave
        /// RwrList partly filled.
        /// </summary>
        private void _update_rwrlist_invoker()
        {
            try
            {
                RwrList.Clear();
                foreach (RxRyRw _adrow in display_list)
                {
                    RwrList.Add(_adrow);
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
            }
        }

        /// <summary>
        /// Builds display_list only when the unit is a master: a header row with ADD 0 and zero
        /// data, then, if a diagnose mode is set, one row per byte pair of diagnose_list up to
        /// sys_diagnose_size.
        /// </summary>
        private void _update_rwrlist_data()
        {
            Boolean if_2_show = if_master;
            display_list.Clear();


            int i = 0;

            if (if_2_show)
            {
                display_list.Add( new RxRyRw()
                {
                    ADD = "0",
                    WSCH = "--",
                    PID = mastr.UnitId,
                    DATA_BYTE = "0x0000",
                    DATA_BIT = "00000000 00000000",
                    DS = "-"
                });
                if (mastr.MasterDiagMode != Master.MasterDiagModes.None) 
                {
                    int rwrloop_dict = 1; 
                    
                    // Each pass takes byte i as low and byte i + 1 as high, and the position of i
                    // picks the label (L = DiagnoseLength). Below 4 is system diagnose, below 4 +
                    // L connection info, below 4 + 2L slave diagnose, and the rest registration.
                    // With L = 2 in Advance mode and four Cmd1_06 bytes, the size is 10, giving
                    // ADD 1 and 2 as system data, 3 as connection, 4 as diagnose and 5 as
                    // registration.
                    for (i = 0; i < sys_diagnose_size; i += 2)
                    {
                        int j = i + 1;

                        if (i < 4)
                        {
                            // Together the two tests reduce to j < diagnose_list.Count, so a pair
                            // missing its high byte gives no row.
                            if (!(i > diagnose_list.Count) && !(j >= diagnose_list.Count))
                            {

                                display_list.Add( new RxRyRw()
                                {
                                    ADD = rwrloop_dict.ToString(),
                                    WSCH = "--",
                                    PID = mastr.UnitId,
                                    DATA_BYTE = int_2_word(diagnose_list[i], diagnose_list[j]),
                                    DATA_BIT = int_2_bin(diagnose_list[i], diagnose_list[j]),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_sysdiagdata")
                                });


                            }  // i j
                        }
                        else if (i < (4 + mastr.DiagnoseLength))
                        {
                            if (!(i > diagnose_list.Count) && !(j >= diagnose_list.Count))
                            {
                                
                                display_list.Add( new RxRyRw()
                                {
                                    ADD = rwrloop_dict.ToString(),
                                    WSCH = "--",
                                    PID = mastr.UnitId,
                                    DATA_BYTE = int_2_word(diagnose_list[i], diagnose_list[j]),
                                    DATA_BIT = int_2_bin(diagnose_list[i], diagnose_list[j]),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_slvconninfo")
                                });
                                
                            }  // i j
                        }
                        else if (i < (4 + mastr.DiagnoseLength * 2))
                        {
                            if (!(i > diagnose_list.Count) && !(j >= diagnose_list.Count))
                            {
                                
                                display_list.Add( new RxRyRw()
                                {
                                    ADD = rwrloop_dict.ToString(),
                                    WSCH = "--",
                                    PID = mastr.UnitId,
                                    DATA_BYTE = int_2_word(diagnose_list[i], diagnose_list[j]),
                                    DATA_BIT = int_2_bin(diagnose_list[i], diagnose_list[j]),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_slvdiaginfo")
                                });
                                
                            }
                        }
                        else
                        {
                            if (!(i > diagnose_list.Count) && !(j >= diagnose_list.Count))
                            {

                                display_list.Add( new RxRyRw()
                                {
                                    ADD = rwrloop_dict.ToString(),
                                    WSCH = "--",
                                    PID = mastr.UnitId,
                                    DATA_BYTE = int_2_word(diagnose_list[i], diagnose_list[j]),
                                    DATA_BIT = int_2_bin(diagnose_list[i], diagnose_list[j]),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_slvregiinfo")
                                });
                               
                            }
                        }

                        // j is reused here only to step the row number. It grows on every pass, so
                        // a skipped pair still consumes an ADD number.
                        j = rwrloop_dict;
                        rwrloop_dict = j + 1;
                    }
                    _updatepb();
                }  // rwrlist generate forloop
            }
            else // show or not
            { 

            }
        }

        #endregion NFCドングル関係

		#region コマンド関係

        /// <summary>
        /// Reads four ID slots converted from hex to text, joins them in slot order and stores the
        /// result in mastr.UnitId. The incoming ret is handed to _DoCmd rather than tested here,
        /// and any exception yields false.
        /// </summary>
        private Boolean get_pid(Boolean ret, TabIoccMaster mastr)
        {
            Cmd1_01All memget_cmd = new Cmd1_01All();
            List<object> showtag1 = new List<object>();

            try
            {
                for (int i = 0; i < 4; ++i)
                {
                    showtag1.Add(new Prop_Text_RF("ids", 1, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
                }
                showtag1.Add(new Prop_Text("ids"));
                StringBuilder showtabstr = new StringBuilder();
               
                    ret = memget_cmd._DoCmd(ret, showtag1, showtag1);

                    if (ret)
                    {
                        foreach (Object o in showtag1)
                        {
                            if (o is Prop_Text_RF)
                            {
                                Prop_Text_RF _again1 = (Prop_Text_RF)o;
                                showtabstr.Append(_again1.Text);
                            }
                        }
                        // The fifth, plain text member receives the joined ID before it is copied
                        // to the master holder.
                        IText showtagtext = (IText)showtag1[showtag1.Count - 1];
                        showtagtext.Text = showtabstr.ToString();
                        mastr.UnitId = showtagtext.Text;
                    }
                    else
                    {
                        ret = false;
                    }

            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }

            ToolKits.DebugKits._DummyMethod();

            return ret;
        }


        /// <summary>
        /// Reads the master diagnose mode through a three-option combo member and maps index 0, 1,
        /// 2 to None, Simple and Advance; any other index leaves the mode unchanged. The option
        /// strings are localized labels only, and the mapping uses Prop_Value alone.
        /// </summary>
        private Boolean get_masterdiagmode(Boolean ret, TabIoccMaster mastr)
        {

            Prop_ComboBox_RF _mstr_mode_combo = new Prop_ComboBox_RF
            ( DisplayString.showstr.GetString("rstr_tblock_diagnose"),4,3,4,5
            ){
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string> { 
                DisplayString.showstr.GetString("rstr_combo_no_diagnose"),
                DisplayString.showstr.GetString("rstr_combo_simple_diagnose"),
                DisplayString.showstr.GetString("rstr_combo_advance_diagnose")
                }}};
            Prop_ComboBox_RF masterdiagnosecombo = _mstr_mode_combo;
            {
                Cmd1_01 memget_cmd = new Cmd1_01();
                memget_cmd._MakeNfcReady();

                ret = memget_cmd._DoCmd(ret, new List<Object> { masterdiagnosecombo }, new List<Object> { masterdiagnosecombo });
            }

            if ( ret)
            {
                switch (masterdiagnosecombo.Prop_Value)
                {
                    case 0:
                        mastr.MasterDiagMode = Master.MasterDiagModes.None;
                        break;
                    case 1:
                        mastr.MasterDiagMode = Master.MasterDiagModes.Simple;
                        break;
                    case 2:
                        mastr.MasterDiagMode = Master.MasterDiagModes.Advance;
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }//get_masterdigmode


        /// <summary>
        /// Turns the connection-points index from the device into MasterMaxSlaveNum and
        /// DiagnoseLength. Index 0 gives -1 and 0, and each index k from 1 to 4 doubles 16 k - 1
        /// times: k = 3 gives 64, so MasterMaxSlaveNum is 63 and DiagnoseLength 64 / 8 = 8. Index 5
        /// matches the option "4" and sets 4 and 2, overriding the computed 255 and 32.
        /// </summary>
        private Boolean get_diaglen(Boolean ret, TabIoccMaster mastr)
        {
            if (ret)
            {
                Cmd1_01 memget_cmd = new Cmd1_01();
                Prop_ComboBox_RF diagnose_lenth_COMBO; 
                
                {
                    Prop_ComboBox_RF _n_o_of_conc_points_combobox = new Prop_ComboBox_RF
                    (DisplayString.showstr.GetString("rstr_tblock_nums_of_connection_points"),4,4, 0, 7
                    ){
                        Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string> { "0", "15", "31", "63", "127", "4" } }
                    };
                    diagnose_lenth_COMBO = _n_o_of_conc_points_combobox;
                }

                ret = memget_cmd._DoCmd(ret, 
                    new List<Object> { diagnose_lenth_COMBO }, 
                    new List<Object> { diagnose_lenth_COMBO});

                if (ret)
                {
                    int mymaxslavenum;
                    if (diagnose_lenth_COMBO.Prop_Value == 0)
                    {
                        mymaxslavenum = 0;
                    }
                    else
                    {
                        mymaxslavenum = 16;
                    }
                    try
				    {
                        // A negative index skips the loop and is treated like 1, giving 15 and 2;
                        // indexes above 5 keep doubling.
                        for (int i = 1; i < diagnose_lenth_COMBO.Prop_Value; ++i)
                        {
                            mymaxslavenum *= 2;
                        }
                    }
                    catch (Exception e)
                    {
                        GeLog._LogLog(e);
                    }
                    mastr.MasterMaxSlaveNum = mymaxslavenum - 1;
                    // One diagnose byte for every eight of the MasterMaxSlaveNum + 1 slots, so 15
                    // gives 2 and 127 gives 16.
                    mastr.DiagnoseLength = (mastr.MasterMaxSlaveNum + 1) / 8;
                    if (diagnose_lenth_COMBO.Prop_Value == 5)
                    {
                        mastr.MasterMaxSlaveNum = 4;
                        mastr.DiagnoseLength = 2;
                    }
                }
            
            }
            return ret;
        }


        /// <summary>
        /// Runs only for a master: it collects the Cmd1_06 data, then the three per-slave blocks
        /// through read_diag_detail, appending all of them to diagnose_list. On success
        /// sys_diagnose_size becomes 4 for Simple and 4 + 3 * DiagnoseLength for Advance, e.g. 4 +
        /// 3 * 8 = 28 for length 8. For mode None it stays 0, and for a non-master ret is returned
        /// unchanged.
        /// </summary>
        private Boolean get_sys_diagnose_size(Boolean ret, TabIoccMaster mastr)
        {
            if (if_master)
            {
                sys_diagnose_size = 0;
                {
                    Cmd1_06 memget_cmd = new Cmd1_06();

                    List<Object> _lastdiagnoselist = new List<Object>();
                    ret = memget_cmd._DoCmd(ret, null, _lastdiagnoselist);
                    if (ret)
                    {
                        // Each value goes through Convert.ToByte, so a value outside 0..255 throws
                        // OverflowException, and that exception leaves this method.
                        foreach (int i in memget_cmd.LastDiagnoseData)
                        {
                            Object j = i;
                            diagnose_list.Add(Convert.ToByte(j));
                        }

                        if (mastr.MasterDiagMode != Master.MasterDiagModes.None) { sys_diagnose_size += 4; }
                    }
                }


                // Runs even when the mode is None, so the per-slave bytes are still appended
                // although no rows are built from them.
                ret = read_diag_detail(ret, mastr);
                if (mastr.MasterDiagMode == Master.MasterDiagModes.Advance & ret)
                {
                    sys_diagnose_size += (mastr.DiagnoseLength * 3);

                }//sys_diagnose_size                                             
            }
            
            return ret;
        }


        /// <summary>
        /// Appends three blocks of DiagnoseLength bytes to diagnose_list, each requested with the
        /// length as argument: Cmd1_08 data, Cmd1_09 data with the error bit merged in, and Cmd1_10
        /// data. Cmd1_07 runs in between and sets error_flag, and each later step runs only if ret
        /// is still true.
        /// </summary>
        private Boolean read_diag_detail(Boolean ret , TabIoccMaster mastr)
        {
            List<Object> erlist = new List<object>();

            {
                Cmd1_08 memget_cmd = new Cmd1_08();
                ret = memget_cmd._DoCmd(ret,new List<Object>{ mastr.DiagnoseLength}, erlist);
            }


            if(ret)
            {
                try
                {
                    // A reply shorter than DiagnoseLength throws at the first missing index. The
                    // bytes already appended stay, and ret remains true.
                    for (int i = 0; i < mastr.DiagnoseLength; ++i)
                    {
                        diagnose_list.Add((byte)erlist[i]);
                    }
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                }
            }

            if (ret)
            {
                {
                    Cmd1_07 memget_cmd = new Cmd1_07();
                    List<Object> ucdel = new List<object>();
                    error_flag = false;
                    ret = memget_cmd._DoCmd(ret, null, ucdel);
                    if (ret)
                    {
                        // With bool operands & evaluates all four tests. error_flag ends true if
                        // any of the first four reply values is nonzero, and the reply must hold
                        // at least four items.
                        if ((Convert.ToByte(ucdel[0]) == 0) &
                            (Convert.ToByte(ucdel[1]) == 0) &
                            (Convert.ToByte(ucdel[2]) == 0) &
                            (Convert.ToByte(ucdel[3]) == 0))
                        {
                            error_flag = false;
                        }
                        else { error_flag = true; }
                    }
                    

                    Cmd1_09 memget_cmd_2 = new Cmd1_09();
                    List<Object> slavelistadres = new List<object>();

                    ret = memget_cmd_2._DoCmd(ret , new List<Object>{ mastr.DiagnoseLength } , slavelistadres);
                    if(ret &&　(slavelistadres.Count != 0))
                    {
                        try
                        {
                            // With error_flag set, bit 0 of the first byte is forced on: 0x04
                            // becomes 0x05 and 0x05 stays 0x05. The remaining DiagnoseLength - 1
                            // bytes are copied as they are.
                            if (error_flag)
                            {
                                diagnose_list.Add((byte)((byte)slavelistadres[0] | (byte)0x01));
                            }
                            else if ( !error_flag)
                            {
                                diagnose_list.Add((byte)slavelistadres[0]);
                            }
                            else
                            { 
                                
                            }
                            for (int i = 1; i < mastr.DiagnoseLength; ++i)
                            {
                                diagnose_list.Add((byte)slavelistadres[i]);
                            }
                        }
                        catch (Exception e)
                        {
                            // Unlike the Cmd1_08 and Cmd1_10 copies, a failure here clears ret,
                            // which stops the Cmd1_10 read.
                            ret = false;
                            GeLog._LogLog(e);
                        }
                    }


                if (ret)
                {
                    Cmd1_10 memget_cmd_3 = new Cmd1_10();
                    List<Object> slavelistreg = new List<object>();

                    ret = memget_cmd_3._DoCmd(ret ,  new List<Object>{ mastr.DiagnoseLength} , slavelistreg);
                    
                    if (ret)
                    {
                        try
                        {
                            for (int i = 0; i < mastr.DiagnoseLength; ++i)
                            {
                                diagnose_list.Add((byte)slavelistreg[i]);
                            }
                        }
                        catch (Exception e)
                        {
                            GeLog._LogLog(e);
                        }     
                    }
                } //if (ret)
                }
            }
            return ret;
        }


        #endregion コマンド関係


        #region メソッド

        /// <summary>
        /// Combines the two bytes little-endian and formats the value as 0x plus four uppercase hex
        /// digits, padding with zeros. Low 0x0A with high 0x00 gives "0x000A"; low 0x34 with high
        /// 0x12 gives "0x1234".
        /// </summary>
        private String int_2_word(byte low , byte high)
        {
            int i = (high << 8) | low;
            String dat_2_store = "0x";
            

            if(i < 0x0010 )
            {
                dat_2_store = dat_2_store.Insert(dat_2_store.Length, "000");
                dat_2_store = dat_2_store.Insert(dat_2_store.Length, Convert.ToString(i, 16).ToUpper());
            }
            else if (i < 0x0100)
            {
                dat_2_store = dat_2_store.Insert(dat_2_store.Length, "00");
                dat_2_store = dat_2_store.Insert(dat_2_store.Length, Convert.ToString(i, 16).ToUpper());
            }
            else if (i < 0x1000)
            {
                dat_2_store = dat_2_store.Insert(dat_2_store.Length, "0");
                dat_2_store = dat_2_store.Insert(dat_2_store.Length, Convert.ToString(i, 16).ToUpper());            
            }
            else
            {
                dat_2_store = dat_2_store.Insert(dat_2_store.Length, Convert.ToString(i, 16).ToUpper());
            }

            return dat_2_store;
        }

        /// <summary>
        /// Writes the same 16-bit value as binary, high byte first, with a space between the bytes.
        /// It builds the low eight bits right to left, then either eight more bits for values above
        /// 255 or a fixed "00000000 " prefix. Low 0x05 with high 0x01 is 261 and gives "00000001
        /// 00000101"; low 0x05 with high 0x00 gives "00000000 00000101".
        /// </summary>
        private String int_2_bin(byte low, byte high)
        {

            int i = (high << 8) | low;
            String dat_2_store;
            int last = i % 2;
            dat_2_store = last.ToString();
            int before = i / 2;
            try
            {
                // Two bytes never exceed 65535, so this test always passes for values built above.
                if (i < 65536)
                {
                    for (int j = 0; j < 7; ++j)
                    {
                        dat_2_store = dat_2_store.Insert(0, (before % 2).ToString());
                        before = before / 2;
                    }
                    if (i > 255)
                    {
                        dat_2_store = dat_2_store.Insert(0, " ");

                        for (int j = 0; j < 8; ++j)
                        {
                            dat_2_store = dat_2_store.Insert(0, (before % 2).ToString());
                            before = before / 2;
                        }
                    }
                    else
                    {
                        dat_2_store = dat_2_store.Insert(0, "00000000 ");
                    }
                }
                else
                {

                }
            }
            catch(Exception e)
            {
                GeLog._LogLog(e);
                
            }
            return dat_2_store;
        }
        
        /// <summary>
        /// Reads the channel slot as decimal text, parses it into wsc and sets if_master only when
        /// the value is 254, so "254" marks a master and "12" does not. Text that does not parse
        /// shows an error box and returns false, leaving if_master as it was.
        /// </summary>
        private Boolean check_if_master(Boolean result)
        {

            if (result)
            {

                Cmd1_01All memget_cmd = new Cmd1_01All();
                List<object> productids = new List<object>();

                productids.Add(new Prop_Text_RF("wsc", 2, 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

               

                productids.Add(new Prop_Text("wsc"));

                StringBuilder showtabstr = new StringBuilder();
                try
                {
                    result = memget_cmd._DoCmd(result, productids, productids);

                    if (result)
                    {
                        foreach (Object o in productids)
                        {
                            if (o is Prop_Text_RF)
                            {
                                Prop_Text_RF _again1 = (Prop_Text_RF)o;
                                showtabstr.Append(_again1.Text);
                            }
                        }
                        result = int.TryParse(showtabstr.ToString(), out wsc);
                        if( result == false)
                        {   
                            _Give_Message(MessageTypes.rstr_tab2_erronchnl);
                        }  
                        else
                        {
                            if (wsc == 254) { if_master = true; } else { if_master = false; }
                        }
                    }
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                    result = false;
                }

            }


            return result;
        }
        #endregion メソッド


        #region 表示関係

        /// <summary>
        /// The member name matches the resource key whose text _GiveMessage shows for it.
        /// </summary>
        public enum MessageTypes
        {
             rstr_tab2_erronchnl
        }

        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }

        /// <summary>
        /// Logs the call and sets the cursor back to the arrow before the message box appears; an
        /// int with no matching member shows nothing.
        /// </summary>
        public  void _GiveMessage(int sn)
        {
            GeLog._LogLog(ToString() + "  _Give_Message ");
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);

            MessageTypes _enum = (MessageTypes)sn;
            switch (_enum)
            {
                case MessageTypes.rstr_tab2_erronchnl:
                    {
                        MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erronchnl"));
                        break;
                    }
                default:
                    {

                        break;

                    }

            }

        }
        #endregion 表示関係
    }


    // TabIoccの書込み設定の更新tunnelを，NFCドングル叩いたあとも，中央表示させないためのクラス。
    // TabIocc_Collection_Rwrクラスをコピーして，名前とか換えるだけのクラス
    public class TabIocc_Collection_Rww : Quabelix.BasicDef.INeedToKnowSourceWindow
    {
        #region param

        private Window windowSource;

        /// <summary>
        /// Rows shown on the write-setting tab; after each successful update it holds exactly one
        /// header row.
        /// </summary>
        public ObservableCollection<RxRyRw> RwwList = new ObservableCollection<RxRyRw>();
        /// <summary>
        /// Only UnitId of this holder is filled, by get_pid.
        /// </summary>
        private MasterSlave.TabIoccMaster mastr = new TabIoccMaster();


        #endregion param

        // Windowソースを与えると，表示を更新するメソッドを用意し、
        // NFCドングルからデータを抜くコマンドがサクセスしたら始まるようにしているコマンドです。
        // 表示を更新する。
        private delegate void Updata_Wirelessloglist_Handler();

        #region コンストラクタ

        public TabIocc_Collection_Rww()
        {
            GeLog._LogLog(ToString() + " initialazing Base Function.");
        }
        #endregion コンストラクタ



        #region トランスレーター
        /// <summary>
        /// 追加処理のトランスレーターを提供する
        /// もし、NFCの更新が必要なタブなら、NFC専門Commandを使って、教えてください。
        /// </summary>
        public void _TransWindowSource(Window winin)
        {
            windowSource = winin;
        }

        #endregion トランスレーター



        #region NFCドングル関係


        /// <summary>
        /// Returns ret unchanged when it is false on entry; otherwise returns the result of opening
        /// the dongle and reading the unit ID.
        /// </summary>
        public Boolean _UpdateTunnel(Boolean ret)
        {

            ret = _update_rww_list(ret);
            return ret;
        }

        /// <summary>
        /// Same open, read and close sequence as the Rwr update, but without the master check or
        /// any diagnose reads. The dongle is closed even when opening it fails.
        /// </summary>
        private Boolean _update_rww_list(Boolean ret)
        {
            if (ret)
            {
                Cmd1_01All memget_cmd = new Cmd1_01All();
                ret = memget_cmd._MakeNfcReady();   // NFCドンル・クラスの初期化を行う
                if (ret)
                {
                    ret = get_pid(ret ,  mastr);
                    if (ret)
                    {
                        _refresh_rwwlist(mastr, windowSource);
                    }// 最後に，ユーザ画面に反映させるためのメソッドである
                
                }
                memget_cmd._CloseNFC();
            }


                
            return ret;
        }


        // Windowソースが入る
        private void _refresh_rwwlist(TabIoccMaster mastr, Window wd)   // ここにマスター情報が入る
        {
            GeLog._LogLog(ToString() + @"TabIocc try to update  display after NFC success.");

            // A synchronous call on the window's dispatcher, so RwwList changes happen on that
            // thread.
            wd.Dispatcher.Invoke((Delegate)new TabIocc_Collection_Rww.Updata_Wirelessloglist_Handler(_update_rwwlist_invoker), new object[0]);
        }

        /// <summary>
        /// Replaces RwwList with one row carrying the unit ID and zero data. ret is fixed at true,
        /// so the row is always written.
        /// </summary>
        private void _update_rwwlist_invoker()
        {
            bool ret = true;
            if (ret)
            {
                RwwList.Clear();

                RwwList.Add(new RxRyRw()
                {
                    ADD = "0",
                    WSCH = "--",
                    PID = mastr.UnitId,
                    DATA_BYTE = "0x0000",
                    DATA_BIT = "00000000 00000000",
                    DS = "-"
                });

            }
        }


        #endregion NFCドングル関係

        #region コマンド関係


        /// <summary>
        /// Reads the same four hex ID slots as the Rwr get_pid, storing the joined text in this
        /// class's own holder.
        /// </summary>
        private Boolean get_pid(Boolean ret, TabIoccMaster mastr)
        {
            Cmd1_01All memget_cmd = new Cmd1_01All();
            List<object> showtag1 = new List<object>();

            try
            {
                for (int i = 0; i < 4; ++i)
                {
                    showtag1.Add(new Prop_Text_RF("ids", 1, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
                }
                showtag1.Add(new Prop_Text("ids"));
                StringBuilder showtabstr = new StringBuilder();

                ret = memget_cmd._DoCmd(ret, showtag1, showtag1);

                if (ret)
                {
                    foreach (Object o in showtag1)
                    {
                        if (o is Prop_Text_RF)
                        {
                            Prop_Text_RF _again1 = (Prop_Text_RF)o;
                            showtabstr.Append(_again1.Text);
                        }
                    }
                    IText showtagtext = (IText)showtag1[showtag1.Count - 1];
                    showtagtext.Text = showtabstr.ToString();
                    mastr.UnitId = showtagtext.Text;
                }
                else
                {
                    ret = false;
                }

            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }

            ToolKits.DebugKits._DummyMethod();

            return ret;
        }





        #endregion コマンド関係


        #region メソッド

 
        #endregion メソッド


        #region 表示関係

   

        #endregion 表示関係
    }
}
