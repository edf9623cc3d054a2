/*
 * Shows and sets a device clock value kept as eight bytes. _Update ticks the optional progress
 * bar, then _get_time_info reads the bytes with a Tcp4a15_1 command and joins them big-endian into
 * a Windows file time. It writes one of two strings into the single displayed text prop: the local
 * date, or an elapsed "days hh:mm:ss" string for values at or before 1900. _save_time_info goes
 * the other way, splitting the current time with longTobytes and sending it with a Tcp96_0
 * command. Both commands run as _MakeNfcReady, _DoCmd, then _CloseNFC, and both return false on a
 * refused prepare, a failed command or any caught exception. _be_sure_save_nowtime asks the user
 * to confirm a time write.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Quabelix.BasicDef;
using Quabelix.DataAdapter;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.ToolKits;
using System;
using Quabelix.NoWire;
using Quabelix.LanguageResource;
using System.Text;
using Quabelix.TCPCommand;
using System.Windows;

namespace Quabelix.Tabs
{
    public class Tab3_Collection_SysSetting_CCLink_Addcom : PropCollection_Text, IUseProgressBar
    {
        /// <summary>
        /// Passed back to the progress bar on every tick; set together with progressbar in
        /// _Init_Progress_Bar.
        /// </summary>
        private string progresspassword;
        private Tool_ProgressBar progressbar;
        public List<int> Prop_Display_Index_List;
        private int index_sys_cclink_time_info;
        /// <summary>
        /// Position of the one text prop that is displayed; index_sys_cclink_time_info marks the
        /// first of the eight "time info" members added after it.
        /// </summary>
        private int index_sys_cclink_time_info_dis;

        /// <summary>
        /// Advances the progress bar by one step, or does nothing if _Init_Progress_Bar was never
        /// given a bar.
        /// </summary>
        protected void _updatepb()
        {
            if (progressbar != null)
            {
                progressbar._Update_Progress(progresspassword);
            }
        }

        /// <summary>
        /// A null bar is ignored, so the previous bar and password stay in place.
        /// </summary>
        public void _Init_Progress_Bar(Tool_ProgressBar tpb, string p)
        {
            if (tpb != null)
            {
                progressbar = tpb;
                progresspassword = p;
            }
        }

        /// <summary>
        /// Built anew on each read; holds only the localized label of the synchronize-time button.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                List<string> names = new List<string>();

                names.Add(DisplayString.showstr.GetString("rstr_btn_synchronize_time"));
                return names;
            }
        }

        protected override void _defineMembers()
        {
            // Each index is taken from the member count just before the add, so it points at the
            // prop added next.
            index_sys_cclink_time_info_dis = this.MemberList.Count;
            this.MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_time_info"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
            index_sys_cclink_time_info = this.MemberList.Count;
            // Eight members follow the display prop, one per byte of the time value.
            for (int i = 0; i < 8; i++)
            {
                this.MemberList.Add(new Prop_Text("time info", PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            }
            // Only the time display prop goes into the display list; the eight byte members are
            // not shown.
            Prop_Display_Index_List = new List<int> { index_sys_cclink_time_info_dis };
            Text_Display_List = new List<Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List, Text_Display_List);
        }

        public List<Prop_Text> Text_Display_List { get; set; }

        /// <summary>
        /// Copies the props at the given indexes into display_list in list order; an index past the
        /// end of Text_List throws.
        /// </summary>
        private void _add_items_to_displaylist(List<int> index_list, List<Prop_Text> display_list)
        {
            foreach (var index in index_list)
            {
                display_list.Add(Text_List[index]);
            }
        }

        #region 写用户数据
        /// <summary>
        /// Only logs and reports success; the clock write is done by _save_time_info, not here.
        /// </summary>
        public override bool _Save()
        {
            bool ret = false;
            GeLog._LogLog(ToString() + "  _Save ");

            ret = true;
            if (ret)
            {
            }
            return ret;
        }
        #endregion

        #region 写cclink主机sna时间

        /// <summary>
        /// A false ret is passed straight through without touching the device, so calls can be
        /// chained on one result flag.
        /// </summary>
        public bool _save_time_info(bool ret)
        {

            if (ret)
            {
                try
                {
                    ////　pc时间大小是系统时间，所以这边直接给到对方。
                    long lnow = DateTime.Now.ToFileTimeUtc();
                    byte[] bnow = new byte[8];
                    // Big-endian: the highest byte of the file time goes first, the order
                    // bytesTolong reads back.
                    bnow = longTobytes(lnow);
                    // The command takes its input as a list of objects, so each byte is boxed into
                    // it.
                    List<object> bnow2 = new List<object>();
                    for (int i = 0; i < bnow.Length; i++)
                    {
                        bnow2.Add(bnow[i]);
                    }
                    Quabelix.TCPCommand.Tcp96_0 cmd = new Quabelix.TCPCommand.Tcp96_0();
                    // Reset so that a refused _MakeNfcReady leaves the result false.
                    ret = false;
                    if (cmd._MakeNfcReady())
                    {
                        ret = cmd._DoCmd(true, bnow2, null);
                    }

                    // Runs whether or not the prepare succeeded.
                    cmd._CloseNFC();
                }
                catch (Exception e1)
                {
                    GeLog._LogLog(e1);

                    ret = false;
                }
            }


            return ret;
        }
        #endregion

        #region 读用户数据
        /// <summary>
        /// Ticks the progress bar before and after the read, so each call moves it two steps.
        /// </summary>
        public override bool _Update()
        {
            bool ret = true;

            _updatepb();
            ret=_get_time_info(ret);
            _updatepb();

            return ret;
        }

        #endregion

        #region 读cclink主机信息

        /// <summary>
        /// As in _save_time_info, a false ret skips the read and is returned as is.
        /// </summary>
        public bool _get_time_info(bool ret)
        {
            if (ret)
            {
                try
                {
                    Quabelix.TCPCommand.Tcp4a15_1 cmd = new Quabelix.TCPCommand.Tcp4a15_1();

                    List<byte> olist = new List<byte>();
                    // Stays false unless _DoCmd reports success.
                    ret = false;
                    {
                        if (cmd._MakeNfcReady())
                        {
                            List<object> olist1 = new List<object>();
                            ret = cmd._DoCmd(true, null, olist1);

                            for (int i = 0; i < olist1.Count; i++)
                            {
                                // Each returned object is unboxed as a byte; any other element
                                // type throws and is caught below.
                                olist.Add((byte)olist1[i]);
                            }

                        }
                        cmd._CloseNFC();
                    }

                    // An empty reply counts as failure even when the command reports success, and
                    // leaves the display text unchanged.
                    if (!ret || olist.Count == 0)
                    {
                        return false;
                    }

                    // The reply is copied into a fixed eight-byte buffer: a shorter reply leaves
                    // its trailing, low-order bytes at zero, and a longer one throws at index 8
                    // and ends in the catch with false.
                    byte[] olist2 = new byte[8];
                    for (int j = 0; j < olist.Count(); j++)
                    {
                        olist2[j] = olist[j];
                    }

                    Int64 ll = bytesTolong(olist2);

                    // The 1601 and 1900 file times set the rule: a value no later than 1900 is
                    // taken as time elapsed since 1601 rather than as a calendar date.
                    DateTime st = new DateTime(1601, 1, 1, 0, 0, 0);
                    long l_1601 = st.ToFileTimeUtc();

                    DateTime st2 = new DateTime(1900, 1, 1, 0, 0, 0);
                    long l_1900 = st2.ToFileTimeUtc();

                    if (ll <= l_1900)
                    {
                        long ltime = (ll - l_1601);
                        // ltime is in 100-nanosecond ticks, so ticks*100/10^9 gives whole seconds;
                        // Convert.ToInt32 throws past the int range. Example: 900,000,000,000
                        // ticks give 90,000 s, so dtime 1, htime (90000-86400)/3600 = 1, mtime 0,
                        // sctime 0, shown as "1days 01:00:00".
                        int stime = Convert.ToInt32((ltime*100/1000000000));
                        int dtime = stime / 86400;
                        int htime = (stime - dtime * 24 * 60 * 60) / 3600;
                        int mtime = (stime - dtime * 60 * 60 * 24 - htime * 60 * 60) / 60;
                        int sctime = stime - dtime * 60 * 60 * 24 - htime * 60 * 60 - mtime * 60;

                        string hhhh = htime.ToString();
                        string mmmm = mtime.ToString();
                        string ssss = sctime.ToString();

                        // Pads single-digit hours, minutes and seconds with a leading zero.
                        if (htime < 10)
                        {
                            hhhh = ("0" + htime.ToString());
                        }
                        if (mtime < 10)
                        {
                            mmmm = ("0" + mtime.ToString());
                        }
                        if (sctime < 10)
                        {
                            ssss = ("0" + sctime.ToString());
                        }
                        Text_List[index_sys_cclink_time_info_dis].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tblock_time_info_unsynchronous") + "(" + dtime.ToString() +"days "+ hhhh + ":" + mmmm + ":" + ssss + ")";
                    }
                    else 
                    {
                        // FromFileTime converts to local time, undoing the local-to-UTC conversion
                        // ToFileTimeUtc applies when the value is written.
                        DateTime dt = DateTime.FromFileTime(ll);
                        Text_List[index_sys_cclink_time_info_dis].Prop_Content.Text = dt.ToString();
                    }

                }
                catch (Exception e1)
                {
                    GeLog._LogLog(e1);
                    ret = false;
                }
            }
            return ret;
        }

        // byte[]转long
        public long bytesTolong(byte[] b)
        {
            // Requires at least eight bytes, read big-endian with b[0] as the top byte. Example:
            // {0,0,0,0,0,0,1,2} gives 0x0102 = 258.
            long l = 0;

            long b1 = b[0] & 0xFF;
            long b2 = b[1] & 0xFF;
            long b3 = b[2] & 0xFF;
            long b4 = b[3] & 0xFF;
            long b5 = b[4] & 0xFF;
            long b6 = b[5] & 0xFF;
            long b7 = b[6] & 0xFF;
            long b8 = b[7] & 0xFF;

            b7 <<= 8;
            b6 <<= 16;
            b5 <<= 24;
            b4 <<= 32;
            b3 <<= 40;
            b2 <<= 48;
            b1 <<= 56;

            l = b1 | b2 | b3 | b4 | b5 | b6 | b7 | b8;

            return l;
        }

        /// <summary>
        /// Inverse of bytesTolong: bnow[7] takes the lowest eight bits and bnow[0] the highest, so
        /// 258 becomes {0,0,0,0,0,0,1,2}.
        /// </summary>
        public byte[] longTobytes(long lo)
        {
            byte[] bnow = new byte[8];

            bnow[7] = (byte)(lo & 0xFF);
            bnow[6] = (byte)((lo >> (1 * 8)) & 0xFF);
            bnow[5] = (byte)((lo >> (2 * 8)) & 0xFF);
            bnow[4] = (byte)((lo >> (3 * 8)) & 0xFF);
            bnow[3] = (byte)((lo >> (4 * 8)) & 0xFF);
            bnow[2] = (byte)((lo >> (5 * 8)) & 0xFF);
            bnow[1] = (byte)((lo >> (6 * 8)) & 0xFF);
            bnow[0] = (byte)((lo >> (7 * 8)) & 0xFF);

            return bnow;
        }
        #endregion

        #region 判断是否要同步时间
        /// <summary>
        /// Blocks on a Yes/No box whose default button is No; only Yes returns true, and any other
        /// result counts as a refusal.
        /// </summary>
        private bool _be_sure_save_nowtime()
        {
            bool ret = true;
            var btnMessageBox = System.Windows.MessageBoxButton.YesNo;
            var rsltMessageBox = System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_areyousure_savenowtime"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), btnMessageBox, MessageBoxImage.Asterisk, MessageBoxResult.No);
            switch (rsltMessageBox)
            {
                case MessageBoxResult.Yes:
                    ret = true;
                    break;
                case MessageBoxResult.No:
                    ret = false;
                    break;
                default:
                    ret = false;
                    break;
            }         
            return ret;
        }
        #endregion
        public override string Collection_Name
        {
            get { return "Collection Sysset CCLink Infomation Addcom"; }
        }
    }
}
