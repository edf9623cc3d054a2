/*
 * Main WPF window of the tool: it writes a start-up banner to the log, builds its XAML controls,
 * binds the title and control states to shared tab objects, and runs each tab's setup in a fixed
 * order. The tab objects are fields created before the constructor body runs, so they already
 * exist when the bindings point at them. tab_com is the common source: it feeds the title and the
 * master/advance flags, rechecks the tree, and saves the tunnel. The tree handlers check
 * MachineStatus.IfMachineChangedForTree both before and after tab_com._CheckTree, and on any
 * change they clear the tree and ask for a reset. The remaining handlers cover digit-only IP
 * input, writing a 16-byte offline tag through DataAdapter_NFC_RF, unit-setting save or defaults,
 * and reader-type commands.
 */
using Quabelix.ToolKits;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Quabelix.TreeDefinition;
using Quabelix.Tabs;
using System.Windows.Forms;
using System.Timers;
using Quabelix.LanguageResource;
using Quabelix.BasicDef;
using Quabelix.MasterSlave;
using Quabelix.Converter;
using Quabelix.DataAdapter;
using Quabelix.NoWire;

namespace Quabelix
{
    public partial class QUABELIX_MainWindow : Window
         , INeedToKnowAdminOrNot, ICanGiveMessageBox
    {
        /// <summary>
        /// Idle counter starting at zero. Its limit is copied once from AdminMode.AdminLastTime
        /// when the window is built, so later changes to that value don't reach maxIdleTime.
        /// </summary>
        private int idleTime = 0;
        private int maxIdleTime = AdminMode.AdminLastTime;
        private string adminRadioButtonLabel = "";
        /// <summary>
        /// A DispatcherTimer raises Tick on the UI thread, so its handler may touch controls
        /// directly without marshalling.
        /// </summary>
        System.Windows.Threading.DispatcherTimer adminTimer = new System.Windows.Threading.DispatcherTimer();
        System.Windows.Point mousePositionForAdminIdleCheck = new System.Windows.Point();

        #region Declare parts

        #region Some static

        /// <summary>
        /// Field initializers run before the constructor body and so before InitializeComponent.
        /// Every tab object below therefore exists by the time _set_tabs binds controls to it.
        /// </summary>
        private Tab3_TAB_IO_Advance tab3ioadvance = new Tab3_TAB_IO_Advance();
        private bool mode_changed_advance = false;
        private Tab3_TAB_SysSet_CCLink tab3cclinksys = new Tab3_TAB_SysSet_CCLink();
        public TabIocc_TAB tabiocc = new TabIocc_TAB();
        public TabWirlog_TAB tabwirlog = new TabWirlog_TAB();
        public TabEvent_TAB tabevent = new TabEvent_TAB();
        private Tab3_TAB_IOLinkSet tab3iolink = new Tab3_TAB_IOLinkSet();
        private CC_Link cc_usectrl = new CC_Link();
        private Tab3_TAB_EthSet tab3eth = new Tab3_TAB_EthSet();
        private bool isenabledchangedtotrue_happend = false;
        System.Windows.Threading.DispatcherTimer waitovertimer = new System.Windows.Threading.DispatcherTimer();

        private Tab3_TAB_UnitSet tab3unit = new Tab3_TAB_UnitSet();
        /// <summary>
        /// Shared source for the window title (NameList[0]) and for the If_Master and If_Advance
        /// bindings. It also performs the tree check and the tunnel save used by the handlers
        /// below.
        /// </summary>
        public CommonTab_TAB tab_com = new CommonTab_TAB();
        /// <summary>
        /// IfAdminMode reads and writes through this object, and _insterDetailToAreaDo checks it to
        /// decide whether the tag-modify buttons stay enabled.
        /// </summary>
        public AdminMode admin = new AdminMode();
        /// <summary>
        /// Binding source for If_Updated_At_Least_Once, which drives whether checkBox_regimode is
        /// enabled.
        /// </summary>
        private Tab3_TAB_IO tab3io = new Tab3_TAB_IO();
        private bool mode_changed = false;
        /// <summary>
        /// Supplies If_Factory_Ok for the tab_Prop visibility and TreeInfo for the tree view's
        /// items.
        /// </summary>
        public Tab1_TAB tab1 = new Tab1_TAB();
        private Tab3_TAB_SysSet tab3sys = new Tab3_TAB_SysSet();
        
        /// <summary>
        /// These are plain instance fields rather than const, so any code in this class can change
        /// them at run time.
        /// </summary>
        private int IP_SETTING_MODE_INDEX = 5;
        private int REMOTE_CONTROL_MODE = 2;
        private int DHCP_MODE = 1;
        MachineTypeManager mtm = new MachineTypeManager();
        MachineGroupManager mgm = new MachineGroupManager();

        #endregion Some static

        #region about unit setting

        byte SLV_NUM_INDEX = 4;
        byte MAX_NUM = 2;
        byte ANA_FILT_INTERVAL_INDEX = 4;
        byte MAX_INTERVAL_UPPER = 3;
        byte MAX_INTERVAL_LOWER = 232;
        byte IO_SIZE_INDEX = 4;
        private byte MAX_IO_SIZE = 8;
        private byte EXCHANFE_RULE_NUM = 4;

        #endregion about unit setting

        #endregion Declare parts

        #region Mandatory stuff

        /// <summary>
        /// The NFC check timer is configured by _set_nfc_check, which the constructor calls last.
        /// </summary>
        System.Windows.Threading.DispatcherTimer nfcchecker = new System.Windows.Threading.DispatcherTimer();
        private int writeNfcStatusToFileCount = 0;
        
        /// <summary>
        /// InitializeComponent must run before the title and tab setup, because those steps use
        /// named XAML elements that only exist once it has been called.
        /// </summary>
        public QUABELIX_MainWindow()
        {
            GeLog._LogLog(ToString() + "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + "===    ====    ==== S N A ====   ====   ====", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + "===    ====    ====     AppVer:  1933S  ====", GeLog.LogLevels.MustBeRecordedIndentityLog);
            // The security flag is logged as upper-cased text inside the banner.
            GeLog._LogLog(ToString() + "===    ====    ====     Security: " + ASCII_Dealers.IfSecurityApplied.ToString().ToUpper() + "  ====", GeLog.LogLevels.MustBeRecordedIndentityLog);
            
            
            GeLog._LogLog(ToString() + ">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + ">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + ">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + ">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + ">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>", GeLog.LogLevels.MustBeRecordedIndentityLog);
            GeLog._LogLog(ToString() + ">> START LOGGING o o o o o o o", GeLog.LogLevels.MustBeRecordedIndentityLog);
            
            // From here on, log lines use the overload without a level, unlike the banner lines
            // above.
            GeLog._LogLog(ToString() + " Initializing main window.");
            InitializeComponent();

            GeLog._LogLog(ToString() + " Setting up main window title text.");
            _set_main_window_title();
            
            GeLog._LogLog(ToString() + " Adding tabs to tab list.");
            _set_tabs();

            // The NFC check is set up only after every tab has been configured.
            _set_nfc_check();
           
        }

        /// <summary>
        /// The general bindings are made first, then each tab is set up in a fixed order. Every
        /// step except the debug one is preceded by a log line.
        /// </summary>
        private void _set_tabs()
        {
            _set_general();
            GeLog._LogLog(ToString() + " Setting up Tab1.");
            _set_tab1();
            GeLog._LogLog(ToString() + " Setting up Tab2.");
            _set_tab2();
            GeLog._LogLog(ToString() + " Setting up Tab3.");
            _set_tab3();
            GeLog._LogLog(ToString() + " Setting up TabWirlog.");
            _set_tabwirlog();
            GeLog._LogLog(ToString() + " Setting up TabIocc.");
            _set_tabiocc();
            GeLog._LogLog(ToString() + " Setting up TabEvent.");
            _set_tabevent();
            _set_tabdebug();
        }

        /// <summary>
        /// Runs each binding helper once. SetBinding replaces any earlier binding on the same
        /// property, so calling this again would only swap in equivalent bindings rather than stack
        /// them.
        /// </summary>
        private void _set_general()
        {
            _bind_about_factory_test_check();
            _bind_refreshed_at_least_once();
            _bind_if_online();
            _bind_if_admin();
            _bind_masterorslave();
            _bind_machinetype();
            _bind_standard_or_spc();
            _bind_unknown_machine();
            _bind_ip_mode();
            _bind_IOLink();
            _bind_WUZEI();
            _bind_IOLinkPage();
            _bind_SlvInOut();
            _bind_CCLink();
        }

        /// <summary>
        /// Fixed text used as the prefix of every log line this class writes through ToString().
        /// </summary>
        public override string ToString()
        {
            return "QUABELIX main window";
        }

        #endregion Mandatory Stuff

        #region Interface method defines

        /// <summary>
        /// Holds no state of its own: both the getter and the setter go straight through to the
        /// admin object.
        /// </summary>
        public bool IfAdminMode
        {
            get
            {
                return admin.IfAdminMode;
            }
            set
            {
                admin.IfAdminMode = value;
            }
        }
        /// <summary>
        /// The setter is private, so only this class can assign the value.
        /// </summary>
        public string oriTitle { get; private set; }

        #endregion Interface method defines

        #region Basic functions

        /// <summary>
        /// The title is bound to the first entry of tab_com.NameList, and then the display version
        /// is appended with a space to the text the binding has produced at that moment.
        /// </summary>
        private void _set_main_window_title()
        {
            GeLog._LogLog(ToString() + " binding title.");
            System.Windows.Data.Binding b = new System.Windows.Data.Binding();
            b.Source = this.tab_com;
            b.Path = new PropertyPath("NameList[0]");
            MainWindow_NFC.SetBinding(Window.TitleProperty, b);
            MainWindow_NFC.Title += " " + AoftInfo.SoftInfo.DisplayVer;
        }

        #endregion

        #region Bindings

        /// <summary>
        /// One Binding instance is reused for every target. WPF seals a Binding after its first
        /// use, so it must not be modified after these calls. OneWay means the controls never write
        /// back to If_Master.
        /// </summary>
        private void _bind_masterorslave_mst_enable_items()
        {
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath("If_Master");
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_No_To_Collapsed();
            stackpanelUpperInfomationMasterOnly.SetBinding(UIElement.VisibilityProperty, binding);
            sta_Slave_Register.SetBinding(UIElement.VisibilityProperty, binding);
            diagnose.SetBinding(UIElement.VisibilityProperty, binding);
            diagnose_combo.SetBinding(UIElement.VisibilityProperty, binding);
            cb_inputpoints_mst.SetBinding(UIElement.VisibilityProperty, binding);
            cb_outputpoints_mst.SetBinding(UIElement.VisibilityProperty, binding);
            tbox_inputpoints_mst.SetBinding(UIElement.VisibilityProperty, binding);
            tbox_outputpoints_mst.SetBinding(UIElement.VisibilityProperty, binding);
            tbox_slave_max.SetBinding(UIElement.VisibilityProperty, binding);
            combo_slaves_max.SetBinding(UIElement.VisibilityProperty, binding);
            iomap_setting_combo.SetBinding(UIElement.VisibilityProperty, binding);
            iomap_setting.SetBinding(UIElement.VisibilityProperty, binding);
            stackpanelUpperInformationLowerMasterOnly.SetBinding(UIElement.VisibilityProperty, binding);
            stackpanelUnitSettingMasterOnly.SetBinding(UIElement.VisibilityProperty, binding);
            grid_InsertDummy.SetBinding(UIElement.VisibilityProperty, binding);
            stackpanelUpperInformationLowerMasterOnlyRight.SetBinding(UIElement.VisibilityProperty, binding);
        }

        /// <summary>
        /// The MultiBinding passes its values to the converter in the order they were added: index
        /// 0 is If_Master and index 1 is If_Advance. rb_IOSet_Advance's visibility is computed from
        /// both.
        /// </summary>
        private void _bind_master_advance_visible_items()
        {
            GeLog._LogLog(ToString() + "  _bind_master_advance_visible_items");
            System.Windows.Data.Binding masterBinding = new System.Windows.Data.Binding("If_Master");
            masterBinding.Source = tab_com;
            System.Windows.Data.Binding advanceBinding = new System.Windows.Data.Binding("If_Advance");
            advanceBinding.Source = tab_com;
            MultiBinding multiBinding = new MultiBinding();
            multiBinding.Bindings.Add(masterBinding);
            multiBinding.Bindings.Add(advanceBinding);
            multiBinding.Converter = new Converter_Mas_and_Advance_to_Visible();
            multiBinding.Mode = BindingMode.TwoWay;
            rb_IOSet_Advance.SetBinding(UIElement.VisibilityProperty, multiBinding);
        }

        /// <summary>
        /// Built the same way as the advance binding but with a different converter, so rb_IOSet
        /// and rb_IOSet_Advance are both driven by the same two flags.
        /// </summary>
        private void _bind_master_legacy_visible_items()
        {
            GeLog._LogLog(ToString() + "  _bind_master_legacy_visible_items");
            System.Windows.Data.Binding masterBinding = new System.Windows.Data.Binding("If_Master");
            masterBinding.Source = tab_com;
            System.Windows.Data.Binding advanceBinding = new System.Windows.Data.Binding("If_Advance");
            advanceBinding.Source = tab_com;
            MultiBinding multiBinding = new MultiBinding();
            multiBinding.Bindings.Add(masterBinding);
            multiBinding.Bindings.Add(advanceBinding);
            multiBinding.Converter = new Converter_Mas_and_AdvanceFalse_to_Visible();
            multiBinding.Mode = BindingMode.TwoWay;
            rb_IOSet.SetBinding(UIElement.VisibilityProperty, multiBinding);
        }

        /// <summary>
        /// The colour step only writes a log line; the visibility of tab_Prop is the only binding
        /// made here.
        /// </summary>
        private void _bind_about_factory_test_check()
        {
            GeLog._LogLog(ToString() + " binding factory check status.");
            _bind_about_factory_test_check_color();
            _bind_about_factory_test_check_enable_items();
        }

        /// <summary>
        /// tab_Prop's visibility follows tab1.If_Factory_Ok through Converter_No_To_Collapsed and
        /// updates whenever that property raises a change.
        /// </summary>
        private void _bind_about_factory_test_check_enable_items()
        {
            GeLog._LogLog(ToString() + "  _bind_about_factory_test_check_enable_items ");
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Source = tab1;
            binding.Path = new PropertyPath("If_Factory_Ok");
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_No_To_Collapsed();
            tab_Prop.SetBinding(UIElement.VisibilityProperty, binding);
        }

        /// <summary>
        /// Writes a log line only; it binds nothing.
        /// </summary>
        private void _bind_about_factory_test_check_color()
        {
            GeLog._LogLog(ToString() + "  _bind_about_factory_test_check_color ");
        }

        private void _bind_refreshed_at_least_once()
        {
            GeLog._LogLog(ToString() + " binding refresh at least once check function.");
            _bind_refreshed_at_least_once_tab1_items();
            _bind_refreshed_at_least_once_tab3_items();
        }

        /// <summary>
        /// No converter is used, so If_Updated_At_Least_Once must produce a bool for IsEnabled to
        /// take it.
        /// </summary>
        private void _bind_refreshed_at_least_once_tab3_items()
        {
            GeLog._LogLog(ToString() + "  _bind_refreshed_at_least_once_tab3_items ");
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Source = tab3io;
            binding.Path = new PropertyPath("If_Updated_At_Least_Once");
            binding.Mode = BindingMode.OneWay;
            checkBox_regimode.SetBinding(UIElement.IsEnabledProperty, binding);
        }

        /// <summary>
        /// Writes a log line only; it binds nothing.
        /// </summary>
        private void _bind_refreshed_at_least_once_tab1_items()
        {
            GeLog._LogLog(ToString() + "  _bind_refreshed_at_least_once_tab1_items ");
        }

        #endregion Bindings

        #region Tree

        /// <summary>
        /// The tree shows whatever tab1.TreeInfo.Zhildren holds. _doClearTree empties the tree
        /// through TreeInfo._ClearTreeView and leaves ItemsSource in place.
        /// </summary>
        private void _set_tree()
        {
            treeview.ItemsSource = tab1.TreeInfo.Zhildren;
        }

        /// <summary>
        /// The wait cursor is set at the start and reset to the arrow at the end. The change flag
        /// is read twice: once as already known, and again after tab_com._CheckTree has had a
        /// chance to set it.
        /// </summary>
        private void _treeItemExpandedInTreeViewTab1(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(sender.ToString() + "expaned", GeLog.LogLevels.KeyDebugLog);
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Wait);
            if (MachineStatus.IfMachineChangedForTree)
            {
                // A change that is already flagged skips the check entirely and goes straight to
                // clearing the tree.
                _clearTreeAndShowPlzRefresWindowWhenTreeChanged();
            }
            else
            {
                // _CheckTree can set MachineStatus.IfMachineChangedForTree, which is why the flag
                // is tested again right after it.
                tab_com._CheckTree();
                if (MachineStatus.IfMachineChangedForTree)
                {
                    _clearTreeAndShowPlzRefresWindowWhenTreeChanged();
                }
                else
                {
                    _doTreeItemExpandedInTreeViewTab1(e);
                }
            }
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
        }

        /// <summary>
        /// Expanded is a routed event, so OriginalSource is the item actually expanded, even deep
        /// in the tree. The direct cast expects that source to be a TreeViewItem.
        /// </summary>
        private void _doTreeItemExpandedInTreeViewTab1(RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)e.OriginalSource;
            object context = item.DataContext;
            // Only items whose DataContext implements ITakePartInTreeView load child units here.
            // Any other item just expands with no further work.
            if (context is ITakePartInTreeView)
            {
                ITakePartInTreeView treePart = (ITakePartInTreeView)context;
                bool treeChanged = treePart._CheckIfTreeChanged();
                if (!treeChanged)
                {
                    // Lower units are searched for only when the unit's own check reports no
                    // change; otherwise the whole tree is cleared instead.
                    treePart._SearchLowerUnitsAndClassifyThemByInOutTypes();
                }
                else
                {
                    _clearTreeAndShowPlzRefresWindowWhenTreeChanged();
                }
            }
        }

        /// <summary>
        /// Follows the same flag, check and flag sequence as the expand handler, with the same wait
        /// cursor around it.
        /// </summary>
        private void _treeItemSelectedInTreeViewTab1(object sender, RoutedEventArgs e)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Wait);
            if (MachineStatus.IfMachineChangedForTree)
            {
                _clearTreeAndShowPlzRefresWindowWhenTreeChanged();
            }
            else
            {
                tab_com._CheckTree();
                if (MachineStatus.IfMachineChangedForTree)
                {
                    _clearTreeAndShowPlzRefresWindowWhenTreeChanged();
                }
                else
                {
                    _doTreeItemSelectedInTreeViewTab1(sender, e);
                }
            }
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
        }

        /// <summary>
        /// Any exception raised while handling a selection is logged and swallowed. For example,
        /// when the selection is cleared, SelectedItem is null; null is not a Node, the interface
        /// cast returns null, and the _CheckIfTreeChanged call throws, which the catch logs.
        /// </summary>
        private void _doTreeItemSelectedInTreeViewTab1(object sender, RoutedEventArgs e)
        {
            try
            {
                object selected = ((System.Windows.Controls.TreeView)sender).SelectedItem;
                // Node items are expanded; every other item is treated as a unit whose details are
                // shown.
                if (selected is Node)
                {
                    // If the original source is not a TreeViewItem, item is null. That only fails
                    // inside _expandTreeNode when the node has children, and the failure is caught
                    // below.
                    TreeViewItem item = e.OriginalSource as TreeViewItem;
                    _expandTreeNode((Node)selected, item);
                }
                else
                {
                    ITakePartInTreeView treePart = (ITakePartInTreeView)selected;
                    bool treeChanged = treePart._CheckIfTreeChanged();
                    if (!treeChanged)
                    {
                        _putDetailedInfoToDetailArea(treePart);
                    }
                    else
                    {
                        _clearTreeAndShowPlzRefresWindowWhenTreeChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }
        }

        /// <summary>
        /// The tree and the detail panel are cleared before the NeedReset message appears.
        /// </summary>
        private void _clearTreeAndShowPlzRefresWindowWhenTreeChanged()
        {
            _doClearTree();
            _Give_Message(MessageTypes.NeedReset);
        }

        /// <summary>
        /// Both the tree's data and the detail area are emptied, so nothing shown belongs to the
        /// old machine.
        /// </summary>
        private void _doClearTree()
        {
            tab1.TreeInfo._ClearTreeView();
            sta_Tree_unit_information.Children.Clear();
        }

        /// <summary>
        /// ExpandSubtree opens every descendant, not just one level. It runs only when ZhildNum is
        /// not zero, while the detail panel is cleared in either case.
        /// </summary>
        private void _expandTreeNode(Node tvsi, TreeViewItem tvi)
        {
            if (tvsi.ZhildNum != 0)
            {
                tvi.ExpandSubtree();
            }
            sta_Tree_unit_information.Children.Clear();
        }

        /// <summary>
        /// The unit fills two fresh panels, one for its information and one for its buttons, which
        /// are then placed in the detail area in that order.
        /// </summary>
        private void _putDetailedInfoToDetailArea(ITakePartInTreeView itpit)
        {
            StackPanel infoPanel = new StackPanel();
            StackPanel buttonPanel = new StackPanel();
            itpit._ShowSelfDetail(infoPanel, buttonPanel);
            _insterDetailToAreaDo(infoPanel, buttonPanel);
        }

        /// <summary>
        /// Outside admin mode, any button whose caption equals the localized
        /// rstr_btn_tree_modifytag text is disabled. The match is on the displayed text, and only
        /// direct children of sp2 are checked, so buttons nested in inner panels are not affected.
        /// </summary>
        private void _insterDetailToAreaDo(StackPanel sp1, StackPanel sp2)
        {
            sta_Tree_unit_information.Children.Clear();
            sta_Tree_unit_information.Children.Add(sp1);
            if (!admin.IfAdminMode)
            {
                foreach (object child in sp2.Children)
                {
                    System.Windows.Controls.Button button = child as System.Windows.Controls.Button;
                    if (button != null && button.Content != null
                        && button.Content.ToString() == DisplayString.showstr.GetString("rstr_btn_tree_modifytag"))
                    {
                        button.IsEnabled = false;
                    }
                }
            }
            sta_Tree_unit_information.Children.Add(sp2);
        }

        #endregion Tree

        #region Text input

        /// <summary>
        /// A keystroke is accepted only if it is exactly one digit. Once the box already holds
        /// three characters, a further digit is refused unless some text is selected and will be
        /// replaced. For example, "192" plus "3" with no selection is rejected, while the same
        /// keystroke with "92" selected is accepted.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GeLog._LogLog(ToString() + "  TextBox_PreviewTextInput ");
            System.Windows.Controls.TextBox textBox = (System.Windows.Controls.TextBox)sender;
            System.Text.RegularExpressions.Regex digit = new System.Text.RegularExpressions.Regex("^[0-9]$");
            if (!digit.IsMatch(e.Text))
            {
                e.Handled = true;
            }
            else if (textBox.SelectedText.Length == 0 && textBox.Text.Length >= 3)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// KeyUp for Tab arrives at the box that focus has just moved to. Selecting all of its text
        /// lets the next digit replace the whole value and pass the three-character limit above.
        /// </summary>
        private void TextBox_KeyUp_ip(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GeLog._LogLog(ToString() + "  TextBox_KeyUp ");
            if (e.Key == Key.Tab)
            {
                System.Windows.Controls.TextBox textBox = (System.Windows.Controls.TextBox)sender;
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Returns false for Shift, Caps Lock (Key.Capital), Tab and Delete, and true for every
        /// other key.
        /// </summary>
        private static bool _textkeydown_func_key_check(System.Windows.Input.KeyEventArgs e)
        {
            return e.Key != Key.LeftShift && e.Key != Key.Capital && e.Key != Key.RightShift && e.Key != Key.Tab && e.Key != Key.Delete;
        }

        #endregion Text input

        #region Offline tag

        /// <summary>
        /// The editor works on the hidden tag_offline_temp box in a modal dialog. Both texts are
        /// compared after TrimEnd, so an edit that only changes trailing spaces writes nothing.
        /// After a successful write, tab1 is refreshed.
        /// </summary>
        private void edit_tag_offline(object sender, RoutedEventArgs e)
        {
            tag_offline_temp.Text = Tag15_offline.Text.TrimEnd();
            TagEditorWindow editor = new TagEditorWindow(tag_offline_temp);
            editor.ShowDialog();
            if (tag_offline_temp.Text.TrimEnd() != Tag15_offline.Text.TrimEnd())
            {
                bool written = Tag_write_offline();
                if (written)
                {
                    _Give_Message(MessageTypes.TagModifyOK);
                    tab1._Update();
                }
                else
                {
                    _Give_Message(MessageTypes.TagModifyNG);
                }
            }
        }

        /// <summary>
        /// Builds four blocks: three empty lists, then the tag padded or cut to exactly 16 bytes.
        /// For example, "AB" gives 0x41, 0x42 followed by 14 zeros, and characters after the
        /// sixteenth are dropped. Any exception from the adapter gives false.
        /// </summary>
        private bool Tag_write_offline()
        {
            bool result = false;
            char[] tagChars = tag_offline_temp.Text.TrimEnd().ToCharArray();
            List<List<byte>> blocks = new List<List<byte>>();
            List<byte> tagBytes = new List<byte>();
            blocks.Add(new List<byte>());
            blocks.Add(new List<byte>());
            blocks.Add(new List<byte>());
            for (int i = 0; i < 16; i++)
            {
                if (i < tagChars.Length)
                {
                    // The cast to byte is unchecked by default, so it keeps only the low 8 bits of
                    // each char. A char above 0xFF is truncated rather than rejected.
                    tagBytes.Add((byte)tagChars[i]);
                }
                else
                {
                    tagBytes.Add(0);
                }
            }
            blocks.Add(tagBytes);
            try
            {
                DataAdapter_NFC_RF adapter = new DataAdapter_NFC_RF();
                result = adapter._Write_To_NFC(3, 3, blocks);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        #endregion Offline tag

        #region Unit setting

        /// <summary>
        /// Five panels get the same data contexts, with the tunnel object passed for both of the
        /// last two parameters. The button panel gets only unitsetting as its DataContext.
        /// </summary>
        private void _set_tab3_unitset()
        {
            _bindDataContext(stackpanelUnitSetting, tab3unit.unitsetting, tab3unit.unitsetting_tunnel, tab3unit.unitsetting_tunnel);
            _bindDataContext(stpanel_wuzei, tab3unit.unitsetting, tab3unit.unitsetting_tunnel, tab3unit.unitsetting_tunnel);
            _bindDataContext(stpanel_iolink, tab3unit.unitsetting, tab3unit.unitsetting_tunnel, tab3unit.unitsetting_tunnel);
            _bindDataContext(stpanel_slvinout, tab3unit.unitsetting, tab3unit.unitsetting_tunnel, tab3unit.unitsetting_tunnel);
            _bindDataContext(stpanel_slv_rdx, tab3unit.unitsetting, tab3unit.unitsetting_tunnel, tab3unit.unitsetting_tunnel);
            sta_UnitSet_Button.DataContext = tab3unit.unitsetting;
        }

        /// <summary>
        /// Index 0 enables the master input and output point combos. Any other index, including -1
        /// when nothing is selected, disables both.
        /// </summary>
        private void iomap_setting_combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GeLog._LogLog(ToString() + "  iomap_setting_combo_SelectionChanged ");
            System.Windows.Controls.ComboBox combo = (System.Windows.Controls.ComboBox)sender;
            if (combo.SelectedIndex == 0)
            {
                cb_inputpoints_mst.IsEnabled = true;
                cb_outputpoints_mst.IsEnabled = true;
            }
            else
            {
                cb_inputpoints_mst.IsEnabled = false;
                cb_outputpoints_mst.IsEnabled = false;
            }
        }

        /// <summary>
        /// The window is handed to tab3unit before _Save is called.
        /// </summary>
        private void _tab3_unitsetting_btn_clicked_saveall(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(ToString() + " start to save Tab3 Unit Setting.");
            tab3unit._TransWindowSource(this);
            tab3unit._Save();
        }

        /// <summary>
        /// Applies tab3unit's default values.
        /// </summary>
        private void _tab3_unitsetting_clickedfactory_default(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(ToString() + " Tab3 Unit Setting start to use default values.");
            tab3unit._UseDefault();
        }

        /// <summary>
        /// Sends the reset through tab_com._SaveTunnel(true), and the result chooses between the
        /// auto-reset message and the send-failed message.
        /// </summary>
        private void _reset_slave()
        {
            GeLog._LogLog(ToString() + " try to reset remote");
            bool saved = tab_com._SaveTunnel(true);
            if (saved)
            {
                _Give_Message(MessageTypes.rstr_message_slv_auto_reset);
            }
            else
            {
                _Give_Message(MessageTypes.rstr_message_slv_reset_request_send_fail);
            }
        }

        #endregion Unit setting

        #region Debug

        /// <summary>
        /// The font list is cleared before it is refilled with every installed font family name, so
        /// repeated clicks don't add duplicates. The admin attempt runs afterwards.
        /// </summary>
        private void debug_font_button_clicked(object sender, RoutedEventArgs e)
        {
            combo_Font.Items.Clear();
            foreach (System.Windows.Media.FontFamily family in Fonts.SystemFontFamilies)
            {
                combo_Font.Items.Add(family.Source);
            }
            _tryToGoToAdmin();
            DebugKits._DummyMethod();
        }

        /// <summary>
        /// Makes only the DebugKits dummy call.
        /// </summary>
        private void _set_tabdebug()
        {
            DebugKits._DummyMethod();
        }

        #endregion Debug

        #region Reader and info

        /// <summary>
        /// UseShellExecute is needed to open a .cpl file through its shell association. Any failure
        /// to start it, such as a missing file, is logged as a PredefinedError.
        /// </summary>
        private void btn_go_Control(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("C:\\windows\\system32\\NFCPort.cpl") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                GeLog._LogLog("dont find the ControlPanel file " + ex.ToString(), GeLog.LogLevels.PredefinedError);
            }
        }

        /// <summary>
        /// The confirmation defaults to No. The sequence is: clear the reader error, make the
        /// reader ready, set the default type, then disconnect. If _MakeNfcReady fails, nothing is
        /// shown and no disconnect is made.
        /// </summary>
        private void btn_go_default_type_Control(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult answer = System.Windows.MessageBox.Show("Do you want to change the Reader type to default Type? ", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                if (answer == MessageBoxResult.Yes)
                {
                    DataAdapter_NFC nfcAdapter = new DataAdapter_NFC();
                    modFelicaLib.Nfc_ClrErr();
                    DataAdapter_NFC_RF rfAdapter = new DataAdapter_NFC_RF();
                    if (rfAdapter._MakeNfcReady())
                    {
                        bool done = modFelicaLib.Nfc_ToDefaultType();
                        if (done)
                        {
                            System.Windows.MessageBox.Show("Setting Success.");
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Setting Failed.");
                        }
                        // The disconnect runs after either result. An exception thrown earlier
                        // skips it and goes to the catch, which logs it.
                        modFelicaLib.Nfc_disconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog("cant set reader to be type-b " + ex.ToString(), GeLog.LogLevels.PredefinedError);
            }
        }

        /// <summary>
        /// Follows the same confirm, ready, set, disconnect sequence as the default-type handler,
        /// but calls Nfc_ToTypeB.
        /// </summary>
        private void btn_go_nosony_Control(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult answer = System.Windows.MessageBox.Show("Do you want to change the Reader type to ISO14443 Type B? ", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                if (answer == MessageBoxResult.Yes)
                {
                    DataAdapter_NFC nfcAdapter = new DataAdapter_NFC();
                    modFelicaLib.Nfc_ClrErr();
                    DataAdapter_NFC_RF rfAdapter = new DataAdapter_NFC_RF();
                    if (rfAdapter._MakeNfcReady())
                    {
                        bool done = modFelicaLib.Nfc_ToTypeB();
                        if (done)
                        {
                            System.Windows.MessageBox.Show("Success.");
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Failed.");
                        }
                        modFelicaLib.Nfc_disconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog("cant set reader to be type-b " + ex.ToString(), GeLog.LogLevels.PredefinedError);
            }
        }

        /// <summary>
        /// The dialog is owned by this window and shown modally, so the main window stays blocked
        /// until it closes.
        /// </summary>
        private void btn_SoftInfo_Click(object sender, RoutedEventArgs e)
        {
            AoftInfo.SoftInfo info = new AoftInfo.SoftInfo();
            info.Owner = this;
            info.ShowDialog();
        }

        #endregion Reader and info
    }
}
