/*
 * Handles the main window's mode switches and binds many of its controls to the shared status
 * object tab_com. The _doWhenChange... methods move the selection between radio buttons or main
 * tabs, clear the settings panel being left where needed, and then call _refreshTab3Do or a
 * monitor refresh so the new view is rebuilt. Registration mode is read through _doRegiModeSwitch
 * and _doReadRegiMode, which lock or unlock five tabs together. The _bind_ methods attach OneWay
 * bindings to tab_com's If_Online, If_Master, If_Slave and Machine_Type, so the values written by
 * _transStatusToCommonTabToChangeView decide labels, visibility and enabled state.
 */
namespace Quabelix
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Shapes;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Point = System.Windows.Point;

    using System.Diagnostics;


    using Quabelix.BasicDef;
    using Quabelix.Converter;
    using Quabelix.MasterSlave;
    using Quabelix.OverrideDefinition;
    using Quabelix.Tabs;
    using Quabelix.ToolKits;
    using Quabelix.TreeDefinition;

    public partial class QUABELIX_MainWindow : INeedToKnowAdminOrNot, ICanGiveMessageBox
    {
        /// <summary>
        /// Keeps the monitor tab in line with the machine series: main tab index 1 is the plain
        /// monitor and index 2 the CC-Link monitor. For example, a CCLINK_SERIES machine type while
        /// index 1 is selected moves to index 2, and any other series while index 2 is selected
        /// moves back to index 1.
        /// </summary>
        private void _doTabIOSpecila()
        {
            // The series that needs the CC-Link monitor; it is compared with the series worked out
            // from the current machine type.
            MachineTypeManager.MACHINE_SERIES mss_wise = MachineTypeManager.MACHINE_SERIES.CCLINK_SERIES;
            MachineTypeManager.MACHINE_SERIES mss_form_tab = MachineTypeManager._TellMachineSeries(TAB.machine_type);

            if (tab_MainTab.SelectedIndex == 1)
            {
                if (mss_form_tab == mss_wise)
                {
                    _doWhenChangeFromMonitorToMonitorCC();
                }
            }

            // Index 2 with a CC-Link machine is already the right view, so that case does nothing.
            if (tab_MainTab.SelectedIndex == 2)
            {
                if (mss_form_tab == mss_wise)
                {

                }
                else
                {
                    _doWhenChangeFromMonitorCCToMonitor();
                }
            }
        }

        /// <summary>
        /// Leaves Ethernet settings for unit settings. The radio buttons are switched first so that
        /// _refreshTab3Do builds the unit view rather than the Ethernet one.
        /// </summary>
        private void _doWhenChangeFromEhterToUnitset()
        {
            rb_EtherSet.IsChecked = false;

            rb_UnitSet.IsChecked = true;

            tab3eth._ClearAll(); // that is important. or unboxcom do wrong. so it's necessary.
            _refreshTab3Do();
        }

        /// <summary>
        /// Same pattern as the Ethernet case: uncheck IO-Link, check unit settings, clear the
        /// IO-Link panel, then rebuild.
        /// </summary>
        private void _doWhenChangeFromIOLToUnitset()
        {
            rb_IolinkSet.IsChecked = false;

            rb_UnitSet.IsChecked = true;

            tab3iolink._ClearAll(); // that is important. or unboxcom do wrong. so it's necessary.
            _refreshTab3Do();
        }

        /// <summary>
        /// The CC-Link settings panel is reached through uc_cclink, not held directly by the
        /// window.
        /// </summary>
        private void _doWhenChangeFromCCLinkLToUnitset()
        {
            rb_CCLinkSet.IsChecked = false;

            rb_UnitSet.IsChecked = true;

            uc_cclink.tab3cclink._ClearAll(); // that is important. or unboxcom do wrong. so it's necessary.
            _refreshTab3Do();
        }

        /// <summary>
        /// Switches the system settings view from the CC-Link variant to the plain one, clearing
        /// the CC-Link system panel before the rebuild.
        /// </summary>
        private void _doWhenChangeFromSysCclinkLToSysset()
        {
            rb_SysSet_CCLink.IsChecked = false;

            rb_SysSet.IsChecked = true;

            tab3cclinksys._ClearAll(); // display too long. should remove all.
            _refreshTab3Do();
        }

        /// <summary>
        /// The reverse of the previous switch: plain system settings are cleared and the CC-Link
        /// variant is checked.
        /// </summary>
        private void _doWhenChangeFromSysToSysCCLink()
        {
            rb_SysSet.IsChecked = false;

            rb_SysSet_CCLink.IsChecked = true;

            tab3sys._ClearAll(); // display too long. should remove all.
            _refreshTab3Do();
        }

        /// <summary>
        /// Switches the IO settings view from advanced to legacy. No panel is cleared here; only
        /// the radio buttons change before the rebuild.
        /// </summary>
        private void _doWhenChangeFromAdvanceToLegacy()
        {
            rb_IOSet.IsChecked = true;
            rb_IOSet_Advance.IsChecked = false;

            _refreshTab3Do();
        }

        /// <summary>
        /// The reverse switch, from legacy IO settings to advanced.
        /// </summary>
        private void _doWhenChangeFromLegacyToAdvance()
        {
            rb_IOSet.IsChecked = false;
            rb_IOSet_Advance.IsChecked = true;

            _refreshTab3Do();
        }

        /// <summary>
        /// Runs in two stages. While TAB.IfRegiModeRead is false it reads the mode from TAB. Once
        /// that flag is set, the checkbox's own mode decides whether the five tabs are enabled, and
        /// this happens once because IfRegistModeHaveBeenRead is then set to true.
        /// </summary>
        private void _doRegiModeSwitch()
        {
            if (TAB.IfRegiModeRead == false)
            {
                _doReadRegiMode();
            }
            else if (tab3io.ifregi_checkbox.IfRegistModeHaveBeenRead == false)
            {
                // this section should not been changed - it should be here..
                if (tab3io.ifregi_checkbox._TellIfNormalMode())
                {
                    tab_Tab1.IsEnabled = true;
                    tab_IO.IsEnabled = true;
                    tab_Wireless.IsEnabled = true;
                    tab_IO_CCLink.IsEnabled = true;
                    tab_Event.IsEnabled = true;
                }
                else
                {
                    tab_Tab1.IsEnabled = false;
                    tab_IO.IsEnabled = false;
                    tab_Wireless.IsEnabled = false;
                    tab_IO_CCLink.IsEnabled = false;
                    tab_Event.IsEnabled = false;
                }

                // Setting this flag stops later calls from re-applying the enabled state to the
                // tabs.
                tab3io.ifregi_checkbox.IfRegistModeHaveBeenRead = true;
            }
        }

        /// <summary>
        /// In registration mode it marks the mode as read, moves to the properties tab, disables
        /// the five tabs and forces the checkbox into registration display. Outside registration
        /// mode it only enables the tabs and leaves IfRegiModeRead false, so the next
        /// _doRegiModeSwitch call reads the mode again.
        /// </summary>
        private void _doReadRegiMode()
        {
            if (TAB.IfRegiMode)
            {
                TAB.IfRegiModeRead = true;

                // When the first tab was showing, the IO settings radio button is checked before
                // the selection moves away from that tab.
                if (tab_Tab1.IsSelected == true)
                {
                    rb_IOSet.IsChecked = true;
                }

                tab_Prop.IsSelected = true;

                tab_Tab1.IsEnabled = false;
                tab_IO.IsEnabled = false;
                tab_Wireless.IsEnabled = false;
                tab_IO_CCLink.IsEnabled = false;
                tab_Event.IsEnabled = false;

                tab3io.ifregi_checkbox._ForceChangeDisplayModeToRegi();

                // The message is skipped only when IO settings is checked and tab_com reports
                // advanced mode; every other case warns the user that registration mode is on.
                if ((rb_IOSet.IsChecked == true) && tab_com.If_Advance)
                {
                    // do nothing
                }
                else
                {
                    _Give_Message(MessageTypes.itisregimode);
                }
            }
            else
            {
                tab_Tab1.IsEnabled = true;
                tab_IO.IsEnabled = true;
                tab_Wireless.IsEnabled = true;
                tab_IO_CCLink.IsEnabled = true;
                tab_Event.IsEnabled = true;
            }
        }

        /// <summary>
        /// Unlike the other unit-set switches, this one selects main tab index 3 directly and does
        /// not uncheck any other radio button or clear a panel.
        /// </summary>
        private void _doWhenChangeFromWirelessLogLToUnitset()
        {
            tab_MainTab.SelectedIndex = 3;

            rb_UnitSet.IsChecked = true;

            _refreshTab3Do();
        }

        /// <summary>
        /// Exactly one of the two unit information panels is visible afterwards. The offline panel
        /// is shown only when the unit is offline and ifupdaterfok is true; being online, or
        /// offline without ifupdaterfok, shows the normal panel.
        /// </summary>
        private void _changeTreeUnitInfoVisbility(bool ifonline, bool ifupdaterfok)
        {
            if (ifonline)
            {
                sta_Tree_unit_information_offline.Visibility = Visibility.Collapsed;
                sta_Tree_unit_information.Visibility = Visibility.Visible;
            }
            else if (ifupdaterfok)
            {
                sta_Tree_unit_information_offline.Visibility = Visibility.Visible;
                sta_Tree_unit_information.Visibility = Visibility.Collapsed;
            }
            else
            {
                sta_Tree_unit_information_offline.Visibility = Visibility.Collapsed;
                sta_Tree_unit_information.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Run when switching from master to slave. The system, Ethernet and CC-Link panels are
        /// cleared first in every case, then only the first matching branch below applies. If no
        /// branch matches, nothing else changes.
        /// </summary>
        private void _doWhenChangeFromMstToSlv()
        {
            tab3sys._ClearAll();
            tab3eth._ClearAll();
            uc_cclink.tab3cclink._ClearAll();

            // Any of these four settings views falls back to unit settings; the unit panel is
            // cleared too before the rebuild.
            if (rb_EtherSet.IsChecked == true
                || rb_SysSet.IsChecked == true
                || rb_SysSet_CCLink.IsChecked == true
                || rb_CCLinkSet.IsChecked == true
                )
            {
                rb_EtherSet.IsChecked = false;
                rb_SysSet.IsChecked = false;
                rb_SysSet_CCLink.IsChecked = false;
                rb_CCLinkSet.IsChecked = false;
                rb_UnitSet.IsChecked = true;

                tab3unit._ClearAll();
                _refreshTab3Do();
            }
            else if (rb_IOSet_Advance.IsChecked == true)
            {
                rb_IOSet_Advance.IsChecked = false;
                rb_IOSet.IsChecked = true;

                _refreshTab3Do();
            }
            else if ((rb_IOSet.Visibility != Visibility.Visible && rb_IOSet_Advance.Visibility != Visibility.Visible)
                && (rb_IOSet.IsChecked == true || rb_IOSet_Advance.IsChecked == true)
                )
            {
                rb_UnitSet.IsChecked = true;

                rb_IOSet.IsChecked = false;
                rb_IOSet_Advance.IsChecked = false;

                tab3unit._ClearAll();
                _refreshTab3Do();
            }

        }

        /// <summary>
        /// Opens the CC-Link monitor on its first inner tab and refreshes it through
        /// _refreshTab2ccDo.
        /// </summary>
        private void _doWhenChangeFromMonitorToMonitorCC()
        {
            tab_MainTab.SelectedIndex = 2;
            io_cclink_tab_control.SelectedIndex = 0;

            _refreshTab2ccDo();
        }

        /// <summary>
        /// Opens the plain monitor on its first inner tab and refreshes it through the monitor
        /// tab's refresh handler.
        /// </summary>
        private void _doWhenChangeFromMonitorCCToMonitor()
        {
            tab_MainTab.SelectedIndex = 1;
            io_tab_control.SelectedIndex = 0;

            tab2._tab2_btn_clicked_refresh();

            this.IsEnabled = false;

            this.IsEnabled = true;
        }

        /// <summary>
        /// Leaves unit settings for CC-Link settings. No panel is cleared on this path, unlike the
        /// opposite switch.
        /// </summary>
        private void _doWhenChangeFromUnitsetToCCLink()
        {
            rb_CCLinkSet.IsChecked = true;

            rb_UnitSet.IsChecked = false;

            _refreshTab3Do();
        }

        #region @@@@@ watch timer

        /// <summary>
        /// Selects the first tree item once the wait time is over.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void afterTimeOver(object sender, EventArgs e)
        {
            // The wait cursor stays on until the finally block below puts the arrow back.
            MouseWithTimeOut.SetCursor(Cursors.Wait);

            try
            {
                // The first item is selected through its generated container, because selection is
                // set on the TreeViewItem rather than on the data item.
                if (treeview.Items.Count > 0)
                {
                    TreeViewItem tvi = treeview.ItemContainerGenerator.ContainerFromItem(treeview.Items[0]) as TreeViewItem;
                    tvi.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception while selecting is logged. The finally block still stops the timer
                // and restores the arrow cursor, so one start of the timer leads to at most one
                // selection.
                GeLog._LogLog(ex);
            }
            finally
            {
                // stop the timer.                
                waitovertimer.Stop();

                MouseWithTimeOut.SetCursor(Cursors.Arrow);
            }
        }

        // add 1.12.0
        private void _afterupdate_invoker()
        {
        }

        /// <summary>
        /// Completes the asynchronous update invocation.
        /// </summary>
        /// <param name="cookie"></param>
        protected void _afterupdate_invoker_callback(IAsyncResult cookie)
        {
            // Called when the asynchronous update finishes, to log that fact and complete the
            // call.
            GeLog._LogLog(ToString() + " update invoker callback");

            // cookie.AsyncState has to hold the WorkInvoker that began the call; any other object
            // makes this cast throw.
            WorkInvoker aWorker = (WorkInvoker)cookie.AsyncState;
            aWorker.EndInvoke(cookie);
        }
        #endregion

        #region other events
        /// <summary>
        /// _doWhenIsEnableToTrue runs only after isenabledchangedtotrue_happend has been set to
        /// true.
        /// </summary>
        private void MainWindow_NFC_Activated(object sender, EventArgs e)
        {
            if (isenabledchangedtotrue_happend)
            {
                _doWhenIsEnableToTrue();
            }
            else
            {
                isenabledchangedtotrue_happend = false;
            }
        }

        /// <summary>
        /// Checks what may have changed while another window was open, in order of priority: a tree
        /// change beats an information change, and the monitor check on main tab index 1 runs only
        /// when neither flag is set.
        /// </summary>
        private void _doWhenIsEnableToTrue()
        {
            // 0001刚才修改了 methodname ，然后回来了。
            if (AdvancedDetailWindow.TreeChanged == true || TagEditorWindow.TreeChanged == true)
            {
                // Both tree flags are reset before the tree is cleared, so the same change is not
                // handled twice.
                AdvancedDetailWindow.TreeChanged = false;
                TagEditorWindow.TreeChanged = false;

                _clearTreeAndShowPlzRefresWindowWhenTreeChanged();
            }
            // 0002修改了tag并应用了tag的事件。内容包括了treeitem。在deatilwindow的tag变化说明已经应用了 - 已经应用. 
            else if (AdvancedDetailWindow.InfoChanged == true || TagEditorWindow.InfoChanged == true)
            {
                _changeTagOrDeatialWindow();
            }
            // 0003从摄氏转华氏之类的，当然，这种不带入treenode到内存的。鉴别方法不容易。
            else if (tab_MainTab.SelectedIndex == 1)
            {
                _doSpecialTab2();
            }
        }

        /// <summary>
        /// Runs only when the monitor edit window has reported a reconnection. The flag is reset
        /// and the monitor content is cleared, because a reconnected module makes it out of date.
        /// </summary>
        private void _doSpecialTab2()
        {
            if (Tab2EditPopWindow.ReconnectedDetected == true)
            {
                Tab2EditPopWindow.ReconnectedDetected = false;

                MouseWithTimeOut.SetCursor(Cursors.Arrow);

                tab2._clearTab2AllBecauseModulehavebeenReconnected();
            }
        }

        /// <summary>
        /// Rebuilds the detail area for the selected tree item. If nothing is selected, the first
        /// item is selected instead and no details are built in this call. An item that does not
        /// implement ITakePartInTreeView leaves the detail area as it was.
        /// </summary>
        private void _changeTagOrDeatialWindow()
        {
            MouseWithTimeOut.SetCursor(Cursors.Wait);

            // 为了刷新部分内容.
            if (treeview.Items.Count > 0)
            {
                ITakePartInTreeView itpitv = null;

                if (treeview.SelectedItem != null)
                {
                    if (treeview.SelectedItem is ITakePartInTreeView)
                    {
                        itpitv = treeview.SelectedItem as ITakePartInTreeView;
                    }
                }
                else
                {
                    if (treeview.Items.Count > 0)
                    {
                        TreeViewItem tvi = treeview.ItemContainerGenerator.ContainerFromItem(treeview.Items[0]) as TreeViewItem;
                        tvi.IsSelected = true;
                    }
                }

                if (itpitv != null)
                {
                    // Two new panels are created each time; the item fills the left and right
                    // columns and _insterDetailToAreaDo places them in the detail area.
                    StackPanel stack_left = new StackPanel();
                    StackPanel strack_right = new StackPanel();

                    itpitv._ShowSelfDetail(stack_left, strack_right);

                    _insterDetailToAreaDo(stack_left, strack_right);
                }
            }

            // The information flags are reset even when the tree is empty, so the change is not
            // handled again on the next activation.
            AdvancedDetailWindow.InfoChanged = false;
            TagEditorWindow.InfoChanged = false;

            MouseWithTimeOut.SetCursor(Cursors.Arrow);
        }
        #endregion

        #region @@@@@ M/S

        /// <summary>
        /// 2013.12.24：仅为了把隐藏、显示代码集中在一起
        /// </summary>
        private void _transStatusToCommonTabToChangeView(bool ifonline, bool ifmaster, bool ifslave, MachineTypeManager.MACHINE_TYPES machine_type, bool ifstandard, bool ifnewfirm)
        {
            tab_com.If_Online = ifonline;
            tab_com.If_Master = ifmaster;
            tab_com.If_Slave = ifslave;

            tab_com.Machine_Type = machine_type;

            // 是否标准高级。
            tab_com.If_Standard = ifstandard; // if not, it will be advance.

            // 固件
            tab_com.If_NewFirm = ifnewfirm;
        }
        #endregion

        /// <summary>
        /// 专注更新高级与低级的区别，在Tab3里。
        /// </summary>
        private void _transTab3IoModeToCommonTabToChangeView(bool ifadvance)
        {
            // If_Advance is also read by _doReadRegiMode when it decides whether to show the
            // registration mode message.
            tab_com.If_Advance = ifadvance;
        }

        #region @@@@@debug 
        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed from builds
        /// without the DEBUG symbol. In DEBUG builds it overwrites the caller's flags so the window
        /// acts as an online master whose updates succeeded.
        /// </summary>
        [Conditional("DEBUG")]
        private void _debug_when_main_window_come_to_active(ref bool ifonline, ref bool ifmaster, ref bool ifslave, ref bool ifupdateok, ref bool ifupdaterfok)
        {
            ifonline = true;
            ifmaster = true;
            ifslave = false;

            ifupdateok = true;
            ifupdaterfok = true;

            tab1.If_Factory_Ok = true;
            tab1.If_Updated_At_Least_Once = true;
        }
        #endregion

        #region @@@@@ binding
        /// <summary>
        /// Sets up every binding that follows tab_com.If_Online: the status text colour and
        /// wording, the panels that need a connection, and the controls that are enabled only while
        /// online.
        /// </summary>
        private void _bind_if_online()
        {
            GeLog._LogLog(ToString() + " binding 24V supply display color.");
            _bind_if_online_color();

            GeLog._LogLog(ToString() + " binding 24V supply display text.");
            _bind_if_online_text();

            GeLog._LogLog(ToString() + " binding 24V supply enable items.");
            _bind_if_online_enable_items(); // Gen 5+ add all setttings.

            _bind_if_online_visible();
            _bind_if_online_collapsed();
            _bind_if_online_enabled();
        }

        /// <summary>
        /// A single Binding object is applied to several targets; each SetBinding call makes its
        /// own binding expression from it, so all targets follow If_Online separately.
        /// </summary>
        private void _bind_if_online_enable_items()
        {
            GeLog._LogLog(ToString() + "  _bind_if_online_enable_items ");

            Binding bind_if_online_then_enable = new Binding();
            bind_if_online_then_enable.Source = tab_com;
            bind_if_online_then_enable.Path = new PropertyPath("If_Online");

            bind_if_online_then_enable.Mode = BindingMode.OneWay;
            bind_if_online_then_enable.Converter = new Converter_Yes_To_Visible();

            // The panels are walked recursively, so only the marked child panels are bound, not
            // the containers themselves.
            _bindIfOnlineForODSp(stackpanelUpperInfomation, bind_if_online_then_enable);

            _bindIfOnlineForODSp(stackpanelCCLinkSysSetting, bind_if_online_then_enable);

            sta_SysSet_CCLink_Addcom_Button.SetBinding(VisibilityProperty, bind_if_online_then_enable);

            sta_combo_time_info_cclink.SetBinding(VisibilityProperty, bind_if_online_then_enable);

            RectangleUpperInformation.SetBinding(VisibilityProperty, bind_if_online_then_enable);
        }

        /// <summary>
        /// Binds the visibility of tunnel and add-com panels, going down into child panels.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="bind_if_online_then_enable"></param>
        private void _bindIfOnlineForODSp(object obj, Binding bind_if_online_then_enable)
        {
            // An OD_StackPanelWithTT is tested before Panel, so once it matches, its children are
            // not walked. Only the Tunnel and AddCom types get the visibility binding; RF panels
            // and any other type are left unbound.
            if (obj is OverrideDefinition.OD_StackPanelWithTT)
            {
                OverrideDefinition.OD_StackPanelWithTT p = obj as OverrideDefinition.OD_StackPanelWithTT;

                switch (p.EnableTypeOnOff)
                {
                    case OD_StackPanelWithTT.EnableTypesOnOff.Tunnel:
                    case OD_StackPanelWithTT.EnableTypesOnOff.AddCom:
                        p.SetBinding(VisibilityProperty, bind_if_online_then_enable);
                        break;

                    case OD_StackPanelWithTT.EnableTypesOnOff.RF:
                        break;
                    default:
                        break;
                }
            }
            else if (obj is Panel)
            {
                // A plain panel is not bound itself, but each child is checked with the same
                // rules, to any depth.
                Panel p = (Panel)obj;

                foreach (var v in p.Children)
                {
                    _bindIfOnlineForODSp(v, bind_if_online_then_enable);
                }
            }
            else // other item, do nothing.
            {

            }
        }

        /// <summary>
        /// Binds the status text of the online indicator to If_Online through a converter that
        /// turns the flag into text.
        /// </summary>
        private void _bind_if_online_text()
        {
            GeLog._LogLog(ToString() + "  _bind_if_online_text ");

            Binding bind_if_online_then_text = new Binding();
            bind_if_online_then_text.Source = tab_com;
            bind_if_online_then_text.Path = new PropertyPath("If_Online");

            bind_if_online_then_text.Mode = BindingMode.OneWay;
            bind_if_online_then_text.Converter = new Converter_Yes_To_Text_Online();

            tblock_ifonline_tab1.SetBinding(TextBlock.TextProperty, bind_if_online_then_text);
        }

        /// <summary>
        /// The same If_Online value sets the background of the same TextBlock, so its colour and
        /// text change together.
        /// </summary>
        private void _bind_if_online_color()
        {
            GeLog._LogLog(ToString() + "  _bind_if_online_color ");

            Binding bind_if_online_then_color = new Binding();
            bind_if_online_then_color.Source = tab_com;
            bind_if_online_then_color.Path = new PropertyPath("If_Online");

            bind_if_online_then_color.Mode = BindingMode.OneWay;
            bind_if_online_then_color.Converter = new Converter_Yes_To_Green();

            tblock_ifonline_tab1.SetBinding(TextBlock.BackgroundProperty, bind_if_online_then_color);
        }



        /// <summary>
        /// These two panels are shown or hidden from If_Online with the same converter that
        /// _bind_if_online_enable_items uses.
        /// </summary>
        private void _bind_if_online_visible()
        {
            GeLog._LogLog(ToString() + "  _bind_if_online_visible ");

            Binding bind_if_online_then_visible = new Binding();
            bind_if_online_then_visible.Source = tab_com;
            bind_if_online_then_visible.Path = new PropertyPath("If_Online");

            bind_if_online_then_visible.Mode = BindingMode.OneWay;
            bind_if_online_then_visible.Converter = new Converter_Yes_To_Visible();

            stackpanelInfomationRight_Add.SetBinding(VisibilityProperty, bind_if_online_then_visible);
            stackpanelUpperInfomationCCLinkLeft_Addcom.SetBinding(VisibilityProperty, bind_if_online_then_visible);
        }

        /// <summary>
        /// The RF panel reads the same If_Online flag but through Converter_No_To_Visible, so its
        /// visibility is worked out from the opposite state of the flag.
        /// </summary>
        private void _bind_if_online_collapsed()
        {
            GeLog._LogLog(ToString() + "  _bind_if_online_collapsed ");

            Binding bind_if_online_then_rf_item = new Binding();
            bind_if_online_then_rf_item.Source = tab_com;
            bind_if_online_then_rf_item.Path = new PropertyPath("If_Online");

            bind_if_online_then_rf_item.Mode = BindingMode.OneWay;
            bind_if_online_then_rf_item.Converter = new Converter_No_To_Visible();

            stackpanelInfomationRight_RF.SetBinding(VisibilityProperty, bind_if_online_then_rf_item);
        }


        // 用于：wireless log LED解释窗口，FACTORY, EXPT
        private void _bind_if_online_enabled()
        {
            GeLog._LogLog(ToString() + "  _bind_if_online_enabled ");

            Binding bind_if_online_then_enable = new Binding();
            bind_if_online_then_enable.Source = tab_com;
            bind_if_online_then_enable.Path = new PropertyPath("If_Online");

            bind_if_online_then_enable.Mode = BindingMode.OneWay;
            bind_if_online_then_enable.Converter = new Converter_Yes_To_True();

            combo_recording_ch.SetBinding(IsEnabledProperty, bind_if_online_then_enable);
            btn_export.SetBinding(IsEnabledProperty, bind_if_online_then_enable);
            btn_clear.SetBinding(IsEnabledProperty, bind_if_online_then_enable);

            btn_simulation_on.SetBinding(IsEnabledProperty, bind_if_online_then_enable);
        }
        #endregion

        #region @@@@@master slave
        /// <summary>
        /// Sets up the bindings that depend on master or slave status, including the labels and the
        /// IO radio button visibility; two of the called methods sit outside this file.
        /// </summary>
        private void _bind_masterorslave()
        {
            GeLog._LogLog(ToString() + " binding M/S enable items - M.");
            _bind_masterorslave_mst_enable_items();

            GeLog._LogLog(ToString() + " binding M/S enable items - S.");
            _bind_masterorslave_slv_enable_items();

            _bind_masterorslave_change_radiotext();

            _bind_master_advance_visible_items();
            _bind_master_legacy_visible_items();
        }
        #endregion

        #region @@@@@machine type - data visible / enable / qm items in left side;

        /// <summary>
        /// Sets up every binding that depends on tab_com.Machine_Type. Each method makes its own
        /// Binding with its own converter, so one machine type value can show some panels, hide
        /// others and disable controls at once.
        /// </summary>
        private void _bind_machinetype()
        {
            _bind_machinetype_on_visiblity_for_profinet();

            _bind_machinetype_on_visiblity_for_profinet_i();

            _bind_machinetype_on_editable_for_profinet();

            _bind_machinetype_typewuzei();

            _bind_slave_connection_nums();
        }

        /// <summary>
        /// Each Binding here reads Machine_Type and differs only by its converter and target
        /// property: two choose panel visibility and two choose which checkboxes are enabled.
        /// </summary>
        private void _bind_machinetype_typewuzei()
        {
            Binding bind_type_wuzei_for_stackpanelunit = new Binding();
            bind_type_wuzei_for_stackpanelunit.Converter = new Converter_Types_WuZei_to_Hide();
            bind_type_wuzei_for_stackpanelunit.Path = new PropertyPath("Machine_Type");
            bind_type_wuzei_for_stackpanelunit.Mode = BindingMode.OneWay;
            bind_type_wuzei_for_stackpanelunit.Source = tab_com;
            stackpanelUnitSetting.SetBinding(VisibilityProperty, bind_type_wuzei_for_stackpanelunit);

            Binding bind_type_wuzei_for_stackpanel54321_wuzei = new Binding();
            bind_type_wuzei_for_stackpanel54321_wuzei.Converter = new Converter_Types_WuZei_to_Vis();
            bind_type_wuzei_for_stackpanel54321_wuzei.Path = new PropertyPath("Machine_Type");
            bind_type_wuzei_for_stackpanel54321_wuzei.Mode = BindingMode.OneWay;
            bind_type_wuzei_for_stackpanel54321_wuzei.Source = tab_com;
            stpanel_wuzei.SetBinding(VisibilityProperty, bind_type_wuzei_for_stackpanel54321_wuzei);

            Binding bind_wuzei_in_wzout_disable = new Binding();
            bind_wuzei_in_wzout_disable.Converter = new Converter_Types_WuZeiIn_to_Disable();
            bind_wuzei_in_wzout_disable.Path = new PropertyPath("Machine_Type");
            bind_wuzei_in_wzout_disable.Mode = BindingMode.OneWay;
            bind_wuzei_in_wzout_disable.Source = tab_com;
            // The output and hc checkboxes share one binding, so they are always enabled or
            // disabled together.
            cb_wuzei_output.SetBinding(IsEnabledProperty, bind_wuzei_in_wzout_disable);
            cb_wuzei_hc.SetBinding(IsEnabledProperty, bind_wuzei_in_wzout_disable);

            Binding bind_wuzei_out_wzin_disable = new Binding();
            bind_wuzei_out_wzin_disable.Converter = new Converter_Types_WuZeiOut_to_Disable();
            bind_wuzei_out_wzin_disable.Path = new PropertyPath("Machine_Type");
            bind_wuzei_out_wzin_disable.Mode = BindingMode.OneWay;
            bind_wuzei_out_wzin_disable.Source = tab_com;
            cb_wuzei_input.SetBinding(IsEnabledProperty, bind_wuzei_out_wzin_disable);

            Binding bind_wuzei_in_out_disable = new Binding();
            bind_wuzei_in_out_disable.Converter = new Converter_Types_WuZei_to_disable();
            bind_wuzei_in_out_disable.Path = new PropertyPath("Machine_Type");
            bind_wuzei_in_out_disable.Mode = BindingMode.OneWay;
            bind_wuzei_in_out_disable.Source = tab_com;
        }

        /// <summary>
        /// The combo panel and three other panels share one visibility binding, so they always
        /// appear or disappear together.
        /// </summary>
        private void _bind_machinetype_on_visiblity_for_profinet_i()
        {
            Binding bind_type_wuzei_for_stackpanellocal = new Binding();
            bind_type_wuzei_for_stackpanellocal.Source = tab_com;
            bind_type_wuzei_for_stackpanellocal.Path = new PropertyPath("Machine_Type");
            bind_type_wuzei_for_stackpanellocal.Mode = BindingMode.OneWay;
            bind_type_wuzei_for_stackpanellocal.Converter = new Converter_Types_to_visibility_on_profinet_i();

            sta_combo_on_profi.SetBinding(VisibilityProperty, bind_type_wuzei_for_stackpanellocal);
            staaaa4.SetBinding(VisibilityProperty, bind_type_wuzei_for_stackpanellocal);
            staaaa5.SetBinding(VisibilityProperty, bind_type_wuzei_for_stackpanellocal);
            staaaa10.SetBinding(VisibilityProperty, bind_type_wuzei_for_stackpanellocal);
        }

        /// <summary>
        /// A second group of panels whose visibility depends on Machine_Type through a different
        /// converter from the group above.
        /// </summary>
        private void _bind_machinetype_on_visiblity_for_profinet()
        {
            Binding bind_type_wuzei_for_vist = new Binding();
            bind_type_wuzei_for_vist.Source = tab_com;
            bind_type_wuzei_for_vist.Path = new PropertyPath("Machine_Type");
            bind_type_wuzei_for_vist.Mode = BindingMode.OneWay;
            bind_type_wuzei_for_vist.Converter = new Converter_Types_to_Collapsed_on_profinet();

            sta_combo_on_eth.SetBinding(VisibilityProperty, bind_type_wuzei_for_vist);
            staaaa2.SetBinding(VisibilityProperty, bind_type_wuzei_for_vist);
            staaaa3.SetBinding(VisibilityProperty, bind_type_wuzei_for_vist);
        }

        /// <summary>
        /// Only staaaa7 is bound here, and its visibility is worked out from Machine_Type.
        /// </summary>
        private void _bind_slave_connection_nums()
        {
            Binding bind_type_wuzei_for_counts = new Binding();
            bind_type_wuzei_for_counts.Source = tab_com;
            bind_type_wuzei_for_counts.Path = new PropertyPath("Machine_Type");
            bind_type_wuzei_for_counts.Mode = BindingMode.OneWay;
            bind_type_wuzei_for_counts.Converter = new Converter_Types_UnknownMS_OR_Profi_To_Collapsed();

            staaaa7.SetBinding(VisibilityProperty, bind_type_wuzei_for_counts);
        }

        /// <summary>
        /// The Ethernet settings radio button and the master input and output point checkboxes are
        /// enabled or disabled together from Machine_Type.
        /// </summary>
        private void _bind_machinetype_on_editable_for_profinet()
        {
            Binding bind_type_wuzei_for_mststuff = new Binding();
            bind_type_wuzei_for_mststuff.Source = tab_com;
            bind_type_wuzei_for_mststuff.Path = new PropertyPath("Machine_Type");
            bind_type_wuzei_for_mststuff.Mode = BindingMode.OneWay;
            bind_type_wuzei_for_mststuff.Converter = new Converter_Types_to_boolean_on_profinet();

            rb_EtherSet.SetBinding(IsEnabledProperty, bind_type_wuzei_for_mststuff);
            cb_inputpoints_mst.SetBinding(IsEnabledProperty, bind_type_wuzei_for_mststuff);
            cb_outputpoints_mst.SetBinding(IsEnabledProperty, bind_type_wuzei_for_mststuff);

        }

        #endregion

        #region @@@@@master slave - radio text / slave items
        /// <summary>
        /// Both label bindings read If_Master, not If_Slave; only their converters differ, giving
        /// the text for the IO radio buttons and for the unit radio button.
        /// </summary>
        private void _bind_masterorslave_change_radiotext()
        {
            Binding bind_mst_then_change_text = new Binding();
            bind_mst_then_change_text.Source = tab_com;
            bind_mst_then_change_text.Path = new PropertyPath("If_Master");

            bind_mst_then_change_text.Mode = BindingMode.OneWay;
            bind_mst_then_change_text.Converter = new Converter_No_To_StringModeSetting();

            rb_IOSet.SetBinding(ContentProperty, bind_mst_then_change_text);
            rb_IOSet_Advance.SetBinding(ContentProperty, bind_mst_then_change_text);

            Binding bind_slv_then_change_text = new Binding();
            bind_slv_then_change_text.Source = tab_com;
            bind_slv_then_change_text.Path = new PropertyPath("If_Master");

            bind_slv_then_change_text.Mode = BindingMode.OneWay;
            bind_slv_then_change_text.Converter = new Converter_No_To_StringSlaveSetting();

            rb_UnitSet.SetBinding(ContentProperty, bind_slv_then_change_text);
        }

        /// <summary>
        /// The slave point checkboxes, their text boxes and the legacy IO radio button have their
        /// visibility set from If_Slave. Hiding rb_IOSet this way is one of the conditions
        /// _doWhenChangeFromMstToSlv checks before it falls back to unit settings.
        /// </summary>
        private void _bind_masterorslave_slv_enable_items()
        {
            Binding bind_slv_then_hide = new Binding();
            bind_slv_then_hide.Source = tab_com;
            bind_slv_then_hide.Path = new PropertyPath("If_Slave");

            bind_slv_then_hide.Mode = BindingMode.OneWay;
            bind_slv_then_hide.Converter = new Converter_No_To_Collapsed();

            cb_inputpoints_slv.SetBinding(VisibilityProperty, bind_slv_then_hide);
            cb_outputpoints_slv.SetBinding(VisibilityProperty, bind_slv_then_hide);

            tbox_inputpoints_slv.SetBinding(VisibilityProperty, bind_slv_then_hide);
            tbox_outputpoints_slv.SetBinding(VisibilityProperty, bind_slv_then_hide);

            rb_IOSet.SetBinding(VisibilityProperty, bind_slv_then_hide);
        }

        #endregion
    }
}
