/*
 * Drives the wireless-log tab and the list of recording channels shown in its combo box.
 * RecordingChannel holds the choices as "WCh" plus a channel number, with a key list of bare
 * numbers, and maps a channel to its index and back. For CCLINKMASTER machines,
 * TabWirlog_TAB._UpdateTunnel reads the log and the recording channel through WirelessLog. It
 * rebuilds the choices from WirelessLog._get_CH on the window's dispatcher, then sets both
 * selection fields to the channel read. SelectionChanged and dropDownClosed ask before saving a
 * changed channel and report the result; Clear only empties the log after confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;
using Quabelix.AddCommand;


namespace Quabelix.Tabs
{
    public class RecordingChannel
    {
        private OverrideDefinition.OD_ObserveListString<RecordingChannel.ComboList> recordingchannels;
        private List<string> channelstandant;
        /// <summary>
        /// Only a getter is exposed, so the list is filled only through _Init_Channel and
        /// _Add_Channel_ForNewWay.
        /// </summary>
        public OverrideDefinition.OD_ObserveListString<RecordingChannel.ComboList> RecordingChannels
        {
            get { return this.recordingchannels; }
        }
        public override string ToString()
        {
            return "TabWirlog RecordingChannel";
        }
        public RecordingChannel()
        {
            this.recordingchannels = new OverrideDefinition.OD_ObserveListString<RecordingChannel.ComboList>();
            this.channelstandant = new List<string>();
        }
        public RecordingChannel(int numofchnls)
        {
            this.recordingchannels = new OverrideDefinition.OD_ObserveListString<RecordingChannel.ComboList>();
            this.channelstandant = new List<string>();
            this._Init_Channel(numofchnls);
        }
        public class ComboList
        {
            public string ComboText { get; set; }
            public byte ComboValue { get; set; }
        }
        /// <summary>
        /// Appends to the key list without clearing it, so calling this again adds duplicate keys;
        /// the keys are the bare channel numbers, as in _Add_Channel_ForNewWay.
        /// </summary>
        public void _Init_Channel(int numofchnls)
        {
            string standantch = "";
            this.recordingchannels.Clear();
            for (int i = 1; i <= numofchnls; i++)
            {
                standantch = "WCh" + i.ToString();
                // With 80 the entries are WCh1 to WCh80, values 1 to 80; Convert.ToByte throws
                // above 255.
                this.recordingchannels.Add(new RecordingChannel.ComboList { ComboText = standantch, ComboValue = System.Convert.ToByte(i) });
                this.channelstandant.Add(i.ToString());
            }
        }
        public void _Del_Channel()
        {
            if (recordingchannels.Count > 0)
            {
                recordingchannels.Clear();
            }
        }
        /// <summary>
        /// Rebuilds the choices from the channel bytes the device reports, in the order given. The
        /// key list stores the bare number without "WCh", as _Display_Channel looks it up.
        /// </summary>
        public void _Add_Channel_ForNewWay(List<byte> options)
        {
            this.recordingchannels.Clear();
            this.channelstandant.Clear();
            for (int i = 0; i < options.Count; i++)
            {
                string s = System.Convert.ToString(options[i]);
                
                this.recordingchannels.Add(new RecordingChannel.ComboList { ComboText = "WCh" + s, ComboValue = options[i] });
                channelstandant.Add(s);
            }

            // Both lists were cleared above, so an empty options list leaves no choices and no
            // keys.
            if (options.Count == 0)
            {
                this._Del_Channel();
            }            
        }
        /// <summary>
        /// Matches on the display text rather than the value: dispvalue 7 gives the key "7" and
        /// looks for the entry "WCh7". The loop keeps going after a match, so the last match is
        /// returned, or -1 when the key is absent.
        /// </summary>
        public int _Display_Channel(byte dispvalue)
        {
            int index = -1;
            string s = System.Convert.ToString(dispvalue);
            if (channelstandant.Contains(s))
            {
                for(int i=0;i<recordingchannels.Count;i++)
                {
                    if (recordingchannels[i].ComboText == "WCh" + s)
                    {
                        index = i;
                    }
                }
            }

            return index;
        }
        /// <summary>
        /// Writes Ch only for a valid index; -1 or an index past the end returns false and leaves
        /// Ch unchanged.
        /// </summary>
        public bool _Real_Channel(int selectedIndex, ref byte Ch)
        {
            bool ret = false;
            if ((recordingchannels.Count > selectedIndex) && (selectedIndex != -1))
            {
                Ch = recordingchannels[selectedIndex].ComboValue;
                ret = true;
            }

            return ret;
        }
    }
	
    public class TabWirlog_TAB : TAB, BasicDef.INeedToKnowSourceWindow, BasicDef.ICanGiveMessageBox, DataCollections.ICanUpdateSaveTunnel
    {
        public override string ToString()
        {
            return "TABWirlog wireless tab";
        }

        /// <summary>
        /// -1 means no channel selected until the first successful read sets both fields.
        /// </summary>
        private int channel_selected = -1;
        public int channel_selected_before = -1;

        public TabWirlog_TAB()
        {
            GeLog._LogLog(ToString());
            ChannelText = new RecordingChannel( 80);
        }

        public enum Collections
        {
            /// <summary>
            /// Index into memberList, matching the single member added by _defineMembers.
            /// </summary>
            Wirelesslog = 0,
        }

        public override string Collection_Name
        {
            get { return "TabWirlog"; }
        }

        public override List<string> NameList
        {
            get { List<string> ncs = new List<string>(); return ncs; }
        }

        protected override void _defineMembers()
        {
            this.memberList.Add(new WirelessLog());
        }

        public WirelessLog Wirelesslog
        {
            get { return (WirelessLog)memberList[0]; }
            set
            {
                memberList[0] = value;
            }
        }

        public int Channel_Selected
        {
            get { return this.channel_selected; }
            set 
            {
                this.channel_selected = value;
                base.OnPropertyChanged("Channel_Selected");
            }
        }

        protected override void _eachtab_do_when_savefinished_ok_rf()
        {
        }

        protected override void _eachtab_do_when_savefinished_ng_rf()
        {
        }

        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {
        }

        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {
        }

        public RecordingChannel ChannelText
        {
            get;
            set;
        }

        private delegate void Updata_Channel_Handler();
        private void _replace_channel(bool ret, System.Windows.Window wd)
        {
            GeLog._LogLog(ToString() + "TabWirlog  _replace_channel ");
            if (ret)
            {
                wd.Dispatcher.Invoke(new Updata_Channel_Handler(_replace_channel_do));
            }
        }

        private void _replace_channel_do()
        {
            GeLog._LogLog(ToString() + "TabWirlog _replace_channel_do ");
            try
            {
                List<byte> ops = new List<byte>();
                // The channel bytes come from WirelessLog, so this must run after
                // Wirelesslog._UpdateTunnel has read the device.
                ops = Wirelesslog._get_CH();
                this.ChannelText._Add_Channel_ForNewWay(ops);
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }
        }
        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + "TabWirlog _Update_Tunnel_Data ");
            // The online check comes first for every machine type; when offline, false is returned
            // and the retry title is shown even for a non-CCLINKMASTER machine.
            ret = this._check_if_online();
            Cmd1_01All cmd = new Cmd1_01All();

            if (ret)
            {
                if (TAB.machine_type == MasterSlave.MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
                {
                    ret = cmd._MakeNfcReady();
                    if (ret)
                    {
                        Wirelesslog._Init_Progress_Bar(this.progressbar, this.pb_password);
                        this.progressbar._Make_Not_Top();
                        Wirelesslog._TransWindowSource(this.windowSource);

                        // Each step receives the previous result, so a failed log read carries
                        // into _GetRecordingCH.
                        ret = Wirelesslog._UpdateTunnel(ret);

                        byte ch = 0;
                        ret = Wirelesslog._GetRecordingCH(ret, ref ch);
                        // Runs with true whatever ret is, so the channel choices are rebuilt even
                        // when reading the recording channel failed. Dispatcher.Invoke is
                        // synchronous, so the lookup below sees the new list.
                        _replace_channel(true, this.windowSource);

                        if (ret)
                        {                            
                            // Setting both fields to the same index means the following selection
                            // change is not treated as a user choice; the index is -1 if ch is not
                            // among the channels.
                            this.channel_selected_before = ChannelText._Display_Channel(ch);
                            this.Channel_Selected = ChannelText._Display_Channel(ch);
                        }
                    }

                    if (!ret)
                    {
                        this.progressbar._Update_Title(DisplayString.showstr.GetString("rstr_message_tabwirlogtunnelreaderr"),
                            System.Windows.Media.Color.FromRgb(255, 0, 0));
                    }
                    // For CCLINKMASTER the connection is closed here and again by the call before
                    // the return.
                    cmd._CloseNFC();
                }
                else
                {
                    // An online machine of any other type reads nothing and reports success.
                    ret = true;
                }
            }
            else
            {
                this.progressbar._Update_Title(DisplayString.showstr.GetString("rstr_message_retry_24v"),
                                    System.Windows.Media.Color.FromRgb(255, 0, 0));
            }
            
            cmd._CloseNFC();
            return ret;
        }
        /// <summary>
        /// Nothing is written on save for this tab; the incoming result is passed through.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            return ret;
        }

        public void Clear()
        {
            GeLog._LogLog(ToString() + "TabWirlog clear wirelesslog data ");
            System.Windows.MessageBoxButton messageBoxButtons = System.Windows.MessageBoxButton.YesNo;
            System.Windows.MessageBoxResult s = System.Windows.MessageBox.Show("Are you sure to clear wireless log data? ", "", messageBoxButtons);
            if (s == System.Windows.MessageBoxResult.Yes)
            {
                // Unlike TabEvent_TAB.Clear, the tab is not re-read afterwards and no result
                // message is shown.
                Wirelesslog._Clearwirelesslog();
            }
            else
            {
                
            }
        }

        public void SelectionChanged()
        {
            GeLog._LogLog(ToString() + "TabWirlog _be_sure_channel_change ");
            // Unlike the event tab, there is no rebuild flag here; only an empty channel list
            // stops the check.
            if (this.ChannelText.RecordingChannels.Count > 0)
            {
                Cmd1_01All _m_Command1_01 = new Cmd1_01All();
                if (_m_Command1_01._MakeNfcReady())
                {
                    if (this.Channel_Selected == this.channel_selected_before)
                    {

                    }
                    else
                    {
                        System.Windows.MessageBoxButton messageBoxButtons = System.Windows.MessageBoxButton.YesNo;
                        System.Windows.MessageBoxResult s = System.Windows.MessageBox.Show("Are you sure to change the recording channel? ", "", messageBoxButtons);
                        if (s == System.Windows.MessageBoxResult.Yes)
                        {
                            byte sele = 0;
                            // An invalid index is not saved and is reported as a failed save.
                            bool ret = this.ChannelText._Real_Channel(this.Channel_Selected, ref sele);
                            ret = ret && this.Wirelesslog._SaveRecordingCH(sele);
                            // Updated after a Yes whether the save worked or not, so the same
                            // selection is not asked about twice, though the failure is still
                            // reported.
                            this.channel_selected_before = this.Channel_Selected;
                            if (ret)
                            {
                                System.Windows.MessageBox.Show("Save RecordingCH Success.");
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Save RecordingCH Failed.");
                            }
                        }
                    }

                }
                // Called whether or not _MakeNfcReady succeeded.
                _m_Command1_01._CloseNFC();
            }
        }

        /// <summary>
        /// Runs even with an empty channel list. channel_selected_before changes only on a
        /// successful save, so after a failure the next close asks again.
        /// </summary>
        public void dropDownClosed()
        {
            GeLog._LogLog(ToString() + "TabWirlog _be_sure_channel_change_by_dropdownclosed ");
            Cmd1_01All _m_Command1_01 = new Cmd1_01All();
            if (_m_Command1_01._MakeNfcReady())
            {
                if (this.Channel_Selected == this.channel_selected_before)
                {

                }
                else
                {
                    System.Windows.MessageBoxButton messageBoxButtons = System.Windows.MessageBoxButton.YesNo;
                    System.Windows.MessageBoxResult s = System.Windows.MessageBox.Show("Are you sure to change the recording channel? ", "", messageBoxButtons);
                    if (s == System.Windows.MessageBoxResult.Yes)
                    {
                        byte sele = 0;
                        bool ret = this.ChannelText._Real_Channel(this.Channel_Selected, ref sele);
                        ret = ret && this.Wirelesslog._SaveRecordingCH(sele);
                        if (ret)
                        {
                            this.channel_selected_before = this.Channel_Selected;
                        }
                        if (ret)
                        {
                            System.Windows.MessageBox.Show("Save RecordingCH Success.");
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Save RecordingCH Failed.");
                        }
                    }
                }

            }
            // Called whether or not _MakeNfcReady succeeded.
            _m_Command1_01._CloseNFC();
        }
    }
}
