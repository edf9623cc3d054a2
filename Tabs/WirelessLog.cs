using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;

using Quabelix.LanguageResource;
using Quabelix.TCPCommand;
using Quabelix.ToolKits;

namespace Quabelix.Tabs
{
    /// <summary>
    /// One row of the wireless log list: the link counters the base keeps for one wireless channel.
    /// </summary>
    public class WirelessLogItem
    {
        public int WCH { get; set; }
        public uint SendPackets { get; set; }
        public uint ReceivedPackets { get; set; }
        public string PER { get; set; }
        public uint ResponseA { get; set; }
        public uint ResponseL { get; set; }
        public double RSSI { get; set; }
        public uint CommError { get; set; }
        public string SimulationOn { get; set; }

        /// <summary>
        /// Decodes the 69-byte Tcp90_X reply (Read All Info By WCH), big-endian like every Tcp
        /// frame: [0] WCh, [1..4] sent packets, [5..8] received packets, [9..12] communication
        /// errors, [13..14] average response, [15..16] longest response, [17..18] RSSI in
        /// hundredths (signed), [19] simulation flag. The bytes after 19 are not shown. PER is the
        /// share of sent packets that were not received, in percent.
        /// </summary>
        internal static WirelessLogItem _FromWchInfo(List<object> reply)
        {
            WirelessLogReport calc = new WirelessLogReport();
            List<byte> b = new List<byte>();
            foreach (object o in reply)
            {
                b.Add((byte)o);
            }
            WirelessLogItem item = new WirelessLogItem
            {
                WCH = b[0],
                SendPackets = calc.convbyte2uint32(b[1], b[2], b[3], b[4]),
                ReceivedPackets = calc.convbyte2uint32(b[5], b[6], b[7], b[8]),
                CommError = calc.convbyte2uint32(b[9], b[10], b[11], b[12]),
                ResponseA = calc.convbyte2uint32(0, 0, b[13], b[14]),
                ResponseL = calc.convbyte2uint32(0, 0, b[15], b[16]),
                RSSI = calc._calcRssi(b[17], b[18]),
                SimulationOn = b[19] == 0 ? "OFF" : "ON",
            };
            double per = 0d;
            if (item.SendPackets != 0 && item.SendPackets >= item.ReceivedPackets)
            {
                per = Math.Round((double)(item.SendPackets - item.ReceivedPackets) * 100 / (double)item.SendPackets, 2);
            }
            item.PER = per.ToString("0.00");
            return item;
        }
    }

    /// <summary>
    /// Data of the wireless log tab: the registered slaves whose channel can be recorded, the
    /// per-channel link counters, the recording channel, clearing the recorded data and the CSV
    /// report of the recording channel. Reads go through the Tcp commands 0x3880/0x3882 (slave
    /// table), 89 (recording channel, measure time), 90 (counters by WCh), 91/92 (retries and
    /// RSSI by signal path) and 101 (clear).
    /// </summary>
    public class WirelessLog : LogListAdapter
    {
        #region param

        /// <summary>
        /// Bound to the input and output lists of the tab; changed on the window's thread only.
        /// </summary>
        public ObservableCollection<WirelessLogItem> WirelessLogList = new ObservableCollection<WirelessLogItem>();

        /// <summary>
        /// Channels of the registered slaves that are not dummies, in table order.
        /// </summary>
        public List<byte> Recordch_list = new List<byte>();

        /// <summary>
        /// One entry per registered slave that is not a dummy: channel, then the four ID bytes.
        /// </summary>
        public List<List<byte>> no_dummy_slavepid = new List<List<byte>>();

        private List<WirelessLogItem> display_list = new List<WirelessLogItem>();

        private const int NUM_OF_BYTES_IN_ONE_SLAVE = DataAdapter.DataAdapter_NFC_Tunnel_For_Slave_Advance.NUM_OF_BYTES_IN_ONE_SLAVE_REGI_ADVANCE;
        private const int NUM_OF_SLAVES_IN_ONE_BLOCK = DataAdapter.DataAdapter_NFC_Tunnel_For_Slave_Advance.NUM_OF_SLAVES_IN_ONE_BLOCK;
        private const int NUM_OF_RETRY_BINS = 16;

        #endregion param

        public override string ToString()
        {
            return "TabWirlog WirelessLog";
        }

        protected override string ExportFilePrefix
        {
            get { return "WirelessLog"; }
        }

        #region NFC

        /// <summary>
        /// Reads the registered slave table and keeps the slaves that are not dummies in
        /// Recordch_list and no_dummy_slavepid. Returns the registered number the unit reports.
        /// </summary>
        public int _get_regi_slavenum(ref bool ret)
        {
            int regnum = 0;
            List<List<byte>> records = _read_regi_records(ref ret, out regnum);
            Recordch_list.Clear();
            no_dummy_slavepid.Clear();
            foreach (List<byte> rec in records)
            {
                Recordch_list.Add(rec[0]);
                no_dummy_slavepid.Add(new List<byte> { rec[0], rec[4], rec[5], rec[6], rec[7] });
            }
            return regnum;
        }

        /// <summary>
        /// Registered slave records of the unit (32 bytes each, five to a 0x3882 block), dummies
        /// (ID bytes 4..7 all 0xFF) left out.
        /// </summary>
        internal static List<List<byte>> _read_regi_records(ref bool ret, out int regnum)
        {
            List<List<byte>> records = new List<List<byte>>();
            List<byte> raw = new List<byte>();
            List<object> recv = new List<object>();
            regnum = 0;
            ret = new Tcp3880_1()._DoCmd(ret, null, recv);
            if (ret && recv.Count > 0)
            {
                regnum = (byte)recv[0];
            }
            int blocks = (regnum + NUM_OF_SLAVES_IN_ONE_BLOCK - 1) / NUM_OF_SLAVES_IN_ONE_BLOCK;
            for (int i = 1; i <= blocks && ret; i++)
            {
                ret = new Tcp3882_1()._DoCmd(ret, new List<object> { (byte)i }, recv);
                foreach (object o in recv)
                {
                    raw.Add((byte)o);
                }
            }
            if (ret)
            {
                for (int n = 0; n < regnum && (n + 1) * NUM_OF_BYTES_IN_ONE_SLAVE <= raw.Count; n++)
                {
                    List<byte> rec = raw.GetRange(n * NUM_OF_BYTES_IN_ONE_SLAVE, NUM_OF_BYTES_IN_ONE_SLAVE);
                    if (!(rec[4] == 0xFF && rec[5] == 0xFF && rec[6] == 0xFF && rec[7] == 0xFF))
                    {
                        records.Add(rec);
                    }
                }
            }
            return records;
        }

        public bool _GetRecordingCH(bool ret, ref byte ch)
        {
            List<object> recv = new List<object>();
            ret = new Tcp89_1_R()._DoCmd(ret, null, recv);
            if (ret && recv.Count > 0)
            {
                ch = (byte)recv[0];
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// The caller has the NFC connection ready.
        /// </summary>
        public bool _SaveRecordingCH(byte ch)
        {
            GeLog._LogLog(ToString() + " save recording channel " + ch.ToString());
            return new Tcp89_1_W()._DoCmd(true, new List<object> { ch }, null);
        }

        /// <summary>
        /// The channel choices for the recording channel combo.
        /// </summary>
        public List<byte> _get_CH()
        {
            return new List<byte>(Recordch_list);
        }

        /// <summary>
        /// Reads the registered slaves and the counters of each of their channels, then shows them.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + " _UpdateTunnel ");
            _get_regi_slavenum(ref ret);
            _updatepb();
            display_list.Clear();
            try
            {
                foreach (byte ch in Recordch_list)
                {
                    List<object> recv = new List<object>();
                    ret = new Tcp90_X()._DoCmd(ret, new List<object> { ch }, recv);
                    if (!ret)
                    {
                        break;
                    }
                    display_list.Add(WirelessLogItem._FromWchInfo(recv));
                    _updatepb();
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            if (ret)
            {
                _show_on_window(WirelessLogList, display_list);
            }
            return ret;
        }

        /// <summary>
        /// Clears the data recorded for the recording channel (reading register 101 clears it).
        /// </summary>
        public void _Clearwirelesslog()
        {
            GeLog._LogLog(ToString() + " _Clearwirelesslog ");
            Tcp101_1 cmd = new Tcp101_1();
            bool ret = cmd._MakeNfcReady();
            ret = cmd._DoCmd(ret, null, null);
            cmd._CloseNFC();
            if (ret)
            {
                WirelessLogList.Clear();
                MessageBox.Show("Success!");
            }
            else
            {
                MessageBox.Show("Clear failed!");
            }
        }

        #endregion NFC

        #region Export

        /// <summary>
        /// Reads the report of the recording channel (slot) from the unit, whose NFC connection the
        /// caller holds open, and writes it as CSV where the user saves it.
        /// </summary>
        public void _get_all_data_for_export(Window wd, System.Windows.Forms.SaveFileDialog sfd, string mstpid,
            System.Windows.Forms.FolderBrowserDialog fbd, string slot, string slvpid)
        {
            GeLog._LogLog(ToString() + " export wireless log of WCh" + slot);
            WirelessLogReport report = new WirelessLogReport() { BaseID = mstpid, RemoteID = slvpid };
            bool ret = true;
            byte ch = Convert.ToByte(slot);
            List<object> recv = new List<object>();
            List<byte> snd = new List<byte>();
            List<byte> rcv = new List<byte>();
            double retry_rate = 0d;
            try
            {
                ret = new Tcp89_2()._DoCmd(ret, null, recv);
                if (ret)
                {
                    EventTcpCmd measure = new EventTcpCmd();
                    measure.time_stamp(recv);
                    report._UpdateReportHeader(measure.timeStamp);
                }
                ret = new Tcp90_X()._DoCmd(ret, new List<object> { ch }, recv);
                WirelessLogItem info = ret ? WirelessLogItem._FromWchInfo(recv) : null;
                ret = new Tcp91_X()._DoCmd(ret, new List<object> { ch }, recv);
                foreach (object o in recv) { snd.Add((byte)o); }
                ret = new Tcp92_X()._DoCmd(ret, new List<object> { ch }, recv);
                foreach (object o in recv) { rcv.Add((byte)o); }
                if (ret)
                {
                    retry_rate = _fill_report(report, info, snd, rcv);
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            if (!ret)
            {
                MessageBox.Show(wd, DisplayString.showstr.GetString("rstr_message_tabwirlogtunnelreaderr"));
                return;
            }

            _save_csv(wd, sfd, _report_to_csv(report, slot, retry_rate));
        }

        /// <summary>
        /// snd is the Tcp91_X reply (base to remote) as WirelessLogReport._calcRetryRate reads it:
        /// [1..64] sixteen retry counts, [65..66] RSSI, [67..70] packets sent. rcv is the Tcp92_X
        /// reply (remote to base): [1..64] sixteen retry counts, [65..66] RSSI. Returns the retry
        /// rate of the base.
        /// </summary>
        private double _fill_report(WirelessLogReport report, WirelessLogItem info, List<byte> snd, List<byte> rcv)
        {
            List<UInt32> base_retries = new List<UInt32>();
            report._chartClearContext();
            for (int i = 0; i < NUM_OF_RETRY_BINS; i++)
            {
                UInt32 b = report.convbyte2uint32(snd[i * 4 + 1], snd[i * 4 + 2], snd[i * 4 + 3], snd[i * 4 + 4]);
                UInt32 r = report.convbyte2uint32(rcv[i * 4 + 1], rcv[i * 4 + 2], rcv[i * 4 + 3], rcv[i * 4 + 4]);
                base_retries.Add(b);
                report.Column1.Add(new KeyValuePair<int, uint>(i, b));
                report.Column2.Add(new KeyValuePair<int, uint>(i, r));
            }
            for (int i = 0; i < NUM_OF_RETRY_BINS; i++)
            {
                report.Liner1.Add(new KeyValuePair<int, double>(i, report._calcAccumulatedSuccessRate(base_retries, i)));
            }
            UInt32 sent = report.convbyte2uint32(snd[67], snd[68], snd[69], snd[70]);
            report.SndPacket = sent.ToString();
            report.RevPacket = info.ReceivedPackets.ToString();
            report.TotalPacket = ((ulong)sent + info.ReceivedPackets).ToString();
            report.CommErrCnt = info.CommError.ToString();
            report.RssiBaseToRemote = report._calcRssi(snd[65], snd[66]).ToString();
            report.RssiRemoteToBase = report._calcRssi(rcv[65], rcv[66]).ToString();
            return report._calcRetryRate(snd);
        }

        private string _report_to_csv(WirelessLogReport report, string slot, double retry_rate)
        {
            List<string> n = report.NameList;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(n[0]);
            sb.AppendLine("BaseID," + report.BaseID);
            sb.AppendLine("RemoteID," + report.RemoteID);
            sb.AppendLine(DisplayString.showstr.GetString("rstr_tabwirlog_recording_ch") + ",WCh" + slot);
            sb.AppendLine(n[3]);
            sb.AppendLine(n[4] + "," + report.Date);
            sb.AppendLine(n[5] + "," + report.Duration);
            sb.AppendLine(n[6]);
            sb.AppendLine(n[7] + "," + report.SndPacket);
            sb.AppendLine(n[8] + "," + report.RevPacket);
            sb.AppendLine(n[9] + "," + report.TotalPacket);
            sb.AppendLine(n[11] + "," + report.Location);
            sb.AppendLine(n[12] + "," + report.Memo);
            sb.AppendLine(n[13]);
            sb.AppendLine(n[14] + "," + report.CommErrCnt);
            sb.AppendLine(n[15]);
            sb.AppendLine(n[16] + "," + report.RssiBaseToRemote);
            sb.AppendLine(n[17] + "," + report.RssiRemoteToBase);
            sb.AppendLine(n[18]);
            sb.AppendLine(n[20] + "," + n[21] + "," + n[22] + "," + n[24]);
            for (int i = 0; i < report.Column1.Count; i++)
            {
                sb.AppendLine(i.ToString() + "," + report.Column1[i].Value + "," + report.Column2[i].Value + "," + report.Liner1[i].Value);
            }
            sb.AppendLine(n[31] + "," + retry_rate.ToString());
            return sb.ToString();
        }

        #endregion Export
    }
}
