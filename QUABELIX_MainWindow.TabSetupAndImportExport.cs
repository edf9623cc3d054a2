/*
 * Sets up the main window's tabs, enables controls by admin state, and moves device settings to
 * and from .smc text files. The setup methods bind WPF controls to the tab objects (tab1, tab2,
 * tab3io, tab3sys) through DataContext, ItemsSource or OneWay bindings. Export reads rows from the
 * device through DataAdapter_NFC_RF and writes them as hex text. Import runs in two stages:
 * btn_ImportSet_Click confirms twice, refreshes tab 3 and raises import_request.
 * _doImportAfterRefresh then loads tab defaults, reads the file, may rewrite fields the connected
 * machine cannot take, writes to the device and reports the result. The OpenFileDialog in
 * file_read is shared by both stages and is disposed when the second stage ends.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Quabelix.Tabs;
using System.Windows.Threading;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Shapes;
using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.OverrideDefinition;
using System.Windows.Input;
using Quabelix.DataAdapter;
using System.Resources;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using System.Windows.Forms;
using Quabelix.MasterSlave;
using System.Windows.Data;
using System.Windows;


namespace Quabelix
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class QUABELIX_MainWindow : System.Windows.Window, INeedToKnowAdminOrNot, ICanGiveMessageBox, IDisposable
    {
        #region tab3_IO
        private void _set_tab3_io()
        {
            // The control panel binds to the first entry of tab3io.MemberList, so that list must
            // hold at least one member before this runs.
            bd_CtrlPanel.DataContext = tab3io.MemberList[0];
            grid_Wireless.DataContext = tab3io;

            // Registration buttons and the dummy-insert grid follow tab3io.If_Can_Use_Regi_Func,
            // while whole panels and lists bind directly to tab3io.
            _bind_if_regifunc_is_available();

            listv_FSlaves.ItemsSource = tab3io.SlaveInfo.SlaveList_Free;
            listv_RSlaves.ItemsSource = tab3io.SlaveInfo.RegistedSlaveList;
            combo_Tab3_Channel.ItemsSource = tab3io.ChannelText.Channels;

            // Index 0 selects the first item of each dummy-count combo box, so neither box starts
            // empty.
            cbDummyInNum.SelectedIndex = 0;
            cbDummyOutNum.SelectedIndex = 0;
        }

        /// <summary>
        /// One OneWay Binding object is reused for both targets. WPF creates a separate
        /// BindingExpression for each SetBinding call, so both controls follow If_Can_Use_Regi_Func
        /// on their own.
        /// </summary>
        private void _bind_if_regifunc_is_available()
        {
            GeLog._LogLog(this.ToString() + " binding regi func area.");
            //binding the visibility area of REGI functions area.
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Source = tab3io;
            binding.Path = new System.Windows.PropertyPath("If_Can_Use_Regi_Func");
            binding.Mode = System.Windows.Data.BindingMode.OneWay;
            sta_RegiSlave_UpDownBtn.SetBinding(UIElement.IsEnabledProperty, binding);
            grid_InsertDummy.SetBinding(UIElement.IsEnabledProperty, binding);
        }

        /// <summary>
        /// Prompts only when an Unchecked event set mode_changed first. Clicking the radio button
        /// that is already checked raises no Unchecked, so no dialog appears.
        /// </summary>
        private void rb_regmode_Click(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(ToString() + "  rb_regmode_Click ");

            if (mode_changed)
            {
                _be_sure_mode_change();
                // The flag is cleared after the dialog returns. If the user answers No, the revert
                // inside _be_sure_mode_change raises Unchecked again and sets mode_changed, and
                // this line cancels that, so the revert does not prompt on the next click.
                mode_changed = false;
            }

            return;
        }

        private void rb_normode_Click(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(ToString() + "  rb_normode_Click ");

            if (mode_changed)
            {
                _be_sure_mode_change();
                mode_changed = false;
            }

            return;
        }

        /// <summary>
        /// Unchecked fires on the radio button that loses its check when the other one is clicked.
        /// It only marks the change; the matching Click handler asks for confirmation.
        /// </summary>
        private void rb_normode_Unchecked(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(ToString() + "  rb_normode_Unchecked ");
            mode_changed = true;
        }

        private void rb_regmode_Unchecked(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(ToString() + "  rb_regmode_Unchecked ");
            mode_changed = true;
        }

        /// <summary>
        /// On Yes, the current window values are passed to tab3io and then saved, in that order. On
        /// No, the two radio buttons are swapped back to their previous state, for example normal
        /// checked again after a declined switch to registration.
        /// </summary>
        private void _be_sure_mode_change()
        {
            GeLog._LogLog(ToString() + "  _be_sure_mode_change ");
            MessageBoxButton btnMessageBox = System.Windows.MessageBoxButton.YesNo;
            MessageBoxResult rsltMessageBox = System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_mode_change_comfirm"), "", btnMessageBox);
            if (rsltMessageBox == MessageBoxResult.Yes)
            {
                tab3io._TransWindowSource(this);
                tab3io._Save();
            }
            else
            {
                // The button that is checked now is the one just chosen, so checking the other one
                // restores the earlier mode.
                if (rb_normode.IsChecked == true)
                {
                    rb_normode.IsChecked = false;
                    rb_regmode.IsChecked = true;
                }
                else
                {
                    rb_normode.IsChecked = true;
                    rb_regmode.IsChecked = false;
                }

            }
        }

        /// <summary>
        /// Unlike the radio handlers, this asks for confirmation every time, with no mode_changed
        /// check.
        /// </summary>
        private void _checkBox_mousedown(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(ToString() + "  _checkBox_mousedown ");
            _be_sure_mode_change();
        }
        #endregion tab3_IO


        #region tab2
        private void _set_tab2()
        {
            GeLog._LogLog(this.ToString() + " start to set Tab2. ");
            // ModuleTab2 receives the window itself. The handlers below only forward events to it,
            // so they expect this method to have run first.
            tab2 = new ModuleTab2(this);
        }

        public void list_test1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Clears tab2.messageGiven before each double-click is handled, so that handling
            // starts with the flag reset.
            tab2.messageGiven = false;
            tab2.list_test1_MouseDoubleClick(sender, e);
        }

        private void io_tab_control_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            tab2.io_tab_control_SelectionChanged(sender, e);
        }

        private void _tab2_btn_clicked_refresh(object sender, RoutedEventArgs e)
        {
            tab2._tab2_btn_clicked_refresh(sender, e);
            // The window ends up enabled either way. The false-then-true pair makes WPF recompute
            // IsEnabled for the window and its children after tab2 refreshes.
            this.IsEnabled = false;
            this.IsEnabled = true;
        }

        private void buttonEnforceClicked(object sender, RoutedEventArgs e)
        {
            // Writes a timestamp and a marker at KeyDebugLog level before the click is forwarded.
            GeLog._LogLog(System.DateTime.Now.ToString(), GeLog.LogLevels.KeyDebugLog);
            GeLog._LogLog("-> Clicked", GeLog.LogLevels.KeyDebugLog);
            tab2.buttonEnforceClicked(sender, e);
        }

        private void checkedChanged(object sender, RoutedEventArgs e)
        {
        }
        #endregion tab2


        #region tab1
        private void _set_tab1()
        {
            GeLog._LogLog(this.ToString() + " start to set Tab1. ");
            // The tree is built first, then three panel trees get their DataContexts. The offline
            // unit panel shares the same three collections as the upper information panel.
            _set_tree();

            _bindDataContext(stackpanelUpperInfomation, tab1.UInfo, tab1.UInfoAddCom, tab1.UInfo_Tunnel);
            _bindDataContext(sta_Tree_unit_information_offline, tab1.UInfo, tab1.UInfoAddCom, tab1.UInfo_Tunnel);
            _bindDataContext(stackpanelInfomationCCLink, tab1.UInfo_CCLink, tab1.UInfo_CCLink_AddCom, tab1.UInfo_Tunnel);
            return;
        }

        /// <summary>
        /// Sets DataContext on every OD_StackPanelWithTT reached through nested Panel children,
        /// choosing the collection from the panel's EnableTypeOnOff. RF gets the second argument,
        /// AddCom the third and Tunnel the fourth. Other elements are skipped, and so is a tagged
        /// panel with any other enum value; the recursion does not descend into a tagged panel's
        /// own children.
        /// </summary>
        private void _bindDataContext(Object obj, PropCollection drf, PropCollection dtunnel, PropCollection daddcom)
        {
            if (obj is OD_StackPanelWithTT)
            {
                OD_StackPanelWithTT sp = (OD_StackPanelWithTT)obj;
                switch (sp.EnableTypeOnOff)
                {
                    case OD_StackPanelWithTT.EnableTypesOnOff.RF:
                        sp.DataContext = drf;
                        break;

                    // With the calls in _set_tab1, the value reaching an AddCom panel here is the
                    // UInfoAddCom or UInfo_CCLink_AddCom collection, and a Tunnel panel below gets
                    // UInfo_Tunnel.
                    case OD_StackPanelWithTT.EnableTypesOnOff.AddCom:
                        sp.DataContext = dtunnel;
                        break;

                    case OD_StackPanelWithTT.EnableTypesOnOff.Tunnel:
                        sp.DataContext = daddcom;
                        break;
                }
            }
            else
                if (obj is System.Windows.Controls.Panel)
                {
                    System.Windows.Controls.Panel p = (System.Windows.Controls.Panel)obj;
                    foreach (var child in p.Children)
                    {
                        _bindDataContext(child, drf, dtunnel, daddcom);
                    }
                }
        }

        private void _Button_Click_tab1_refresh(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " Refresh button in TAB1 have been pushed.", GeLog.LogLevels.CommonDebugLog);
            GeLog._LogLog(this.ToString() + " starting to update Tab1.");
            // The tree view and the detail panel's children are cleared before the window values
            // are passed and tab1 reloads, so old entries are not left beside the new ones.
            tab1.TreeInfo._ClearTreeView();
            sta_Tree_unit_information.Children.Clear();
            tab1._TransWindowSource(this);
            tab1._Update();
            // After the reload, the unit-setting view is selected again.
            rb_UnitSet.IsChecked = true;

        }

        private void _Button_Click_tab1_resetslave(object sender, RoutedEventArgs e)
        {
            _reset_slave();
        }
        #endregion tab1



        #region tab3_Sysset
        private void _set_tab3_sysset()
        {
            // SysSetting is passed for all three collection slots, so every tagged panel under
            // stackpanelSysSetting binds to it whatever its EnableTypeOnOff value.
            _bindDataContext(stackpanelSysSetting, tab3sys.SysSetting, tab3sys.SysSetting, tab3sys.SysSetting);
            sta_SysSet_Button.DataContext = tab3sys.SysSetting;
        }

        private void _tab3_syssetting_btn_clicked_saveall(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " start to save Tab3 Unit Setting.");
            // The window is passed to tab3sys before _Save, the same order used for tab3io in
            // _be_sure_mode_change.
            tab3sys._TransWindowSource(this);
            tab3sys._Save();
        }

        private void _tab3_syssetting_clickedfactory_default(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " Tab3 Unit Setting start to use default values.");
            tab3sys._UseDefault();
        }

        #endregion 



        private void _bind_if_admin()
        {
            GeLog._LogLog(this.ToString() + " binding admin enable items.");
            _bind_if_admin_enable_items();
        }

        /// <summary>
        /// All listed panels and buttons, across tabs 1 and 3 and the CC-Link user control, bind
        /// IsEnabled to admin.IfAdminMode through one shared OneWay binding. They are enabled only
        /// while that property is true.
        /// </summary>
        private void _bind_if_admin_enable_items()
        {
            GeLog._LogLog(this.ToString() + "  _bind_if_online_enable_items ");

            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Source = admin;
            binding.Path = new System.Windows.PropertyPath("IfAdminMode");
            binding.Mode = System.Windows.Data.BindingMode.OneWay;
            sta_Regi_Control_Panel.SetBinding(UIElement.IsEnabledProperty, binding);
            button_tab3_resetslave.SetBinding(UIElement.IsEnabledProperty, binding);
            btn_ImportSet.SetBinding(UIElement.IsEnabledProperty, binding);
            btn_ExportSet.SetBinding(UIElement.IsEnabledProperty, binding);
            btn_edittag_offline.SetBinding(UIElement.IsEnabledProperty, binding);    //Tab1, in "StackpanelInfomation" 
            bt_SaveRegistration.SetBinding(UIElement.IsEnabledProperty, binding);     //TAB3 Save Button
            sta_UnitSet_Button.SetBinding(UIElement.IsEnabledProperty, binding);
            sta_EthSet_Button.SetBinding(UIElement.IsEnabledProperty, binding);
            sta_SysSet_Button.SetBinding(UIElement.IsEnabledProperty, binding);
            sta_iolinkSet_Button.SetBinding(UIElement.IsEnabledProperty, binding);
            uc_cclink.sta_CCLinkSet_Button.SetBinding(UIElement.IsEnabledProperty, binding);
            sta_SysSet_CCLink_Button.SetBinding(UIElement.IsEnabledProperty, binding);
            sta_SysSet_CCLink_Addcom_Button.SetBinding(UIElement.IsEnabledProperty, binding);
            
            sta_Advance_Regi_Control_Panel.SetBinding(UIElement.IsEnabledProperty, binding);
            grid_advance_Fcs.SetBinding(UIElement.IsEnabledProperty, binding);
            bt_Advance_SaveRegistration.SetBinding(UIElement.IsEnabledProperty, binding);
        }

        /// <summary>
        /// The save dialog is created and set up first, but it opens only after the user confirms
        /// the OK/Cancel alert. Cancel ends the export without reading from the device.
        /// </summary>
        private void btn_ExportSet_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog file_save = new System.Windows.Forms.SaveFileDialog();
            file_save.FileName = "";
            file_save.RestoreDirectory = true;
            file_save.Filter = "settting file(*.smc)|*.smc";
            MessageBoxResult rsltMessageBox = System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tofilebesure"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), MessageBoxButton.OKCancel);
            if (rsltMessageBox == MessageBoxResult.OK)
            {
                File_Export(file_save);
            }
        }

        /// <summary>
        /// The device is read before the file dialog opens, so a device read happens even if the
        /// user then cancels the save. When the read returns false, nothing is written and no
        /// message is shown.
        /// </summary>
        private void File_Export(System.Windows.Forms.SaveFileDialog file_save)
        {
            DataAdapter_NFC_RF dnrf = new DataAdapter_NFC_RF();
            List<List<byte>> listdata = new List<List<byte>>();
            bool ret = dnrf._Read_From_NFC_without_timeout(ConstantValues.TelegramCommandTypes.to_module, ConstantValues.ToModule.nfc, listdata);
            // Only when more than eight rows came back are rows 6 and 8 overwritten with 0xff,
            // byte for byte. Shorter results are exported unchanged.
            if (listdata.Count > 8)
            {
                for (int i = 0; i < listdata[6].Count; ++i)
                {
                    listdata[6][i] = 0xff;
                }
                for (int i = 0; i < listdata[8].Count; ++i)
                {
                    listdata[8][i] = 0xff;
                }
            }
            if (ret)
            {
                // For the IO-Link input machine type, the same list is passed to the adapter to
                // rework before it is saved.
                if(TAB.machine_type==MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN)
                {
                    _doWriteIolinkIQToExportData(listdata);
                }
                if (file_save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    StreamWriter file_writer = new StreamWriter(file_save.FileName);
                    string text = "";
                    int i = 0;
                    try
                    {
                        foreach (List<byte> listrow in listdata)
                        {

                            // Row 0 is never written, so the file holds rows 1 onward, one text
                            // line per row.
                            if (i != 0)
                            {
                                text = "";
                                foreach (byte b in listrow)
                                {
                                    // Convert.ToString(b, 16) gives lowercase hex with no leading
                                    // zero, so values below 0x10 get a leading "0". For example,
                                    // bytes 0x05, 0xA3 become "05 a3".
                                    if (b < 0x10)
                                    {
                                        text = text.Insert(text.Length, "0");
                                    }
                                    text = text.Insert(text.Length, Convert.ToString(b, 16));
                                    text = text.Insert(text.Length, " ");
                                }
                                // Removes the trailing space left after the last byte. An empty
                                // row writes an empty line.
                                if (text.Length > 0)
                                {
                                    text = text.Remove(text.Length - 1);
                                }
                                file_writer.WriteLine(text);
                            }
                            ++i;
                        }
                        file_writer.Close();
                        _Give_Message(MessageTypes.file_save_success);
                    }
                    catch (Exception ee)
                    {
                        _Give_Message(MessageTypes.file_save_fail);
                    }

                }
            }
        }
        /// <summary>
        /// 对于iolink type传递的数据要特殊处理
        /// </summary>
        private bool _doWriteIolinkIQToExportData(List<List<byte>> nfclistdata)
        {
            // The list is handed to DataAdapter_From_File._changeIolinkIQToInitData, and its
            // boolean result is returned.
            bool ret = true;
            List<List<byte>> listdata = new List<List<byte>>();
            DataAdapter_From_File dfr = new DataAdapter_From_File();
            ret = dfr._changeIolinkIQToInitData(nfclistdata);
            return ret;
        }
        #region Data_exchange_all
        /// <summary>
        /// Disposes each tab object and then file_read. file_read is disposed here as well as at
        /// the end of _doImportAfterRefresh.
        /// </summary>
        public void Dispose()
        {
            tab1.Dispose();
            tab3eth.Dispose();
            tab3io.Dispose();
            tab3sys.Dispose();
            tab3unit.Dispose();
            tab_com.Dispose();
            tab2.Dispose();
            file_read.Dispose();
        }

        private void btn_ImportSet_Click(object sender, RoutedEventArgs e)
        {
            // A new dialog is stored in file_read because _doImportAfterRefresh reads
            // file_read.FileName later, after this handler has returned.
            file_read = new System.Windows.Forms.OpenFileDialog();
            file_read.FileName = "";
            file_read.CheckFileExists = true;
            file_read.RestoreDirectory = true;
            file_read.Filter = "settting file(*.smc)|*.smc";
            if (file_read.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Removing all but the last three characters leaves the extension text. The check
                // is case-sensitive, so "a.SMC" is rejected with the tab2syserr message.
                if (file_read.FileName.Remove(0, file_read.FileName.Length - 3) != "smc")
                {
                    _Give_Message(MessageTypes.tab2syserr);
                    return;
                }
                bool ret = _be_sure_import();
                // The second question is asked only after Yes to the first. Any No returns false
                // and nothing is refreshed.
                ret = _be_sure_import_again(ret);
                if (ret)
                {
                    _refreshTab3Do();
                    // Only raises the request. The import itself runs in _doImportAfterRefresh,
                    // which clears this flag.
                    import_request = true;
                }
            }
        }
        private bool _be_sure_import()
        {
            bool ret = true;
            MessageBoxButton btnMessageBox = System.Windows.MessageBoxButton.YesNo;
            // No is the default button. Every result other than Yes, including closing the dialog,
            // counts as refusal.
            switch (System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_areyousureimport"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), btnMessageBox, MessageBoxImage.Asterisk, MessageBoxResult.No))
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
        /// <summary>
        /// Passes false straight through without showing the dialog, so a refusal at the first
        /// question is never asked about again.
        /// </summary>
        private bool _be_sure_import_again(bool ret)
        {
            if (ret)
            {
                MessageBoxButton btnMessageBox = System.Windows.MessageBoxButton.YesNo;
                switch (System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_areyousureimportagain"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), btnMessageBox, MessageBoxImage.Asterisk, MessageBoxResult.No))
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
        /// Clears import_request first, so the request is handled once. Every path, including a
        /// logged exception, ends by disposing file_read.
        /// </summary>
        private void _doImportAfterRefresh()
        {
            import_request = false;
            try
            {
                bool ret = true;
                // Tab defaults are loaded from the file before its rows are read. If that fails,
                // the file is not read and the import reports failure.
                ret = _doImportUseDefault(ret);
                List<List<byte>> listdata = new List<List<byte>>();
                if (ret)
                {
                    DataAdapter_From_File dfd = new DataAdapter_From_File();
                    // Reads the selected .smc file into listdata, passing 10 and the to_module
                    // command type to the adapter.
                    ret = dfd._Read_From_File(ConstantValues.TelegramCommandTypes.to_module, 10, listdata, file_read.FileName);
                }
                DebugKits._DummyMethod();

                if (ret)
                {
                    GeLog._LogLog("==Strat Write To MACHINE:", GeLog.LogLevels.KeyDebugLog);
                    // In return-to-factory mode the machine name tag is written into the rows and
                    // they go to the device directly, skipping the exchange checks.
                    if (isReturnFactory)
                    {
                        _doWriteTagToFileData(listdata);
                        ret = _doImportwriteToMachine(listdata);
                    }
                    else
                    {
                        // The order of these four checks sets the meaning of positions 0 to 3 that
                        // _doImportDataExchange reads: IP setting mode, slave count, analog filter
                        // interval and I/O size.
                        List<bool> if_ex = new List<bool>();
                        if_ex.Add(_checkIfDoIPSettingModeExchange(listdata));
                        if_ex.Add(_checkIfDoSlvNumExchange(listdata));
                        if_ex.Add(_checkIfDoAnaFiltIntervalExchange(listdata));
                        if_ex.Add(_checkIfDoIOSizeExchange(listdata));
                     

                        bool ex = true;
                        bool if_ex_any = _checkIfNeedEx(if_ex);
                        if (if_ex_any)
                        {
                            // A single confirmation covers every needed exchange. Yes applies all
                            // flagged exchanges, writes to the device, then reloads tab defaults
                            // from the changed rows with the write result passed in.
                            ex = _be_sure_import_exchange();
                            if (ex)
                            {
                                _doImportDataExchange(if_ex, listdata);
                                ret = _doImportwriteToMachine(listdata);
                                ret = _doImportUseDefaultExchange(ret, listdata);
                            }
                            else
                            {
                                ret = false;    //點擊置換按鈕時，不選擇“是”，equals -> doimport had cancelled.
                            }
                        }
                        else
                   
                        if(TAB.machine_type==MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN || TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT)
                        {
                            ret = _doImportwriteToMachine(listdata);

                            // These byte changes come after the device write, so they only affect
                            // the rows passed to _doImportUseDefaultExchange. Byte 14 of row 1 is
                            // set only when byte 14 of row 0 does not already match the value for
                            // the machine type.
                            if(TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN && listdata[0][14]!=0x55)
                                listdata[1][14] = 0x55;
                            if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT && listdata[0][14] != 0xAA)
                                listdata[1][14] = 0xAA;

                            ret = _doImportUseDefaultExchange(ret, listdata);
                        }
                        else
                        {
                            // Machine types with nothing to exchange and not IO-Link get a plain
                            // device write with no reload of defaults.
                            ret = _doImportwriteToMachine(listdata);
                        }

                    }
                     
                }

                // isReturnFactory is cleared here, so the next import takes the normal path. The
                // tunnel settings are saved before the result message is shown.
                if (isReturnFactory)
                {
                    tab_com._SaveTunnel(true);
                    isReturnFactory = false;
                    _doReturnFactoryGiveMessage(ret);
                }
                else
                {
                    _doImportGiveMessage(ret);
                }
            }
            catch (Exception ee)
            {
                // Exceptions are only logged. No result message is shown in that case.
                GeLog._LogLog(ee);
            }
            finally
            {
                file_read.Dispose();
            }
        }

       

        

        /// <summary>
        /// Returns true as soon as any entry is true. An empty list returns false.
        /// </summary>
        private bool _checkIfNeedEx(List<bool> if_ex)
        {
            bool ret = false;
            foreach(bool tf in if_ex)
            {
                if(tf)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same Yes/No pattern as _be_sure_import: No is the default and anything but Yes returns
        /// false.
        /// </summary>
        private bool _be_sure_import_exchange()
        {
            bool ret;
            MessageBoxButton btnMessageBox = System.Windows.MessageBoxButton.YesNo;
            switch (System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_areyousureimportexchange"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), btnMessageBox, MessageBoxImage.Asterisk, MessageBoxResult.No))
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

        private void _doReturnFactoryGiveMessage(bool ret)
        {
            // Success has its own return-to-factory message; failure reuses the file-import
            // failure message.
            if (ret)

                _Give_Message(MessageTypes.returnfactoryok);  
            else
                _Give_Message(MessageTypes.fromfilefailed);
        }

        private void _doImportGiveMessage(bool ret)
        {
            if (ret)
                _Give_Message(MessageTypes.fromfileok);
            else
                _Give_Message(MessageTypes.fromfilefailed);
        }

        /// <summary>
        /// clearRegiFlag is one-shot: when set, it is cleared and a single to_module/nfc write is
        /// made. Otherwise two writes are made, with arguments (3, 5) and then (7, nfc), and ret
        /// holds only the second write's result.
        /// </summary>
        private bool _doImportwriteToMachine(List<List<byte>> listdata)
        {
            bool ret;
            DataAdapter_NFC_RF dnrf = new DataAdapter_NFC_RF();
            if (clearRegiFlag)
            {
                clearRegiFlag = false;
                ret = dnrf._Write_To_NFC_without_timeout(ConstantValues.TelegramCommandTypes.to_module, ConstantValues.ToModule.nfc, listdata);
            }
            else
            {
                ret = dnrf._Write_To_NFC_without_timeout(3, 5, listdata);
                ret = dnrf._Write_To_NFC_without_timeout(7, ConstantValues.ToModule.nfc, listdata);

            }
            return ret;
        }

        /// <summary>
        /// Each _UseDefault call takes the previous result and the file name and returns the next
        /// result. The Ethernet and system tabs run only for master-common machines, IO-Link and
        /// CC-Link tabs only for their series, and unit and I/O always run last.
        /// </summary>
        private bool _doImportUseDefault(bool ret)
        {
            if (TAB.If_Master_Common)
            {
                ret = tab3eth._UseDefault(ret, file_read.FileName);
                ret = tab3sys._UseDefault(ret, file_read.FileName);
            }
            if (MachineTypeManager._TellMachineSeries(TAB.machine_type) == MachineTypeManager.MACHINE_SERIES.IOLINK_SERIES)
            {
                ret = tab3iolink._UseDefault(ret, file_read.FileName);
            }
            if (MachineTypeManager._TellMachineSeries(TAB.machine_type) == MachineTypeManager.MACHINE_SERIES.CCLINK_SERIES)
            {
                ret = tab3cclinksys._UseDefault(ret, file_read.FileName);
                ret = uc_cclink.tab3cclink._UseDefault(ret, file_read.FileName);
            }
            ret = tab3unit._UseDefault(ret, file_read.FileName);
            ret = tab3io._UseDefault(ret, file_read.FileName);
            return ret;
        }

        /// <summary>
        /// Same chain as _doImportUseDefault, but the tabs read from the rows in memory instead of
        /// the file, and there is no CC-Link step.
        /// </summary>
        private bool _doImportUseDefaultExchange(bool ret, List<List<byte>> listdata)
        {
            if (TAB.If_Master_Common)
            {
                ret = tab3eth._UseDefault(ret, listdata);
                ret = tab3sys._UseDefault(ret, listdata);
            }
            if (MachineTypeManager._TellMachineSeries(TAB.machine_type) == MachineTypeManager.MACHINE_SERIES.IOLINK_SERIES)
            {
                ret = tab3iolink._UseDefault(ret, listdata);
            }
            ret = tab3unit._UseDefault(ret, listdata);
            ret = tab3io._UseDefault(ret, listdata);
            return ret;
        }

        /// <summary>
        /// DataAdapter_From_File writes TAB.machine_name into the rows, and its result is returned.
        /// </summary>
        private bool _doWriteTagToFileData(List<List<byte>> listdata)
        {
            bool ret = true;
            DataAdapter_From_File dfr = new DataAdapter_From_File();
            ret = dfr._WriteTagToDataList(listdata, TAB.machine_name);
            return ret;
        }
        /// <summary>
        /// Keeps the low six bits of the first byte and sets the top two bits to 01. For example,
        /// 0xC5 becomes 0x05 + 0x40 = 0x45. Running it again on 0x45 still gives 0x45, so a byte
        /// already changed by _checkIfNeedToExchangeIPSettingMode is not altered twice.
        /// </summary>
        private void _doIpSettingModeExchange(List<List<byte>> import_data)
        {
            if (import_data.Count > IP_SETTING_MODE_INDEX)
            {
                int target = import_data[IP_SETTING_MODE_INDEX][0];
                import_data[IP_SETTING_MODE_INDEX][0] = (byte)((target & 0x3f) + 0x40);
            }

        }

        /// <summary>
        /// The mode is the top two bits of the first byte: for 0xC5, (0xC5 &amp; 0xC0) &gt;&gt; 6 =
        /// 3. It returns true only for REMOTE_CONTROL_MODE. For an EIPMASTER target it also needs
        /// old firmware and master, and then it rewrites the byte at once. For any other target
        /// type it only reports.
        /// </summary>
        private bool _checkIfNeedToExchangeIPSettingMode(List<List<byte>> import_data)
        {
            bool ret = false;
            if (import_data.Count > IP_SETTING_MODE_INDEX)
            {
                int target = import_data[IP_SETTING_MODE_INDEX][0];
                int mode = (target & 0xc0) >> 6;

                if (mode == REMOTE_CONTROL_MODE)
                {
                    if (tab_com.Machine_Type == MachineTypeManager.MACHINE_TYPES.EIPMASTER)
                    {
                        if (tab_com.If_NewFirm == false && tab_com.If_Master == true)
                        {
                            import_data[IP_SETTING_MODE_INDEX][0] = (byte)((target & 0x3f) + 0x40);
                            ret = true;
                        }
                    }
                    else
                    {
                        ret = true;
                    } 
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs the byte check only when mgm's DHCP-mode rule applies to the pair made of the
        /// machine type found in the rows and the connected type.
        /// </summary>
        private bool _checkIfDoIPSettingModeExchange(List<List<byte>> import_data)
        {
            bool mst, slv;
            bool ret = false;
            MachineTypeManager.MACHINE_TYPES ip_master = mtm._TellMachineTypeByLLB(import_data, out mst, out slv);
            bool if_ip_setting_rule = mgm._TellIfDHCPModeImportRule(ip_master, tab_com.Machine_Type);
            if (if_ip_setting_rule)
            {
                ret = _checkIfNeedToExchangeIPSettingMode(import_data);
            }

            return ret;
        }

        /// <summary>
        /// Overwrites byte 4 of the slave-count row with MAX_NUM, only when the list is long enough
        /// to hold that row.
        /// </summary>
        private void _doSlvNumExchange(List<List<byte>> import_data)
        {
            if (import_data.Count > SLV_NUM_INDEX)
            {
                import_data[(int)SLV_NUM_INDEX][4] = MAX_NUM;
            }
        }

        /// <summary>
        /// Flags an exchange when the slave-count rule applies to this type pair and byte 4 of that
        /// row is above 2. For example, 3 flags it and 2 does not.
        /// </summary>
        private bool _checkIfDoSlvNumExchange(List<List<byte>> import_data)
        {
            bool mst, slv;
            bool ret = false;
            MachineTypeManager.MACHINE_TYPES ty_slv_num_import = mtm._TellMachineTypeByLLB(import_data, out mst, out slv);
            bool if_slv_num_rule = mgm._TellIfSlaveNumImportRule(ty_slv_num_import, tab_com.Machine_Type);
            if (if_slv_num_rule)
            {
                if (import_data.Count > SLV_NUM_INDEX)
                {
                    int num = import_data[(int)SLV_NUM_INDEX][4];
                    if (num > 2)
                    {
                        ret = true;
                    }
                }
              
            }
            return ret;
        }

        /// <summary>
        /// Bytes 8 and 9 of the filter row get the upper and lower limit bytes.
        /// </summary>
        private void _doAnaFiltInternalExchange(List<List<byte>> import_data)
        {
            if (import_data.Count > ANA_FILT_INTERVAL_INDEX)
            {
                import_data[(int)ANA_FILT_INTERVAL_INDEX][8] = MAX_INTERVAL_UPPER;
                import_data[(int)ANA_FILT_INTERVAL_INDEX][9] = MAX_INTERVAL_LOWER;
            }
        }

        /// <summary>
        /// Unlike the other checks, this looks at no data value. It flags an exchange whenever the
        /// rule applies and the row exists.
        /// </summary>
        private bool _checkIfDoAnaFiltIntervalExchange(List<List<byte>> import_data)
        {
            bool mst, slv;
            bool ret = false;
            MachineTypeManager.MACHINE_TYPES ty_ana_filt_import = mtm._TellMachineTypeByLLB(import_data, out mst, out slv);
            bool if_ana_filt_rule = mgm._TellIfAnaFIltInternalImportRule(ty_ana_filt_import, tab_com.Machine_Type);
            if (if_ana_filt_rule)
            {

                if (import_data.Count > ANA_FILT_INTERVAL_INDEX)
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Flags an exchange when the I/O size rule applies and the input count (byte 1) or the
        /// output count (byte 2) is above MAX_IO_SIZE.
        /// </summary>
        private bool _checkIfDoIOSizeExchange(List<List<byte>> import_data)
        {
            bool mst, slv;
            bool ret = false;
            MachineTypeManager.MACHINE_TYPES ty_io_size_import = mtm._TellMachineTypeByLLB(import_data, out mst, out slv);
            bool if_io_size_rule = mgm._TellIfIOSizeImportRule(ty_io_size_import, tab_com.Machine_Type);
            if (if_io_size_rule)
            {
                if (import_data.Count > IO_SIZE_INDEX)
                {
                    int num_in = import_data[(int)IO_SIZE_INDEX][1];
                    int num_out = import_data[(int)IO_SIZE_INDEX][2];
                    if (num_in > MAX_IO_SIZE || num_out > MAX_IO_SIZE)
                    {
                        ret = true;
                    }
                }
               
            }
            return ret;
        }

        /// <summary>
        /// Each count is clamped on its own. With a limit of 32, input 40 and output 10 become 32
        /// and 10.
        /// </summary>
        private void _doIOSizeExchange(List<List<byte>> import_data)
        {
            if (import_data.Count > IO_SIZE_INDEX)
            {
                byte num_in = import_data[(int)IO_SIZE_INDEX][1];
                byte num_out = import_data[(int)IO_SIZE_INDEX][2];
                if (num_in > MAX_IO_SIZE)
                {
                    import_data[(int)IO_SIZE_INDEX][1] = MAX_IO_SIZE;
                }
                if (num_out > MAX_IO_SIZE)
                {
                    import_data[(int)IO_SIZE_INDEX][2] = MAX_IO_SIZE;
                }
            }

        }
        
        /// <summary>
        /// Nothing is changed unless the list holds at least EXCHANFE_RULE_NUM flags. Each true
        /// flag applies its own rewrite to the same rows.
        /// </summary>
        private void _doImportDataExchange(List<bool> if_ex, List<List<byte>> import_data)
        {
            if (if_ex.Count >= EXCHANFE_RULE_NUM)
            {
                bool ret1 = if_ex[0];
                bool ret2 = if_ex[1];
                bool ret3 = if_ex[2];
                bool ret4 = if_ex[3];
                if (ret1 == true)
                {
                    _doIpSettingModeExchange(import_data);
                }
                if (ret2 == true)
                {
                    _doSlvNumExchange(import_data);
                }
                if (ret3 == true)
                {
                    _doAnaFiltInternalExchange(import_data);
                }
                if (ret4==true)
                {
                    _doIOSizeExchange(import_data);
                }
            }


        }

        #endregion

        #region NFC_monitor
        /// <summary>
        /// A DispatcherTimer raises Tick on the window's UI thread every 3000 ms, starting now.
        /// </summary>
        private void _set_nfc_check()
        {
            nfcchecker = new System.Windows.Threading.DispatcherTimer();
            nfcchecker.Tick += new EventHandler(checkNFC);
            nfcchecker.Interval = TimeSpan.FromMilliseconds(3000);
            nfcchecker.Start();
        }

        private void checkNFC(object sender, EventArgs e)
        {
            // Dispatcher.Invoke runs _checkNFCAndChangeTitle synchronously on the dispatcher
            // thread. Because the tick already arrives there, the call runs before the handler
            // returns.
            this.Dispatcher.Invoke(new _ChangeTitle(_checkNFCAndChangeTitle), null);
        }
        #endregion NFC_monitor
    }
}
