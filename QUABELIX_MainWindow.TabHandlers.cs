/*
 * Wires the main window's tab controls to per-tab objects and routes their events to them. Setup
 * helpers bind lists and grids to collections on tabiocc, tabwirlog, tabevent and the tab3
 * objects, and refresh or save handlers usually pass the window in with _TransWindowSource before
 * calling _Update or _Save. Export and clear actions on the wireless-log and event tabs check
 * _check_if_online first and show "No Power" when it fails. _GiveMessage turns numeric codes into
 * localized message boxes. When the window becomes enabled again after an NFC step,
 * MainWindow_NFC_IsEnabledChanged reads shared TAB state and moves radio buttons and tabs to match
 * the machine series and master/slave role.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Quabelix.Tabs;
using System.Windows.Input;
using Quabelix.ToolKits;
using Microsoft.Win32;
using System.Collections.Generic;
using Quabelix.BasicDef;
using System.Windows.Data;
using Quabelix.AddCommand;
using Quabelix.MasterSlave;
using Quabelix.LanguageResource;
using System.Windows.Threading;
using System.ComponentModel;

namespace Quabelix
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class QUABELIX_MainWindow : Window, INeedToKnowAdminOrNot, ICanGiveMessageBox
    {
        public void system_cclink_timeout_TextChanged(object sender, TextChangedEventArgs e)
        {

            if( system_cclink_timeout.Text==null && system_cclink_timeout.Text=="")
            {
                return;
            }
            else
            {
                // The pattern accepts zero or more digits, so an empty box matches and shows
                // nothing. "150" matches; "15s" or "-1" fails and brings up the message box. The
                // text is not reverted, so the rejected value stays in the box.
                string strRegex = @"^[0-9]*$";
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(system_cclink_timeout.Text, strRegex);
                    if (m.Success)
                    {
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Block contains illegal characters.");
                    }
            }


        }

        /// <summary>
        /// Logs the call and then checks whether the protocol is available on TAB. When it is not,
        /// the message text comes from the CC-Link system-settings tab object
        /// (tab3cclinksys._MessageString) and is shown modally.
        /// </summary>
        public void system_cclink_combo_protocol(object sender, EventArgs e)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + "  system_cclink_combo_protocol ");
            ComboBox tempcombo = (ComboBox)(sender);
            // The index is read after the ComboBox has already applied the user's new selection.
            int ind = tempcombo.SelectedIndex;

            if (TAB.If_Protocol_Available)
            {
            }
            else
            {
                tempcombo.SelectedIndex = ind;
                string st = this.tab3cclinksys._MessageString();
                System.Windows.MessageBox.Show(st);
               
            }
        }



        /// <summary>
        /// Binds the four CC-Link IO list views, each to the list collection of the matching
        /// tabiocc member: RX, RY, RWR and RWW. The controls share the collection instances held by
        /// tabiocc, so _refreshTab2ccDo works on these same objects later.
        /// </summary>
        private void _set_tabiocc()
        {
            GeLog._LogLog(this.ToString() + " start to set TabIOCC. ");

            this.iocc_rx_list.DataContext = this.tabiocc.RX.RxList;
            this.iocc_ry_list.DataContext = this.tabiocc.RY.RyList;
            this.iocc_rwr_list.DataContext = this.tabiocc.RWR.RwrList;
            this.iocc_rww_list.DataContext = this.tabiocc.RWW.RwwList;
            
         }

        private void _tab2_cclink_btn_clicked_refresh(object sender, RoutedEventArgs e)
        {
            _refreshTab2ccDo();
        }
        /// <summary>
        /// Maps the selected CC-Link sub-tab (0 to 3) onto tabiocc.seleIndex, then passes the
        /// window in and updates. Any other index, such as -1 when no sub-tab is selected, falls
        /// through the switch and nothing is refreshed.
        /// </summary>
        public void _refreshTab2ccDo()
        {
            switch (io_cclink_tab_control.SelectedIndex)
            {
                case 0:
                    // seleIndex is assigned before _TransWindowSource and _Update so the value is
                    // already in place when those calls run. Cases 1 to 3 follow the same order.
                    this.tabiocc.seleIndex = 0;
                    this.tabiocc._TransWindowSource(this);
                    this.tabiocc._Update();
                    break;
                case 1:
                    this.tabiocc.seleIndex = 1;
                    this.tabiocc._TransWindowSource(this);
                    this.tabiocc._Update();
                    break;
                case 2:
                    this.tabiocc.seleIndex = 2;
                    this.tabiocc._TransWindowSource(this);
                    this.tabiocc._Update();
                    break;
                case 3:
                    this.tabiocc.seleIndex = 3;
                    this.tabiocc._TransWindowSource(this);
                    this.tabiocc._Update();
                    break;
            }
        }
        private void io_cclink_tab_control_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Binds the wireless-log grid to the tabwirlog object itself. The recording-channel
        /// ComboBox lists RecordingChannels and shows each item's ComboText property.
        /// </summary>
        private void _set_tabwirlog()
        {
            GeLog._LogLog(this.ToString() + " start to set TabWirlog. ");

            this.tabwirlog_grid_Wireless.DataContext = this.tabwirlog;

            this.combo_recording_ch.ItemsSource = this.tabwirlog.ChannelText.RecordingChannels;
            this.combo_recording_ch.DisplayMemberPath = "ComboText";


            // The input and output lists share one WirelessLogList collection, so clearing or
            // refilling it affects both views at once.
            this.wireless_input_list.DataContext = this.tabwirlog.Wirelesslog.WirelessLogList;
            this.wireless_output_list.DataContext = this.tabwirlog.Wirelesslog.WirelessLogList;

        }

        private void _tabwirlog_btn_clicked_refresh(object sender, RoutedEventArgs e)
        {

            // The list is emptied before the window is handed over and _Update runs, so a refresh
            // starts from an empty list rather than adding to old rows.
            this.tabwirlog.Wirelesslog.WirelessLogList.Clear();
            this.tabwirlog._TransWindowSource(this);
            this.tabwirlog._Update();

        }



        /// <summary>
        /// Clears the wireless log only when _check_if_online returns true. Otherwise it shows "No
        /// Power" and leaves the data untouched.
        /// </summary>
        private void _tabwirlog_btn_clicked_clear(object sender, RoutedEventArgs e)
        {
            bool ret = tabwirlog.Wirelesslog._check_if_online();
            if (ret==true)
            {
                this.tabwirlog.Clear();
            }
            else
            {
                MessageBox.Show("No Power");
            }



        }

        private void combo_recording_ch_selectionchanged(object sender, SelectionChangedEventArgs e)
        {
            this.tabwirlog.SelectionChanged();

        }

        private void combo_recording_ch_dropdownclosed(object sender, EventArgs e)
        {
            this.tabwirlog.dropDownClosed();
        }

        /// <summary>
        /// The export only runs when all of these hold: the unit is online, a channel is selected,
        /// the recording channel can be read, at least one slave is registered, the channel appears
        /// in Recordch_list, and the user confirms with OK. If the slave count is zero or the
        /// channel is missing from the list, it stops without any message.
        /// </summary>
        private void _tabwirlog_btn_click_export(object sender, RoutedEventArgs e)
        {
            bool ret = tabwirlog.Wirelesslog._check_if_online();
            if (ret == true)
            {
                    Cmd1_01All cmd1_01 = new Cmd1_01All();
                    // ret carries the NFC-ready result into _get_regi_slavenum (by ref) and then
                    // into _GetRecordingCH. Each step receives the outcome of the step before it.
                    ret = cmd1_01._MakeNfcReady();
                    int slvregisted=tabwirlog.Wirelesslog._get_regi_slavenum(ref ret);
                    // A Channel_Selected value of -1 means no recording channel is selected.
                    if (tabwirlog.Channel_Selected == -1)
                    {
                        MessageBox.Show("No Channel Be Selected.");
                    }
                    else
                    {
                        byte Recordingch = 0;
                        ret = tabwirlog.Wirelesslog._GetRecordingCH(ret, ref Recordingch);
                        if (ret == true)
                        {

                            if (slvregisted > 0)
                            {
                                if (tabwirlog.Wirelesslog.Recordch_list.Contains(Recordingch) == true)
                                {
                                    MessageBoxResult res = MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tofilebesure"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), MessageBoxButton.OKCancel);
                                    if (res == MessageBoxResult.OK)
                                    {
                                        File_Export(slvregisted, Recordingch, ret);
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Can not get RecordingCH.");
                        }
                    }
                    // Paired with _MakeNfcReady at the start of the online branch. It runs
                    // whichever inner branch was taken, including the no-channel and read-failure
                    // paths.
                    cmd1_01._CloseNFC();
            }
            else
            {
                MessageBox.Show("No Power");
            }
        }


        /// <summary>
        /// Asks for a folder first and does nothing if that dialog is cancelled. It builds the
        /// slave PID string and slot text for channel ch. A SaveFileDialog is configured with the
        /// chosen folder but is not shown here; it is handed to _get_all_data_for_export along with
        /// the folder dialog.
        /// </summary>
        private void File_Export(int slvregisted, byte ch,bool ret)
        {

            System.Windows.Forms.FolderBrowserDialog file_read;
            file_read = new System.Windows.Forms.FolderBrowserDialog();
            string slvpidstr = "";
            if (file_read.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Each entry is a byte list whose first byte is a channel and whose next four
                // bytes form the PID. Example: {3, 0x0A, 0x1B, 0x00, 0xFF} with ch 3 gives
                // "0A1B00FF". If several entries match, the last one wins. If none match,
                // slvpidstr stays empty.
                foreach (List<byte> n in tabwirlog.Wirelesslog.no_dummy_slavepid)
                {
                    if (n.Count > 0)
                    {
                        if (ch==n[0])
                        {
                            byte i = n[1];
                            byte j = n[2];
                            byte k = n[3];
                            byte m = n[4];
                            slvpidstr = i.ToString("X2") + j.ToString("X2") + k.ToString("X2") + m.ToString("X2");
                        }
                    }
                }

                // The slot is the channel number in decimal, so ch 3 becomes "3".
                string slot = ch.ToString();
                string mstpid = tab1.UInfo.MstPID; 

                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "(*.csv)|*.csv";
                sfd.RestoreDirectory = true;
                sfd.InitialDirectory = file_read.SelectedPath;

                string dirpath = sfd.InitialDirectory;
                // The export proceeds only when _check_file_open returns true. A false result
                // brings up the "Same name file is opening" message instead.
                bool fileopened=tabwirlog.Wirelesslog._check_file_open(dirpath);
                if (fileopened==true)
                {
                    tabwirlog.Wirelesslog._get_all_data_for_export(this, sfd, mstpid, file_read, slot, slvpidstr);
                }
                else
                {
                    MessageBox.Show("Same name file is opening");
                }

            }
        }


        /// <summary>
        /// Binds the event grid to tabevent, the list to EventerrorList and the tag area to
        /// Eventtag. It then gives tabevent the window and the channel ComboBox so it can reach
        /// them directly.
        /// </summary>
        private void _set_tabevent()
        {
            GeLog._LogLog(this.ToString() + " start to set TabEvent. ");

            this.tab_grid_Event.DataContext = this.tabevent;

            this.event_tab_list.DataContext = tabevent.Eventerror.EventerrorList;
            this.event_tag.DataContext = tabevent.Eventtag;
            this.tabevent._TransWindowSource(this);
            this.tabevent._TransComboBox(combox_event_ch);


        }

        private void _tabevent_btn_clicked_refresh(object sender, RoutedEventArgs e)
        {
            // Unlike the other refresh handlers, this one calls _Update without passing the window
            // first. It relies on the window handed over in _set_tabevent.
            this.tabevent._Update();
        }

        /// <summary>
        /// Sorts the event list when a column header is clicked. Clicks that do not come from a
        /// GridViewColumnHeader are ignored, as are headers without a column, such as the filler
        /// header.
        /// </summary>
        private void evevt_test_sort(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (e.OriginalSource is GridViewColumnHeader)
            { 
                GridViewColumn column = (headerClicked).Column;
                if (column != null)
                {
                    // The sort key is the property path of the column's DisplayMemberBinding.
                    string sortBy = (column.DisplayMemberBinding as Binding).Path.Path;
                    SortDescriptionCollection sdc = event_tab_list.Items.SortDescriptions;
                    ListSortDirection lsd = ListSortDirection.Ascending; 

                    if (sdc.Count > 0)
                    {
                        // Flips the existing direction: Ascending is 0 and Descending is 1, so
                        // (0+1)%2 gives 1 and (1+1)%2 gives 0. The flip ignores which column was
                        // sorted before. After an ascending sort on one column, clicking another
                        // column sorts it descending.
                        lsd = (ListSortDirection)(((int)(sdc[0].Direction)+1) % 2);
                        sdc.Clear();
                    }
                    // Only one sort description is kept at a time, and the first click on an
                    // unsorted list sorts ascending.
                    sdc.Add(new SortDescription(sortBy, lsd));
                }

            }
        }

        /// <summary>
        /// Runs the same online check, confirmation, folder choice and file-open check as the
        /// wireless-log export. It then delegates to _export_event_tab_data; no slave or channel
        /// lookup is involved.
        /// </summary>
        private void _tabevent_btn_clicked_export(object sender, RoutedEventArgs e)
        {

            bool ret = tabevent.Eventerror._check_if_online();
            if (ret == true)
            {
                MessageBoxResult res = MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tofilebesure"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), MessageBoxButton.OKCancel);
                if (res == MessageBoxResult.OK)
                {
                System.Windows.Forms.FolderBrowserDialog file_read;
                file_read = new System.Windows.Forms.FolderBrowserDialog();
                if (file_read.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                    sfd.Filter = "(*.csv)|*.csv";
                    sfd.RestoreDirectory = true;
                    sfd.InitialDirectory = file_read.SelectedPath;

                    string dirpath = sfd.InitialDirectory;
                    bool fileopened=tabevent.Eventerror._check_file_open(dirpath);
                    if (fileopened==true)
                    {
                        tabevent.Eventerror._export_event_tab_data(this, sfd, file_read);
                    }
                    else
                    {
                        MessageBox.Show("Same name file is opening");
                    }

                }
                }
            }
            else
            {
                MessageBox.Show("No Power");
            }
        }
     
        private void _tabevent_btn_clicked_clear(object sender, RoutedEventArgs e)
        {
            bool ret = tabevent.Eventerror._check_if_online();
            if (ret == true)
            {
                // The clear is always requested with channel 0, whatever the event channel
                // ComboBox shows.
                int ch = 0;
                this.tabevent.Clear(ch);
            }
            else
            {
                MessageBox.Show("No Power");
            }
        }

        private void combox_event_ch_selechanged(object sender, SelectionChangedEventArgs e)
        {
            this.tabevent.SelectionChanged();
        }

        private void combo_event_ch_dropdownclosed(object sender, EventArgs e)
        {
            this.tabevent.dropDownClosed();
        }

        private void _set_tab3_iolinkset()
        {
            // Binds the IO-Link property area to the first entry of the tab3iolink member list.
            bds_Prop_IOLink.DataContext = this.tab3iolink.MemberList[0];

        }

        private void _tab3_iolinksetting_btn_clicked_saveall(object sender, RoutedEventArgs e)
        {

            GeLog._LogLog(this.ToString() + " start to save Tab3 IOLink Setting."); //#log
            // The window is passed in before _Save, in the same order the refresh handlers use
            // before _Update.
            this.tab3iolink._TransWindowSource(this);
            this.tab3iolink._Save();

        }


        private void _tab3_iolinksetting_clickedfactory_default(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " Tab3 IOLink setting start to use default values."); //#log
            this.tab3iolink._UseDefault();
        }


        /// <summary>
        /// Sets the cursor back to an arrow before any box appears. It then shows the localized
        /// string for code sn. Codes 10 and 11 show the same text. Numbers outside 0 to 31 show
        /// nothing.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            GeLog._LogLog(this.ToString() + "  _Give_Message "); 
            MouseWithTimeOut.SetCursor(Cursors.Arrow);

            switch (sn)
            {
                case 1:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tree_reseted"));
                    break;
                case 2:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_device_is_in_regi_mode"));
                    break;
                case 3:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_err_connect"));
                    break;
                case 4:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_encanadmin"));
                    break;

                //Tab2
                case 0:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erronread"));
                    break;
                case 5:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erronchnl"));
                    break;
                case 6:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erroninputpts"));
                    break;
                case 7:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_error"));
                    break;
                case 8:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_syserr"));
                    break;
                case 9:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_errfindslv"));
                    break;
                case 10:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_plzrfresh"));
                    break;
                case 11:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_plzrfresh"));
                    break;
                case 12:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_thisisdiag"));
                    break;
                case 13:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_norealslotat"));
                    break;
                case 14:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_itisdummy"));
                    break;
                case 15:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_refreshfirst"));
                    break;
                case 16:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_diffmodule"));
                    break;
                case 17:
                    MessageBox
                        .Show(DisplayString.showstr.GetString("rstr_message_fromfileok"));
                    break;
                case 18:
                    MessageBox.Show(DisplayString.showstr
                        .GetString("rstr_message_fromfilefailed"));
                    break;
                case 19:
                    MessageBox.Show(DisplayString.showstr
                        .GetString("rstr_message_tofileok"));
                    break;
                case 20:
                    MessageBox.Show(DisplayString.showstr
                        .GetString("rstr_message_tofilng"));
                    break;
                case 21:
                    MessageBox.Show(DisplayString.showstr
                        .GetString("rstr_message_tofileerronaccessfile"));
                    break;
                case 22:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_slv_auto_reset"));
                    break;
                case 23:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_slv_reset_request_send_fail"));
                    break;
                case 24:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tab2_enforcemodechange_ok"));
                    break;
                case 25:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tab2_enforcemodechange_failed"));
                    break;
                case 26:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tab2_slvlost"));
                    break;
                case 27:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_retry_24v"));
                    break;
                case 28:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tagmodify_tagmodifyok"));
                    break;
                case 29:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tagmodify_tagmodifyng"));
                    break;
                case 30:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_returnfactoryok"));
                    break;
                case 31:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_unknown_type"));
                    break;





            }


        }
        /// <summary>
        /// Casts the enum to int, so each MessageTypes value's number must match a case in
        /// _GiveMessage. For example, a value numbered 3 shows the connection-error text.
        /// </summary>
        public void _Give_Message(MessageTypes mt)
        {
            this._GiveMessage((int)mt);
        }


        //Tab3 Fuction Block

        private void button_tab3_returnfactory_Click(object sender, RoutedEventArgs e)
        {
            // Asks twice. The second question only appears when the first is answered Yes, and
            // both boxes default to No. The factory reset runs only after two Yes answers.
            bool ret=_be_sure_import_returnfactoryver();
            ret = _be_sure_import_again_returnfactoryver(ret);
            if (ret == true)
            {
                _doReturnFactory();
            }
        }
        /// <summary>
        /// Loads the init file name for the current machine type into the file_read field. Unless
        /// the name is "dontneed", it refreshes Tab3 and raises import_request and clearRegiFlag.
        /// _doTab3Specila checks import_request later and calls _doImportAfterRefresh, so the
        /// import happens after the refresh completes. isReturnFactory is set in both cases.
        /// </summary>
        private void _doReturnFactory()
        {
            bool ifMaster = tab_com.If_Master;
            MachineTypeManager.MACHINE_TYPES machinetype = tab_com.Machine_Type;

            file_read = new System.Windows.Forms.OpenFileDialog();
            file_read.FileName = InitFile._TellInitFileName(machinetype);
            if (file_read.FileName != "dontneed")
            {
                _refreshTab3Do();

                import_request = true;
                clearRegiFlag = true;
            }
            isReturnFactory = true;
        }

        private bool _be_sure_import_returnfactoryver()
        {

            bool iforgo;
            // The initial true is always overwritten by the switch below.
            iforgo = true;
            MessageBoxButton button = MessageBoxButton.YesNo;
            MessageBoxResult result = MessageBox.Show(
            DisplayString.showstr.GetString("rstr_message_areyousurefactory"),
                DisplayString.showstr.GetString("rstr_title_popwin_alert"),
                            button, MessageBoxImage.Asterisk, MessageBoxResult.No);
            // Only Yes returns true. No, and any other result such as closing the box, return
            // false.
            switch (result)
            {
                case MessageBoxResult.Yes:
                    iforgo = true;
                    break;
                case MessageBoxResult.No:
                    iforgo = false;
                    break;

                default:
                    iforgo = false;
                    break;

            }


            return iforgo;

        }
        /// <summary>
        /// Passes ret through unchanged when it is already false, so the second question is only
        /// asked after a Yes.
        /// </summary>
        private bool _be_sure_import_again_returnfactoryver(bool ret)
        {

            if (ret == true)
            {
                MessageBoxButton button = MessageBoxButton.YesNo;
                MessageBoxResult result = MessageBox.Show(DisplayString.showstr.GetString("rstr_message_areyousurefactoryagain"),
                    DisplayString.showstr.GetString("rstr_title_popwin_alert"),
                                    button, MessageBoxImage.Asterisk, MessageBoxResult.No);
                switch (result)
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
            }

            return ret;

        }
        /// <summary>
        /// Runs the seven Tab3 binding helpers, covering unit, Ethernet, IO, system, CC-Link
        /// system, IO-Link and advanced IO.
        /// </summary>
        private void _set_tab3()
        {
            GeLog._LogLog(this.ToString() + " start to set Tab3 binding. ");
            _set_tab3_unitset();
            _set_tab3_ethnetset();
            _set_tab3_io();
            _set_tab3_sysset();
            _set_tab3_cclink_sysset();
            _set_tab3_iolinkset();
            _set_tab3_io_advance();
        }

        private void _tab3_btn_clicked_refresh(object sender, RoutedEventArgs e)
        {
            _refreshTab3Do();
        }

        /// <summary>
        /// Refreshes only the Tab3 page whose radio button is checked. The buttons are tested in a
        /// fixed order and the first checked one wins. If none is checked, nothing happens. This is
        /// also called from _doReturnFactory.
        /// </summary>
        private void _refreshTab3Do()
        {

            GeLog._LogLog(this.ToString() + " start to update Tab3."); //#log
            if (this.rb_UnitSet.IsChecked == true)
            {
                // The unit page alone calls ClearWuzei before the window is passed in and _Update
                // runs.
                this.tab3unit.ClearWuzei();
                this.tab3unit._TransWindowSource(this);
                this.tab3unit._Update();
            }
            else if (this.rb_EtherSet.IsChecked == true)
            {
                    this.tab3eth._TransWindowSource(this);
                    this.tab3eth._Update();
            }
            else if (this.rb_IOSet.IsChecked == true)
            {
                this.tab3io._TransWindowSource(this);
                this.tab3io._Update();
            }
            else if (this.rb_IOSet_Advance.IsChecked == true)
            {
                this.tab3ioadvance._TransWindowSource(this);
                this.tab3ioadvance._Update();
            }
            else if (this.rb_SysSet.IsChecked == true)
            {
                this.tab3sys._TransWindowSource(this);
                this.tab3sys._Update();
            }
            else if (this.rb_SysSet_CCLink.IsChecked == true)
            {
                this.tab3cclinksys._TransWindowSource(this);
                this.tab3cclinksys._Update();
            }
            else if (this.rb_IolinkSet.IsChecked == true)
            {
                this.tab3iolink._TransWindowSource(this);
                this.tab3iolink._Update();
            }
            else if (this.rb_CCLinkSet.IsChecked == true)
            {
                this.uc_cclink.tab3cclink._TransWindowSource(this);
                this.uc_cclink.tab3cclink._Update();
            }
            else
            {

            }
        }

        private void button_tab3_resetslave_Click(object sender, RoutedEventArgs e)
        {
            _reset_slave();
        }


        //Tab3

        private void _set_tab3_ethnetset()
        {
            // MemberList[1] holds the Ethernet properties, and MemberList[0] feeds the MAC/IP
            // status area.
            bds_Prop_Ethernet.DataContext = this.tab3eth.MemberList[1];
            sta_Tab3MacIP.DataContext = this.tab3eth.MemberList[0];
            this._bind_dhcp_because_it_is_in_macip_sta_now();
        }

        private void _bind_dhcp_because_it_is_in_macip_sta_now()
        {
            GeLog._LogLog(this.ToString() + " binding DHCP area.");  //#log
            // The DHCP text box and both DHCP ComboBoxes share MemberList[1] with the Ethernet
            // property area.
            this.tbox_dhcp.DataContext = this.tab3eth.MemberList[1];
            this.combo_dhcp_oldver.DataContext = this.tab3eth.MemberList[1];
            this.combo_dhcp_newver.DataContext = this.tab3eth.MemberList[1];

        }

        private void _tab3_ethernetsetting_btn_clicked_saveall(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " start to save Tab3 Ethernet Setting."); //#log
            bool ret = false;

            // IP checking is enabled when the visible DHCP ComboBox, new or old, has index 0
            // selected. Example: new box visible with index 0 gives true. New box visible with
            // index 1 and the old box hidden gives false.
            if (combo_dhcp_newver.Visibility == Visibility.Visible &&
                combo_dhcp_newver.SelectedIndex == 0)
            {
                ret = true;
            }
            else if (combo_dhcp_oldver.Visibility == Visibility.Visible &&
                     combo_dhcp_oldver.SelectedIndex == 0
                )
            {
                ret = true;
            }

            if (ret == true)
            {
                // IfCheckIp is set on Tab3_Collection_MacIP itself rather than on an instance, and
                // it is set before _Save runs.
                Tab3_Collection_MacIP.IfCheckIp = true;
                GeLog._LogLog(this.ToString() + " IP check function activated."); //#log
            }
            else
            {
                Tab3_Collection_MacIP.IfCheckIp = false;
                GeLog._LogLog(this.ToString() + " IP check function cancelled."); //#log
            }

            this.tab3eth._TransWindowSource(this);
            this.tab3eth._Save();
        }

        private void _tab3_ethsetting_clickedfactory_default(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " Tab3 Ethernet setting start to use default values."); //#log
            this.tab3eth._UseDefault();
        }


        private void _tab3_btn_clicked_reg_to_free(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " reg to free btn clicked."); //#log
            this.tab3io._Reg_to_Free();
        }

        private void _tab3_btn_clicked_free_to_reg(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " free to reg btn clicked."); //#log
            this.tab3io._Free_to_Regi();
        }

        private void _tab3_btn_clicked_save_registinfo(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " start to save slave registration."); //#log
            // Unlike the neighbouring handlers, the window is passed straight into _Save_Tunnel
            // instead of through _TransWindowSource.
            this.tab3io._Save_Tunnel(this);
        }

        private void _insertDummyButtonPressed(object sender, RoutedEventArgs e)
        {
            // Passes the selected indexes of the two dummy-count ComboBoxes. A box with nothing
            // selected passes -1.
            this.tab3io._Insert_Dummy(this.cbDummyInNum.SelectedIndex, this.cbDummyOutNum.SelectedIndex);
        }

        /// <summary>
        /// Acts only when the window turns enabled, which marks the end of an NFC step. It reads
        /// the online, role, series, firmware and advance state from TAB and updates the tree and
        /// common-tab views. It then runs the regi-mode switch, the Tab3 and TabIO adjustments, and
        /// the temporary-type check, in that order.
        /// </summary>
        private void MainWindow_NFC_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + "  MainWindow_NFC_IsEnabledChanged "); 
            if (this.IsEnabled)
            {
                // Records that the enabled-to-true transition has happened.
                isenabledchangedtotrue_happend=true;

                GeLog._LogLog(this.ToString() + " NFC progress over, back to mainwindow.");

                TAB._Check_Master_Slave_Changed_And_Give_Message(); //dislpay master/ slave state
                bool ifOnline = TAB.If_online_common;
                bool ifMaster = TAB.If_Master_Common;
                bool ifSlave = TAB.If_Slave_Common;
                bool ifStandard = TAB.if_Standard_Common;
                bool ifnewfirmware = TAB.IfNewFirmWare;
                MachineTypeManager.MACHINE_TYPES machinetype = TAB.machine_type;
                
                bool ret = TAB.If_LastUpdate_OK;
                bool fix_ret = TAB.If_LastUpdate_RFOK;

                _changeTreeUnitInfoVisbility(ifOnline, fix_ret);
                _transStatusToCommonTabToChangeView(ifOnline, ifMaster, ifSlave, machinetype, ifStandard, ifnewfirmware);

                bool ifAdvence = TAB.If_Advence_Common;

                _transTab3IoModeToCommonTabToChangeView(ifAdvence);


                this._doRegiModeSwitch();
                this._doTab3Specila();
                this._doTabIOSpecila();
                this._doTemporaryTypeCheck();


                if (tab_MainTab.SelectedIndex == 0)
                {
                    this.tab1.TreeInfo._UpdateTreeView();
                         
                    // On the first main tab, a new 10 ms DispatcherTimer is started after the tree
                    // update and calls afterTimeOver. Each enabling while tab 0 is shown replaces
                    // the waitovertimer field with a new timer.
                    waitovertimer = new DispatcherTimer();
                    waitovertimer.Tick += new EventHandler(afterTimeOver);
                    waitovertimer.Interval = TimeSpan.FromMilliseconds(10);
                    waitovertimer.Start();
                }



            }

        }

        /// <summary>
        /// Shows the temporary-type message once and clears the MachineTypeManager flag. A later
        /// enabling will not repeat it unless the flag is set again.
        /// </summary>
        private void _doTemporaryTypeCheck()
        {
            if (MachineTypeManager.IfTemporaryType)
            {
                this._Give_Message(MessageTypes.machine_type_Temporary);
                MachineTypeManager.IfTemporaryType = false;
            }
        }

        /// <summary>
        /// Corrects the selected Tab3 page, or the main tab, after the machine series or
        /// master/slave role may have changed. series_now is derived from TAB.machine_type.
        /// </summary>
        private void _doTab3Specila()
        {
            MachineTypeManager.MACHINE_SERIES machineseriesCCLink = MachineTypeManager.MACHINE_SERIES.CCLINK_SERIES;
            MachineTypeManager.MACHINE_SERIES machineseriesIOLink = MachineTypeManager.MACHINE_SERIES.IOLINK_SERIES;
            MachineTypeManager.MACHINE_SERIES machineseriesNull= MachineTypeManager.MACHINE_SERIES.UNKNOWN_MASTER_SERIES;
            MachineTypeManager.MACHINE_SERIES machineseriesEIP = MachineTypeManager.MACHINE_SERIES.EIP_SERIES;
            MachineTypeManager.MACHINE_SERIES series_now = MachineTypeManager._TellMachineSeries(TAB.machine_type);

            // Outside Tab3, including tabs 4 and 5, a checked unit-set button on a CC-Link machine
            // is switched quietly to the CC-Link page.
            if (this.tab_MainTab.SelectedIndex != 3)
            {
                if (this.rb_UnitSet.IsChecked == true && series_now == machineseriesCCLink)
                    rb_CCLinkSet.IsChecked = true;
            }
            if (this.tab_MainTab.SelectedIndex == 3)
            {
                // For a master, these are separate checks rather than an else-if chain, so more
                // than one transition helper can run in a single pass. Each check reads the radio
                // state as it stands then, which earlier helpers may already have changed.
                if (TAB.If_Master_Common)
                {
                    if (this.rb_UnitSet.IsChecked == true && series_now == machineseriesCCLink)
                        _doWhenChangeFromUnitsetToCCLink();

                    // The Ethernet page is left for the unit page only when the series is neither
                    // EIP nor unknown.
                    if (rb_EtherSet.IsChecked == true && (series_now != machineseriesEIP && series_now!= machineseriesNull))
                        _doWhenChangeFromEhterToUnitset();

                    if (rb_IolinkSet.IsChecked == true && series_now != machineseriesIOLink)
                        _doWhenChangeFromIOLToUnitset();

                    if (rb_CCLinkSet.IsChecked == true && series_now != machineseriesCCLink)
                        _doWhenChangeFromCCLinkLToUnitset();

                    if (rb_SysSet_CCLink.IsChecked == true && series_now != machineseriesCCLink)
                        _doWhenChangeFromSysCclinkLToSysset();

                    if (rb_SysSet.IsChecked == true && series_now == machineseriesCCLink)
                        _doWhenChangeFromSysToSysCCLink();

                    // Carries out the import queued by _doReturnFactory once the Tab3 transitions
                    // above have run.
                    if (import_request == true)
                    {
                        _doImportAfterRefresh();
                    }

                    // These two checks move between the legacy and advanced IO pages to follow
                    // tab_com.If_Advance.
                    if (rb_IOSet.IsChecked == true && tab_com.If_Advance)
                    {
                        _doWhenChangeFromLegacyToAdvance();
                    }

                    if (rb_IOSet_Advance.IsChecked == true && tab_com.If_Advance == false)
                    {
                        _doWhenChangeFromAdvanceToLegacy();
                    }
                }
                else
                {
                    // For a non-master, _doWhenChangeFromMstToSlv runs unless the IO-Link page is
                    // open on a non-IO-Link series.
                    if (rb_IolinkSet.IsChecked == true && series_now != machineseriesIOLink)
                        _doWhenChangeFromIOLToUnitset();
                    else
                        _doWhenChangeFromMstToSlv();

                    if (import_request == true)
                    {
                        _doImportAfterRefresh();
                    }
                }


            }
            else if (this.tab_MainTab.SelectedIndex == 5)
            {
                // On tab 5, a master on a non-CC-Link series goes through the
                // wireless-log-to-unit-set transition. A non-master is sent to Tab3 and given the
                // slave transition.
                if (TAB.If_Master_Common)
                {
                    if (series_now != machineseriesCCLink)
                        _doWhenChangeFromWirelessLogLToUnitset();
                }
                else
                {
                    this.tab_MainTab.SelectedIndex = 3;
                    this._doWhenChangeFromMstToSlv();
                }


            }
            else if (this.tab_MainTab.SelectedIndex == 4)
            {
                // Tab 4 follows the same rules as tab 5.
                if (TAB.If_Master_Common)
                {
                    if (series_now != machineseriesCCLink)
                        _doWhenChangeFromWirelessLogLToUnitset();
                }
                else
                {
                    this.tab_MainTab.SelectedIndex = 3;
                    this._doWhenChangeFromMstToSlv();
                }
            }
        }
    }
}
