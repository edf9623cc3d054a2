/*
 * Drives the event tab: it reads the device's event data through the EventError and EventTag
 * members and lets the user clear events or pick the event channel. For the CCLINKMASTER machine
 * type, _UpdateTunnel opens a Cmd1_01All connection and reads the selected channel and the command
 * type. It then reads the tag, rebuilds the channel choices from the registered slaves, reads the
 * events, and closes the connection. The channel combo is refilled from ChannelText on the
 * window's dispatcher, and both selection fields are set to the device's channel so no change is
 * detected afterwards. SelectionChanged and dropDownClosed compare the two selection fields, ask
 * before saving a new channel, and close the connection again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.ToolKits;

using Quabelix.AddCommand;
using Quabelix.LanguageResource;
using System.Windows.Controls;

namespace Quabelix.Tabs
{
    public class TabEvent_TAB : TAB, BasicDef.INeedToKnowSourceWindow, BasicDef.ICanGiveMessageBox, DataCollections.ICanUpdateSaveTunnel
    {
        /// <summary>
        /// Must be set through _TransComboBox before _Update_Combo_Background runs, because that
        /// method uses it without a null check.
        /// </summary>
        protected ComboBox comboboxEvent;
        public override string ToString()
        {
            return "TABEvent eventerror tab";
        }

        private int channel_selected = 0;
        /// <summary>
        /// Last channel index confirmed or read from the device; a selection is treated as a change
        /// only when Channel_Selected differs from it.
        /// </summary>
        public int channel_selected_before = 0;

        private List<byte> combolist = new List<byte>();
        private List<RegistedSlaveInfo> slvinfolist = new List<RegistedSlaveInfo>();
        byte seleCH = 0;
        private string event_tag = "";

        private int error_selected = -1;

        /// <summary>
        /// Set while _UpdateTunnel rebuilds the channel combo and reads the events: the selection
        /// changes this causes (-1 when the items are cleared, then the index read) are not the
        /// user's choice and must neither ask nor reconnect the reader in use.
        /// </summary>
        private bool combo_rebuilding = false;

        public TabEvent_TAB()
        {
            GeLog._LogLog(ToString());
            // Until the first read replaces them, the choices are the defaults ch1 to ch127 with
            // no slave info.
            this.ChannelText = new EventChannel(127);
        }
        public void _TransComboBox(ComboBox comboboxevent)
        {
            comboboxEvent = comboboxevent;
        }
        /// <summary>
        /// The command types EventError._GetCmdType tells (the first byte of the Cmd1_83 reply).
        /// </summary>
        internal enum CmdFlag
        {
            newtcpcmd = 0,
            newhandheld = 1,
            oldhandheld = 2,
            errordeal = 3,
            nosupport = 4,
        }
        /// <summary>
        /// Values match the order in which _defineMembers adds the members, and the Eventerror and
        /// Eventtag properties cast memberList[0] and [1] by that order.
        /// </summary>
        public enum Collections
        {
            Eventerror = 0,
            Eventtag = 1,
        }

        public override string Collection_Name
        {
            get { return "TabEvent"; }
        }

        public override List<string> NameList
        {
            get { List<string> ncs = new List<string>(); return ncs; }
        }

        protected override void _defineMembers()
        {
            this.memberList.Add(new EventError());
            this.memberList.Add(new EventTag());
        }

        public EventError Eventerror
        {
            get { return (EventError)memberList[0]; }
            set
            {
                memberList[0] = value;
            }
        }

        public EventTag Eventtag
        {
            get { return (EventTag)memberList[1]; }
            set
            {
                memberList[1] = value;
            }
        }

        public int Channel_Selected
        {
            get { return this.channel_selected; }
            set
            {
                this.channel_selected = value;
                // Raises OnPropertyChanged so anything bound to Channel_Selected refreshes.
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

        public EventChannel ChannelText
        {
            get;
            set;
        }

        private delegate void Updata_Channel_Handler();
        private void _replace_channel(bool ret, System.Windows.Window wd)
        {
            GeLog._LogLog(ToString() + "TabEvent  _replace_channel ");
            if (ret)
            {
                // Dispatcher.Invoke runs synchronously, so ChannelText has already been rebuilt
                // when display_combo_list looks up the index next.
                wd.Dispatcher.Invoke(new Updata_Channel_Handler(_replace_channel_do));
            }
        }

        private void _replace_channel_do()
        {
            GeLog._LogLog(ToString() + "TabEvent _replace_channel_do ");
            try
            {
                List<byte> ops = new List<byte>();
                // Passes the combolist field itself; the new list created above is discarded.
                ops = this.combolist;
                this.ChannelText._Add_Channel_ForNewWay(ops, slvinfolist);
                _Update_Combo_Background();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so _UpdateTunnel continues with whatever
                // ChannelText holds.
                GeLog._LogLog(ex);
            }
        }
        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + "TabEvent _Update_Tunnel_Data ");
            // Any other machine type reads nothing and reports success.
            if (TAB.machine_type == MasterSlave.MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {

                Cmd1_01All cmd = new Cmd1_01All();


                ret = this._check_if_online();
                if (ret)
                {
                    ret = cmd._MakeNfcReady();
                    this.Eventerror._Init_Progress_Bar(this.progressbar, this.pb_password);
                    this.Eventerror._TransWindowSource(this.windowSource);
                    seleCH = this.Eventerror._GetSelectedCH();

                    // ret is passed by reference and can be turned false here; the tag read and
                    // the combo rebuild then see that result.
                    string cmdtype = this.Eventerror._GetCmdType(ref ret, seleCH);
                    
                    event_tag = this.Eventtag._GetTag(ret, cmdtype, seleCH);
                    this.Eventerror.eventtag = event_tag;

                    // Raised only around the combo rebuild and the event read, so SelectionChanged
                    // ignores the selection changes they cause.
                    combo_rebuilding = true;
                    this.display_combo_list(ret);

                    ret = this.Eventerror._UpdateTunnel(ret, seleCH);
                    combo_rebuilding = false;

                    if (!ret)
                    {
                        this.progressbar?._Update_Title(DisplayString.showstr.GetString("rstr_message_tabeventtunnelreaderr"),
                            System.Windows.Media.Color.FromRgb(255, 0, 0));
                    }
                }
                else
                {
                    this.progressbar?._Update_Title(DisplayString.showstr.GetString("rstr_message_retry_24v"),
                                    System.Windows.Media.Color.FromRgb(255, 0, 0));
                }
                // Runs whether or not the device was online, so each update within this branch
                // closes the connection it opened.
                cmd._CloseNFC();
            }
            else
            {
                ret = true;
            }
            
            return ret;
        }

        private void display_combo_list(bool ret)
        {
            //get the registered slave information
            if (ret)
            {
                // ret is passed on by reference through both reads, so a failed slave-info read
                // stops _replace_channel from rebuilding the choices.
                combolist = this.Eventerror._get_regi_info(ref ret);

                this.slvinfolist.Clear();
                this.slvinfolist = this.Eventerror._GetSlaveInfo(ref ret);

                this._replace_channel(ret, windowSource);

                // Both fields get the same index, so the selection change that follows finds
                // nothing to confirm; the index is -1 when seleCH is not among the channels read.
                this.channel_selected_before = ChannelText._Display_Channel(seleCH);
                this.Channel_Selected = ChannelText._Display_Channel(seleCH);
            }
        }
        /// <summary>
        /// Nothing is written on save for this tab; the incoming result is passed through.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            return ret;
        }


        public void Clear(int seledindex)
        {
            GeLog._LogLog(ToString() + "TabEvent clear event data ");
            System.Windows.MessageBoxButton messageBoxButtons = System.Windows.MessageBoxButton.YesNo;
            System.Windows.MessageBoxResult s = System.Windows.MessageBox.Show("Are you sure to clear event data? ", "", messageBoxButtons);
            if (s == System.Windows.MessageBoxResult.Yes)
            {
                bool ret = true;

                // The channel is read from the device again rather than taken from the combo.
                seleCH = this.Eventerror._GetSelectedCH();
                ret = this.Eventerror._ClearEvent(ret, seleCH);

                if (ret)
                {
                    // Re-reads the whole tab so the cleared data and the channel list are shown;
                    // for a non-CCLINKMASTER machine this returns true and "Success!" appears.
                    ret = this._UpdateTunnel(ret);
                    if (ret)
                    {
                        System.Windows.MessageBox.Show("Success!");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Clear Failed!");
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Clear failed!");
                }
            }
            else
            {
                
            }
        }
        public void _Update_Combo_Background()
        {
            // Clearing the items resets the combo's selection, which is why _UpdateTunnel raises
            // combo_rebuilding around this rebuild.
            comboboxEvent.Items.Clear();
            if (ChannelText.EventChannels.Count > 0)
            {
                for (int i = 0; i < ChannelText.EventChannels.Count; i++)
                {
                    // The ComboList objects themselves are added, so the combo's index equals the
                    // ChannelText index.
                    comboboxEvent.Items.Add(ChannelText.EventChannels[i]);
                }
            }
        }
        public void SelectionChanged()
        {
            GeLog._LogLog(ToString() + "TabEvent _be_sure_channel_change ");
            // Nothing happens when there are no channels or while _UpdateTunnel is rebuilding the
            // combo.
            if (this.ChannelText.EventChannels.Count > 0 && !combo_rebuilding)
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
                        System.Windows.MessageBoxResult s = System.Windows.MessageBox.Show("Are you sure to change the channel? ", "", messageBoxButtons);
                        if (s == System.Windows.MessageBoxResult.Yes)
                        {
                            byte sele = 0;
                            // An invalid index is not saved. No message is shown either way.
                            bool ret = this.ChannelText._Real_Channel(this.Channel_Selected, ref sele);
                            ret = ret && this.Eventerror._SaveEventCH(sele);

                            // Updated after a Yes whether or not the save worked, so the same
                            // selection is not asked about again.
                            this.channel_selected_before = this.Channel_Selected;
                        }
                    }

                }
                // Called whether or not _MakeNfcReady succeeded.
                _m_Command1_01._CloseNFC();
            }
        }

        /// <summary>
        /// Unlike SelectionChanged, this runs even with no channels or during a rebuild.
        /// channel_selected_before changes only after a successful save, so after a failed save the
        /// next close asks again.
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
                        ret = ret && this.Eventerror._SaveEventCH(sele);
                        if (ret)
                        {
                            this.channel_selected_before = this.Channel_Selected;
                        }
                    }
                }

            }
            _m_Command1_01._CloseNFC();
        }
    }
}
