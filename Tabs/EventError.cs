using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;

using Quabelix.AddCommand;
using Quabelix.LanguageResource;
using Quabelix.Props;
using Quabelix.TCPCommand;
using Quabelix.ToolKits;

namespace Quabelix.Tabs
{
    /// <summary>
    /// One row of the event list: one event error record of the base (WCH 0) or of a remote.
    /// </summary>
    public class EventErrorItem
    {
        public int No { get; set; }
        public string Unit { get; set; }
        public int WCH { get; set; }
        public string TimeStamp { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// A 20-byte Tcp62a2 record, decoded by EventTcpCmd (time at 0..7, status at 12..19).
        /// </summary>
        internal static EventErrorItem _FromTcpRecord(int no, byte ch, List<object> rec)
        {
            EventTcpCmd dec = new EventTcpCmd();
            dec.time_stamp(rec);
            dec.status_code(rec);
            return new EventErrorItem { No = no, Unit = _unit(ch), WCH = ch, TimeStamp = dec.timeStamp, Status = dec.statusCode };
        }

        /// <summary>
        /// An 8-byte add-command record: seconds at 1..4 decoded by EventAddCmd, the status is the
        /// hex of the bytes after the time (5..7). A record of four bytes or fewer has no time.
        /// </summary>
        internal static EventErrorItem _FromAddRecord(int no, byte ch, List<object> rec)
        {
            EventAddCmd dec = new EventAddCmd();
            dec.time_stamp(rec);
            StringBuilder status = new StringBuilder("0x");
            for (int i = 5; i < rec.Count; i++)
            {
                status.Append(((byte)rec[i]).ToString("X2"));
            }
            return new EventErrorItem { No = no, Unit = _unit(ch), WCH = ch, TimeStamp = dec.timeStamp, Status = status.ToString() };
        }

        private static string _unit(byte ch)
        {
            return ch == 0 ? "BASE" : "REMOTE";
        }
    }

    /// <summary>
    /// Data of the event tab: the event channel (BASE or a registered remote), the command type
    /// the unit answers to, the registered slaves for the channel combo, the event records and
    /// their CSV export. Tcp commands 0x62A1 (latest number), 0x62A2 (record), 0x62A3 (clear);
    /// handheld units through the add commands 0x68 0x20/0x21.
    /// </summary>
    public class EventError : LogListAdapter
    {
        #region param

        public ObservableCollection<EventErrorItem> EventerrorList = new ObservableCollection<EventErrorItem>();

        /// <summary>
        /// Tag of the unit on the event channel, as the last refresh read it.
        /// </summary>
        public string eventtag = "";

        private List<EventErrorItem> display_list = new List<EventErrorItem>();

        /// <summary>
        /// 0 is the base itself; kept for this session only, the unit has no register for it.
        /// </summary>
        private byte selected_ch = 0;

        private string cmd_type = "";

        private List<List<byte>> regi_records = new List<List<byte>>();

        #endregion param

        public override string ToString()
        {
            return "TabEvent EventError";
        }

        protected override string ExportFilePrefix
        {
            get { return "EventLog"; }
        }

        #region channel

        public byte _GetSelectedCH()
        {
            return selected_ch;
        }

        public bool _SaveEventCH(byte ch)
        {
            GeLog._LogLog(ToString() + " event channel " + ch.ToString());
            selected_ch = ch;
            return true;
        }

        #endregion channel

        #region NFC

        /// <summary>
        /// Asks the unit (Cmd1_83, the channel as argument) which commands read the events of ch;
        /// the first reply byte is a TabEvent_TAB.CmdFlag. An unknown value gives "nosupport"; so
        /// does a failed read, which also clears ret.
        /// </summary>
        public string _GetCmdType(ref bool ret, byte ch)
        {
            TabEvent_TAB.CmdFlag flag = TabEvent_TAB.CmdFlag.nosupport;
            if (ret)
            {
                List<object> recv = new List<object>();
                ret = new Cmd1_83()._DoCmd(ret, new List<object> { ch }, recv);
                if (ret && recv.Count > 0)
                {
                    byte b = (byte)recv[0];
                    if (b <= (byte)TabEvent_TAB.CmdFlag.oldhandheld)
                    {
                        flag = (TabEvent_TAB.CmdFlag)b;
                    }
                }
                else
                {
                    GeLog._LogLog(ToString() + " read command type failed", GeLog.LogLevels.PredefinedError);
                    flag = TabEvent_TAB.CmdFlag.errordeal;
                    ret = false;
                }
            }
            cmd_type = flag == TabEvent_TAB.CmdFlag.errordeal ? TabEvent_TAB.CmdFlag.nosupport.ToString() : flag.ToString();
            return cmd_type;
        }

        /// <summary>
        /// Channels of the registered slaves that are not dummies, for the channel combo.
        /// </summary>
        public List<byte> _get_regi_info(ref bool ret)
        {
            int regnum;
            regi_records = WirelessLog._read_regi_records(ref ret, out regnum);
            List<byte> chs = new List<byte>();
            foreach (List<byte> rec in regi_records)
            {
                chs.Add(rec[0]);
            }
            return chs;
        }

        /// <summary>
        /// One entry per channel of _get_regi_info, same order: registered flag from the slave
        /// record (byte 3 bit 7), online and diagnosis bits from the master's connection (Cmd1_08)
        /// and diagnosis (Cmd1_09) bitmaps, one bit per channel.
        /// </summary>
        public List<RegistedSlaveInfo> _GetSlaveInfo(ref bool ret)
        {
            List<RegistedSlaveInfo> infos = new List<RegistedSlaveInfo>();
            List<object> conn = new List<object>();
            List<object> diag = new List<object>();
            int len = _read_diagnose_length(ref ret);
            ret = new Cmd1_08()._DoCmd(ret, new List<object> { len }, conn);
            ret = new Cmd1_09()._DoCmd(ret, new List<object> { len }, diag);
            foreach (List<byte> rec in regi_records)
            {
                infos.Add(new RegistedSlaveInfo
                {
                    RegistedInfo = (byte)((rec[3] >> 7) & 1),
                    OnlineInfo = _bit_of(conn, rec[0]),
                    DiagnoseInfo = _bit_of(diag, rec[0]),
                });
            }
            return infos;
        }

        private static byte _bit_of(List<object> bitmap, byte ch)
        {
            byte bit = 0;
            if (ch / 8 < bitmap.Count)
            {
                bit = (byte)(((byte)bitmap[ch / 8] >> (ch % 8)) & 1);
            }
            return bit;
        }

        /// <summary>
        /// Bitmap length in bytes from the number of connection points (RF block 4, byte 4), as the
        /// Master reads it: options 0/15/31/63/127 give 0/2/4/8/16, option "4" gives 2.
        /// </summary>
        private int _read_diagnose_length(ref bool ret)
        {
            int len = 0;
            Prop_ComboBox_RF prop_max = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7)
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string> { "0", "15", "31", "63", "127", "4" }
                },
            };
            ret = new Cmd1_01()._DoCmd(ret, new List<object> { prop_max }, new List<object> { prop_max });
            if (ret)
            {
                int[] lens = { 0, 2, 4, 8, 16, 2 };
                if (prop_max.Prop_Value < lens.Length)
                {
                    len = lens[prop_max.Prop_Value];
                }
            }
            return len;
        }

        /// <summary>
        /// Reads every event record of ch the way the command type of the last _GetCmdType allows
        /// and shows them. The caller has the NFC connection ready.
        /// </summary>
        public bool _UpdateTunnel(bool ret, byte ch)
        {
            GeLog._LogLog(ToString() + " _UpdateTunnel ch " + ch.ToString() + " " + cmd_type);
            display_list.Clear();
            try
            {
                switch (cmd_type)
                {
                    case "newtcpcmd":
                        ret = _read_events_tcp(ret, ch);
                        break;
                    case "newhandheld":
                    case "oldhandheld":
                        ret = _read_events_handheld(ret, ch);
                        break;
                    default:
                        ret = false;
                        break;
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            if (ret)
            {
                _show_on_window(EventerrorList, display_list);
            }
            return ret;
        }

        private bool _read_events_tcp(bool ret, byte ch)
        {
            List<object> recv = new List<object>();
            if (ch == 0)
            {
                ret = new Tcp62a1_1()._DoCmd(ret, null, recv);
            }
            else
            {
                ret = new Tcp62a1_1_S()._DoCmd(ret, new List<object> { ch }, recv);
            }
            int last = (ret && recv.Count > 0) ? (byte)recv[0] : 0;
            for (int no = 1; no <= last && ret; no++)
            {
                if (ch == 0)
                {
                    ret = new Tcp62a2_1()._DoCmd(ret, new List<object> { (byte)no }, recv);
                }
                else
                {
                    ret = new Tcp62a2_1_S()._DoCmd(ret, new List<object> { ch, (byte)no }, recv);
                }
                if (ret)
                {
                    display_list.Add(EventErrorItem._FromTcpRecord(no, ch, recv));
                }
                _updatepb();
            }
            return ret;
        }

        /// <summary>
        /// The newest number (first reply byte) and the records come from Cmd1_81 / Cmd1_80 for
        /// the base, from Cmd2_68_21 / Cmd2_68_20 with its channel for a remote.
        /// </summary>
        private bool _read_events_handheld(bool ret, byte ch)
        {
            List<object> recv = new List<object>();
            if (ch == 0)
            {
                ret = new Cmd1_81()._DoCmd(ret, null, recv);
            }
            else
            {
                ret = new Cmd2_68_21()._DoCmd(ret, new List<object> { ch }, recv);
            }
            int last = (ret && recv.Count > 0) ? (byte)recv[0] : 0;
            for (int no = 1; no <= last && ret; no++)
            {
                if (ch == 0)
                {
                    ret = new Cmd1_80()._DoCmd(ret, new List<object> { (byte)no }, recv);
                }
                else
                {
                    ret = new Cmd2_68_20()._DoCmd(ret, new List<object> { ch, (byte)no }, recv);
                }
                if (ret)
                {
                    display_list.Add(EventErrorItem._FromAddRecord(no, ch, recv));
                }
                _updatepb();
            }
            return ret;
        }

        /// <summary>
        /// Clears the events of ch (Tcp 0x62A3, data 1). The add commands have no clear, so a
        /// handheld type fails. Opens and closes its own NFC connection.
        /// </summary>
        public bool _ClearEvent(bool ret, byte ch)
        {
            GeLog._LogLog(ToString() + " _ClearEvent ch " + ch.ToString());
            Cmd1_01All cmd = new Cmd1_01All();
            ret = ret && cmd._MakeNfcReady();
            _GetCmdType(ref ret, ch);
            if (cmd_type == TabEvent_TAB.CmdFlag.newtcpcmd.ToString())
            {
                if (ch == 0)
                {
                    ret = new Tcp62a3_1()._DoCmd(ret, new List<object> { (byte)1 }, null);
                }
                else
                {
                    ret = new Tcp62a3_1_S()._DoCmd(ret, new List<object> { ch, (byte)1 }, null);
                }
            }
            else
            {
                GeLog._LogLog(ToString() + " no clear command for " + cmd_type, GeLog.LogLevels.PredefinedError);
                ret = false;
            }
            cmd._CloseNFC();
            return ret;
        }

        #endregion NFC

        #region Export

        /// <summary>
        /// Writes the tag and the event list of the last refresh as CSV where the user saves it.
        /// </summary>
        public void _export_event_tab_data(Window wd, System.Windows.Forms.SaveFileDialog sfd, System.Windows.Forms.FolderBrowserDialog fbd)
        {
            GeLog._LogLog(ToString() + " export event tab data");
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(DisplayString.showstr.GetString("rstr_tabevent_tag") + "," + eventtag);
            sb.AppendLine("No.," + DisplayString.showstr.GetString("rstr_tabevent_unit")
                + "," + DisplayString.showstr.GetString("rstr_tabevent_wch")
                + "," + DisplayString.showstr.GetString("rstr_tabevent_timestamp")
                + "," + DisplayString.showstr.GetString("rstr_tabevent_status"));
            foreach (EventErrorItem item in EventerrorList)
            {
                sb.AppendLine(item.No + "," + item.Unit + "," + item.WCH + "," + item.TimeStamp + "," + item.Status);
            }
            _save_csv(wd, sfd, sb.ToString());
        }

        #endregion Export
    }
}
