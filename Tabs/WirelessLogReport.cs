/*
 * Holds the contents of a wireless link report for data binding: header, packet and signal text
 * fields, six chart series and a list of localized captions. Every property setter stores its
 * value and raises PropertyChanged with the property's name, so a bound view refreshes. Alongside
 * these sit helpers that turn raw bytes into numbers a caller can place in the fields: big-endian
 * 32-bit counters, a signal value scaled in hundredths, a retry rate and an accumulated success
 * rate. _chartClearContext empties the series in place, so views bound to them keep the same
 * collection objects.
 */
using System;
using System.Collections.Generic;
using Quabelix.BasicDef;
using Quabelix.LanguageResource;

namespace Quabelix.Tabs
{
    public class WirelessLogReport : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// All text fields are null until set; within this class only Date and Duration are filled,
        /// by _UpdateReportHeader.
        /// </summary>
        private string baseid, remoteid, date, duration, snd_packet, rev_packet, total_packet, comm_err_cnt, rssi_base_to_remote, rssi_remote_to_base, location, memo;

        /// <summary>
        /// The series are created up front so bindings never see null before first use. The liner
        /// series and column3 hold double values, while column1 and column2 hold uint.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, double>> liner1 = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, double>>();
        private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, double>> liner2 = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, double>>();
        private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, double>> liner3 = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, double>>();
        private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, uint>> column1 = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, uint>>();
        private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, uint>> column2 = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, uint>>();
        private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, double>> column3 = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, double>>();
        protected void OnPropertyChanged(string prop)
        {
            // Copying the delegate first means that a handler removed between the null check and
            // the call cannot make the call fail.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
        }

        #region Header
        public string BaseID
        {
            get { return baseid; }
            // Every setter notifies even when the new value equals the old one.
            set { this.baseid = value; OnPropertyChanged("BaseID"); }
        }

        public string RemoteID
        {
            get { return remoteid; }
            set { this.remoteid = value; OnPropertyChanged("RemoteID"); }
        }

        public string Date
        {
            get { return date; }
            set { this.date = value; OnPropertyChanged("Date"); }
        }

        public string Duration
        {
            get { return duration; }
            set { this.duration = value; OnPropertyChanged("Duration"); }
        }
        #endregion
        #region Packet
        public string SndPacket
        {
            get { return snd_packet; }
            set { this.snd_packet = value; OnPropertyChanged("SndPacket"); }
        }

        public string RevPacket
        {
            get { return rev_packet; }
            set { this.rev_packet = value; OnPropertyChanged("RevPacket"); }
        }

        public string TotalPacket
        {
            get { return total_packet; }
            set { this.total_packet = value; OnPropertyChanged("TotalPacket"); }
        }

        public string CommErrCnt
        {
            get { return comm_err_cnt; }
            set { this.comm_err_cnt = value; OnPropertyChanged("CommErrCnt"); }
        }
        #endregion
        #region Rssi
        public string RssiBaseToRemote
        {
            get { return rssi_base_to_remote; }
            set { this.rssi_base_to_remote = value; OnPropertyChanged("RssiBaseToRemote"); }
        }

        public string RssiRemoteToBase
        {
            get { return rssi_remote_to_base; }
            set { this.rssi_remote_to_base = value; OnPropertyChanged("RssiRemoteToBase"); }
        }
        #endregion

        #region Footer
        public string Location
        {
            get { return location; }
            set { this.location = value; OnPropertyChanged("Location"); }
        }

        public string Memo
        {
            get { return memo; }
            set { this.memo = value; OnPropertyChanged("Memo"); }
        }
        #endregion
        #region Chart
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.Generic.KeyValuePair<int, double>> Liner1
        {
            get { return liner1; }
            // Replacing a series raises PropertyChanged so bindings switch to the new collection,
            // whereas _chartClearContext clears whichever collection is current.
            set { this.liner1 = value; OnPropertyChanged("Liner1"); }
        }

        public System.Collections.ObjectModel.ObservableCollection<System.Collections.Generic.KeyValuePair<int, uint>> Column1
        {
            get { return column1; }
            set { this.column1 = value; OnPropertyChanged("Column1"); }
        }

        public System.Collections.ObjectModel.ObservableCollection<System.Collections.Generic.KeyValuePair<int, uint>> Column2
        {
            get { return column2; }
            set { this.column2 = value; OnPropertyChanged("Column2"); }
        }

        public System.Collections.ObjectModel.ObservableCollection<System.Collections.Generic.KeyValuePair<int, double>> Liner2
        {
            get { return liner2; }
            set { this.liner2 = value; OnPropertyChanged("Liner2"); }
        }

        public System.Collections.ObjectModel.ObservableCollection<System.Collections.Generic.KeyValuePair<int, double>> Liner3
        {
            get { return liner3; }
            set { this.liner3 = value; OnPropertyChanged("Liner3"); }
        }

        public System.Collections.ObjectModel.ObservableCollection<System.Collections.Generic.KeyValuePair<int, double>> Column3
        {
            get { return column3; }
            set { this.column3 = value; OnPropertyChanged("Column3"); }
        }
        #endregion
        #region Name List
        public List<string> NameList
        {
            // A new list with fresh lookups is built on every read. The 33 captions come in a
            // fixed order, so anything that reads them by position depends on that order, and
            // inserting or moving an entry shifts every later one.
            get
            {
                return new List<string>() {
                    DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_title1")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_title2")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_title3")
                
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_subtitle1")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_date_and_time")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_duration")

                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_packet_distribute")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_packet_base_to_remote")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_packet_remote_to_base")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_packet_total")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_packet_danwei")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_location")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_memo")

                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_subtitle2")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_total_disconnections")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_average_received_signal_strength_indicator")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_rssi_base_to_remote")
                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_rssi_remote_to_based")

                ,   DisplayString.showstr.GetString("rstr_tblock_wireless_log_report_subtitle3")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_retries")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_number_of_retries")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_legend_base_retry")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_legend_remote_retry")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_legend_success_rate")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_accu_success_rate")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_figure1")

                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_frequency")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_rssi")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_legend_base_rssi")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_legend_remote_rssi")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_legend_base_retry_rate")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_retry_rate")
                ,   DisplayString.showstr.GetString("rstr_chart_wireless_log_report_chart_figure2")
                };
            }
        }
        #endregion

        public void _UpdateReportHeader(string meatime)
        {
            // In a .NET custom format, / and : are replaced by the current culture's date and time
            // separators, so the separators follow the culture rather than always being a slash
            // and a colon; the time is local and has no seconds.
            string date_time = DateTime.Now.ToString("yyyy/MM/dd HH:mm");

            Date = date_time;
            // The measured duration is stored as given, with no parsing or check.
            Duration = meatime;
        }

        public void _UpdateReportChart()
        {
            List<double> retry_rate = new List<double>() { 0.5, 0.6, 0.7, 0.8, 0.9, 0.95 };
            Dictionary<int, double> test_data = new Dictionary<int, double>();

            for (int i = 0; i < retry_rate.Count; i++)
            {
                test_data.Add(i, retry_rate[i]);
            }
        }

        /// <summary>
        /// total_cnt sums entries 0 through index inclusive, so index must be below Count. For [4,
        /// 3, 2, 1] and index 1, total_cnt is 7 and total_retries is 4 + 3 + 2 = 9, giving 7 / 9,
        /// which rounds to 0.78.
        /// </summary>
        public double _calcAccumulatedSuccessRate(List<UInt32> retries_list, int index)
        {
            double accumulated_success_rate = 0d;
            UInt32 total_retries = 0, total_cnt = 0;

            for (int i = 0; i <= index; i++)
            {
                total_cnt += retries_list[i];
            }

            // This loop stops one short of the end, so the last entry can count toward total_cnt
            // when index is the last position, but never toward total_retries.
            for (int i = 0; i < retries_list.Count - 1; i++)
            {
                total_retries += retries_list[i];
            }

            // Returns 0 for a one-entry list, or when every entry but the last is zero, instead of
            // dividing by zero.
            if (total_retries != 0)
            {
                accumulated_success_rate = (double)total_cnt / (double)total_retries;
                // Math.Round with a digit count uses banker's rounding by default, so an exact
                // midpoint goes to the even second decimal.
                accumulated_success_rate = Math.Round(accumulated_success_rate, 2);
            }

            return accumulated_success_rate;
        }


        /// <summary>
        /// Returns base_to_remote divided by the sum of the sixteen counters plus base_to_remote,
        /// rounded to two decimals; counters summing to 30 with base_to_remote 10 give 10 / 40 =
        /// 0.25.
        /// </summary>
        public double _calcRetryRate(List<byte> rssilist)
        {
            double retry_rate = 0d;
            List<UInt32> retries_list = new List<UInt32>();
            UInt32 total_retries, base_to_remote;

            // rssilist must hold at least 71 bytes. Counter n starts at byte n * 4 + 1, so the
            // sixteen counters fill bytes 1 to 64 (counter 2 uses bytes 9 to 12). Byte 0 and bytes
            // 65 and 66 are not read here.
            for (int rssi = 0; rssi < 16; rssi++)
            {
                UInt32 retries = convbyte2uint32(rssilist[rssi * 4 + 1], rssilist[rssi * 4 + 2], rssilist[rssi * 4 + 3], rssilist[rssi * 4 + 4]);
                retries_list.Add(retries);
            }

            total_retries = 0;

            foreach (UInt32 retries in retries_list)
            {
                total_retries += retries;
            }

            // The base-to-remote counter is read from bytes 67 to 70, in the same big-endian
            // order.
            base_to_remote = convbyte2uint32(rssilist[65 + 2], rssilist[65 + 3], rssilist[65 + 4], rssilist[65 + 5]);

            // Only the sum of the sixteen counters is tested, so a zero sum returns 0 even when
            // base_to_remote is nonzero.
            if (total_retries != 0)
            {
                // The denominator is added as uint and then cast, and both sides are doubles when
                // divided, so the result keeps its fraction instead of being cut by integer
                // division.
                retry_rate = Math.Round((double)base_to_remote / (double)(total_retries + base_to_remote), 2);
            }

            return retry_rate;
        }

        /// <summary>
        /// Combines four bytes in big-endian order, with the first argument most significant; bytes
        /// 0x00, 0x00, 0x01 and 0x02 give 258.
        /// </summary>
        internal UInt32 convbyte2uint32(byte morehigh, byte high, byte low, byte morelow)
        {
            UInt32 ret;

            ret = ((UInt32)(morelow & 0xff) + ((UInt32)(low & 0xff) << 8) + ((UInt32)(high & 0xff) << 16) + ((UInt32)(morehigh & 0xff) << 24));
            return ret;
        }

        /// <summary>
        /// Treats the two bytes as a signed 16-bit value in hundredths. BitConverter reads the
        /// array in the machine's byte order, so with low placed first, a little-endian host gets
        /// high * 256 + low as a signed number; high 0xF6 and low 0x3C give -2500, returned as -25.
        /// </summary>
        public double _calcRssi(Byte high, Byte low)
        {
            Byte[] calc_rssi = new Byte[] { low, high };
            Int16 tmp = BitConverter.ToInt16(calc_rssi, 0);
            double rssi = (double)tmp / (double)100;
            
            return rssi;
        }

        /// <summary>
        /// Clears the six series in place without raising PropertyChanged; an ObservableCollection
        /// raises its own change notification, so bound charts empty without being rebound.
        /// </summary>
        public void _chartClearContext()
        {
            column1.Clear();
            column2.Clear();
            column3.Clear();
            liner1.Clear();
            liner2.Clear();
            liner3.Clear();
        }
    }

}
