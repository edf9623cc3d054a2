/*
 * Wires this main window's panels to the shared state object tab_com through one-way WPF bindings:
 * each binding ties a Visibility or IsEnabled property to a source property such as Machine_Type,
 * If_NewFirm or If_Standard through a converter, so panels follow the device without code-behind
 * updates. It also runs admin mode. The admin radio button opens a modal password window, and
 * after a correct password a one-second DispatcherTimer counts ticks in which the mouse has not
 * moved, switching back to user mode at maxIdleTime. The remaining handlers connect the advanced
 * I/O registration tab (tab3ioadvance) and the CC-Link system settings (tab3cclinksys) to their
 * controls and forward button clicks to those objects.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Threading;
using Sys = System;
using System.Text;
using System.Resources;
using Quabelix.Converter;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;


namespace Quabelix
{
    public partial class QUABELIX_MainWindow : Window,
                                          Quabelix.BasicDef.INeedToKnowAdminOrNot,
                                          Quabelix.BasicDef.ICanGiveMessageBox
    {

        /// <summary>
        /// Shows or hides the IO-Link panel from tab_com.Machine_Type. OneWay means the panel
        /// follows source changes and never writes back, which fits a Visibility target.
        /// </summary>
        private void _bind_IOLink_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_SLV_IOLINK_to_VisHid();
            stpanel_iolink.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        /// <summary>
        /// Drives the standard and special I/O-size panels from Machine_Type through two different
        /// converters. Which panel appears for a given machine type is decided only inside the
        /// converters.
        /// </summary>
        private void _bind_InOut_Stpanel() {
            Binding std = new Binding();
            std.Source = tab_com;
            std.Path = new PropertyPath( "Machine_Type" );
            std.Mode = BindingMode.OneWay;
            std.Converter = new Converter_Types_SLV_IOLINK_STD_to_Vis();
            stpanel_iosize_iolink_std.SetBinding( StackPanel.VisibilityProperty , std );

            Binding spc = new Binding();
            spc.Source = tab_com;
            spc.Path = new PropertyPath( "Machine_Type" );
            spc.Mode = BindingMode.OneWay;
            spc.Converter = new Converter_Types_SLV_IOLINK_SPC_to_Vis();
            stpanel_iosize_iolink_spc.SetBinding( StackPanel.VisibilityProperty , spc );
            // The same Binding object serves a second target here. Each SetBinding call creates
            // its own binding expression, so stpanel_iolink_val_pts and stpanel_iosize_iolink_spc
            // always share one visibility rule.
            stpanel_iolink_val_pts.SetBinding( StackPanel.VisibilityProperty , spc );
        }

        private void _bind_iolink_extport_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_SLV_IOLINK_SPC_to_Vis();
            stpanel_iolink_extport.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        private void _bind_IOLink_Power_In_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_POWER_IOLINK_IN_to_Vis();
            stpanel_iolink_power_in.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        private void _bind_IOLink_Power_Out_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_POWER_IOLINK_OUT_to_Vis();
            stpanel_iolink_power_out.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        /// <summary>
        /// Binds both power panels of the IO-Link page. Both use the same converter type, so their
        /// In and Out panels show or hide together.
        /// </summary>
        private void _bind_IOLinkPage() {
            _bind_IOLinkPage_Power_In_Stpanel();
            _bind_IOLinkPage_Power_Out_Stpanel();
        }

        private void _bind_IOLinkPage_Power_In_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_POWER_IOLINKPAGE_INOUT_to_Vis();
            stpanel_iolinkPage_power_in.SetBinding( StackPanel.VisibilityProperty , binding );
        }
        private void _bind_IOLinkPage_Power_Out_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_POWER_IOLINKPAGE_INOUT_to_Vis();
            stpanel_iolinkPage_power_out.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        /// <summary>
        /// Sets up the two DHCP combo boxes. Both follow the same If_NewFirm flag through different
        /// converters, so only those converters decide which combo is shown for old and new
        /// firmware.
        /// </summary>
        private void _bind_ip_mode() {
            _bind_ip_mode_newfirm();
            _bind_ip_mode_oldfirm();
        }

        private void _bind_ip_mode_newfirm() {
            GeLog._LogLog(ToString() + "  _bind_ip_mode_newfirm ");
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "If_NewFirm" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_No_To_Collapsed();
            combo_dhcp_newver.SetBinding( ComboBox.VisibilityProperty , binding );
        }

        private void _bind_ip_mode_oldfirm() {
            GeLog._LogLog(ToString() + "  _bind_ip_mode_oldfirm ");
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "If_NewFirm" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_No_To_Visible();
            combo_dhcp_oldver.SetBinding( ComboBox.VisibilityProperty , binding );
        }



        /// <summary>
        /// Binds the slave I/O panels. The power in/out panel and the RDX panel each react to
        /// Machine_Type with their own converter.
        /// </summary>
        private void _bind_SlvInOut() {
            _bind_Poewr_InOut_Stpanel();
            _bind_Rdx_Stpanel();
        }

        private void _bind_Rdx_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_SLV_RDX_to_Vis();
            stpanel_slv_rdx.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        private void _bind_Poewr_InOut_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_SLV_COMPACT_to_Vis();
            stpanel_slvinout.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        /// <summary>
        /// Binds both power panels of this group, each with its own In or Out converter, so they
        /// can be shown independently of each other.
        /// </summary>
        private void _bind_WUZEI() {
            _bind_WUZEI_Power_In_Stpanel();
            _bind_WUZEI_Power_Out_Stpanel();
        }



        private void _bind_WUZEI_Power_In_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_POWER_IKA_IN_to_Vis();
            stpanel_wuzei_power_in.SetBinding( StackPanel.VisibilityProperty , binding );
        }
        private void _bind_WUZEI_Power_Out_Stpanel() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_POWER_IKA_OUT_to_Vis();
            stpanel_wuzei_power_out.SetBinding( StackPanel.VisibilityProperty , binding );
        }





        /// <summary>
        /// Groups every binding that adapts the I/O point controls to Machine_Type.
        /// sp_IOPointsNormal and sp_IOPointsMore get a Visibility binding here and a separate
        /// IsEnabled binding in _bind_unknown_s; the two bindings target different properties, so
        /// both stay in effect.
        /// </summary>
        private void _bind_unknown_machine() {
            _bind_val_output_num();
            _bind_input_output_points_normal();
            _bind_input_output_points_more();
            _bind_unknown_s();
        }

        /// <summary>
        /// Enables or disables the output-count combo box from Machine_Type. The target is
        /// IsEnabled, so the converter must yield a bool.
        /// </summary>
        private void _bind_val_output_num() {
            GeLog._LogLog(ToString() + "  _bind_val_output_num ");
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_Unknown_to_Disable();
            cbBox_valnum.SetBinding( ComboBox.IsEnabledProperty , binding );
        }

        /// <summary>
        /// Sets the visibility of the normal I/O-points panel. Its counterpart sp_IOPointsMore is
        /// bound in the next method through a converter of the Visible family, so the two panels
        /// are meant to be chosen by machine type.
        /// </summary>
        private void _bind_input_output_points_normal() {
            GeLog._LogLog(ToString() + "  _bind_inputpoints_unitset ");
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_Unknown_SLV_to_Collapsed();
            sp_IOPointsNormal.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        private void _bind_input_output_points_more() {
            GeLog._LogLog(ToString() + "  _bind_inputpoints_unitset ");
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_Unknown_SLV_to_Visible();
            sp_IOPointsMore.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        /// <summary>
        /// Applies one enable rule to seven panels by reusing a single Binding. To change which
        /// machine types lock these controls, change the converter, not each target.
        /// </summary>
        private void _bind_unknown_s() {
            GeLog._LogLog(ToString() + "  _bind_unknown_s ");
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "Machine_Type" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_Unknown_S_to_Disable();
            sp_IOPointsNormal.SetBinding( StackPanel.IsEnabledProperty , binding );
            sp_IOPointsMore.SetBinding( StackPanel.IsEnabledProperty , binding );
            sta_combo_on_eth.SetBinding( StackPanel.IsEnabledProperty , binding );
            staaaa2.SetBinding( StackPanel.IsEnabledProperty , binding );
            staaaa3.SetBinding( StackPanel.IsEnabledProperty , binding );
            sta_diagnose.SetBinding( StackPanel.IsEnabledProperty , binding );
            sta_slave_connect_nums_unknown_s.SetBinding( StackPanel.IsEnabledProperty , binding );

            // sta_slave_connect_nums_unknown_s also gets its own Visibility binding with a
            // different converter, so it can be hidden while its enabled state follows the shared
            // rule above.
            Binding visBinding = new Binding();
            visBinding.Source = tab_com;
            visBinding.Path = new PropertyPath( "Machine_Type" );
            visBinding.Mode = BindingMode.OneWay;
            visBinding.Converter = new Converter_Types_Unknown_M_S_to_Visible();
            sta_slave_connect_nums_unknown_s.SetBinding( StackPanel.VisibilityProperty , visBinding );
        }





        /// <summary>
        /// Binds the controls that depend on the standard/special setting and on the master/slave
        /// role: the slot-order panels, the sampling-interval panels and the factory-reset button.
        /// </summary>
        private void _bind_standard_or_spc() {
            _bind_slot_order();
            _bind_master_ad_sampling_interval();
            _bind_ad_sampling_interval();
            _bind_return_factory_btn();
        }





        private void _bind_slot_order() {
            _bind_slot_order_standard();
            _bind_slot_order_special();
        }




        private void _bind_ad_sampling_interval() {
            _bind_master_ad_sampling_interval();
            _bind_slave_ad_sampling_interval();
        }





        /// <summary>
        /// Builds a MultiBinding over If_Master and If_Spc. The converter receives the values in
        /// the order they are added (If_Master first, If_Spc second), so reordering the Add calls
        /// changes what the converter reads.
        /// </summary>
        private void _bind_return_factory_btn() {
            GeLog._LogLog(ToString() + "  _bind_return_factory_btn");
            Binding nm = new Binding( "If_Master" );
            nm.Source = tab_com;
            Binding un = new Binding( "If_Spc" );
            un.Source = tab_com;
            MultiBinding mb = new MultiBinding();
            mb.Bindings.Add( nm );
            mb.Bindings.Add( un );
            mb.Converter = new Converter_Double_Yes_to_Collapsed();
            mb.Mode = BindingMode.OneWay;
            button_tab3_retrunfactory.SetBinding( Button.VisibilityProperty , mb );
        }

        /// <summary>
        /// Combines If_Standard and Machine_Type so the standard slot-order panel can depend on
        /// both the mode and the device type. values[0] is If_Standard and values[1] is
        /// Machine_Type inside the converter.
        /// </summary>
        private void _bind_slot_order_standard() {
            GeLog._LogLog(ToString() + "  _bind_standardorspecial_standard_enable_items ");
            Binding std = new Binding( "If_Standard" );
            std.Source = tab_com;
            Binding unk = new Binding( "Machine_Type" );
            unk.Source = tab_com;

            MultiBinding mb = new MultiBinding();
            mb.Bindings.Add( std );
            mb.Bindings.Add( unk );
            mb.Converter = new Converter_No_Or_UnknownMaster_To_Collapsed();

            // No Mode is set here, so the MultiBinding uses the target property's default mode.
            stackpaneISlotOrderStandard.SetBinding( StackPanel.VisibilityProperty , mb );
        }

        /// <summary>
        /// The special slot-order panel depends only on If_Standard, through a converter of the Yes
        /// family, while the standard panel above uses a No-based multi-converter.
        /// </summary>
        private void _bind_slot_order_special() {
            GeLog._LogLog(ToString() + "  _bind_slot_order_special ");
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "If_Standard" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Yes_To_Collapsed();
            stackpaneISlotOrderSpc.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        private void _bind_master_ad_sampling_interval() {
            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath( "If_Standard" );
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_No_To_Collapsed();
            stackpanelSysSettingMstOnly.SetBinding( StackPanel.VisibilityProperty , binding );
        }

        /// <summary>
        /// The slave-only unit setting panel needs both If_Standard and If_Slave. The converter
        /// receives them in that order.
        /// </summary>
        private void _bind_slave_ad_sampling_interval() {
            Binding std = new Binding( "If_Standard" );
            std.Source = tab_com;
            Binding slv = new Binding( "If_Slave" );
            slv.Source = tab_com;

            MultiBinding mb = new MultiBinding();
            mb.Bindings.Add( std );
            mb.Bindings.Add( slv );
            mb.Converter = new Converter_StandardSlv_To_Visible();
            mb.Mode = BindingMode.OneWay;

            stackpanelUnitSettingSlaveOnly.SetBinding( StackPanel.VisibilityProperty , mb );

        }




        /// <summary>
        /// Tries to enter admin mode, then clears tab2.NeedToChangeMode whether or not the password
        /// was accepted. A pending mode change is therefore either run inside
        /// _doWhenAdminPassCheckOK or dropped.
        /// </summary>
        private void rb_AdminMode_Checked( object sender , RoutedEventArgs e ) {
            _tryToGoToAdmin();
            tab2.NeedToChangeMode = false;
        }

        /// <summary>
        /// Does nothing when already in admin mode. Otherwise ShowDialog blocks until the password
        /// window closes, and the result is then read from a static on PasswordCheckWindow.
        /// </summary>
        private void _tryToGoToAdmin() {
            if (admin.IfAdminMode == false) {

                Quabelix.Windows.PasswordCheckWindow pwindow
                    = _makeAPasswordCheckWindow();
                pwindow.ShowDialog();

                // On failure the radio buttons are set back. Checking rb_UserMode raises
                // rb_UserMode_Checked, which does nothing here because IfAdminMode is still false.
                if (Quabelix.Windows.PasswordCheckWindow.GivePasswordCheckedResult() == false) {
                    rb_AdminMode.IsChecked = false;
                    rb_UserMode.IsChecked = true;
                }
                else {
                    _doWhenAdminPassCheckOK();
                }
            }
        }

        /// <summary>
        /// Clears the static OK flag first, so the next password check does not see a stale
        /// success. The steps then follow an order: the mouse position is saved before the idle
        /// timer starts, because the timer's first tick compares against it.
        /// </summary>
        private void _doWhenAdminPassCheckOK() {
            Quabelix.Windows.PasswordCheckWindow.ClearPassWordOKFlag();

            _saveMousePosition();
            _setAdminModeClearTimer();
            _changeAdminModeRadioButtonLabel();
            _setAdminModeTrue();
            _makeTagEditEnableOrNot( true );
            _doIfNeedModeChange();

        }

        /// <summary>
        /// Runs a mode change that tab2 asked for while admin rights were missing, then clears the
        /// request so it runs only once.
        /// </summary>
        private void _doIfNeedModeChange() {
            if (tab2.NeedToChangeMode) {
                tab2.buttonEnforceClicked();
                tab2.NeedToChangeMode = false;
            }
        }

        /// <summary>
        /// Stores the position relative to this window. The idle check compares Points for exact
        /// equality, so any mouse movement resets the idle count.
        /// </summary>
        private void _saveMousePosition() {
            mousePositionForAdminIdleCheck = Mouse.GetPosition( this );
        }

        private void _setAdminModeTrue() {
            admin._ChangeAdmin( true );
        }

        /// <summary>
        /// Keeps the original label in adminRadioButtonLabel so rb_UserMode_Checked can restore it,
        /// then shows the countdown start. If maxIdleTime were 60, the label would read
        /// NameList[35] + " : 60[" + the idle-seconds text + "]".
        /// </summary>
        private void _changeAdminModeRadioButtonLabel() {
            adminRadioButtonLabel = rb_AdminMode.Content.ToString();
            rb_AdminMode.Content =
                tab_com.NameList[ 35 ] + " : " +
                maxIdleTime.ToString() + "[" +
                DisplayString.showstr.GetString( "rstr_message_adminmode_idle_s" ) + "]";
        }

        /// <summary>
        /// Creates a new timer on each admin entry, ticking every 1000 ms. One tick therefore
        /// counts as one idle second against maxIdleTime.
        /// </summary>
        private void _setAdminModeClearTimer() {
            adminTimer = new DispatcherTimer();
            adminTimer.Tick +=
                new EventHandler( timerForAdminMode );
            adminTimer.Interval = TimeSpan.FromMilliseconds( 1000 );
            adminTimer.Start();
        }

        /// <summary>
        /// Builds the password dialog centred on the screen. Its Activated event moves keyboard
        /// focus to the password box each time the dialog becomes active.
        /// </summary>
        private Quabelix.Windows.PasswordCheckWindow _makeAPasswordCheckWindow() {
            Quabelix.Windows.PasswordCheckWindow pwindow
                = new Quabelix.Windows.PasswordCheckWindow();

            pwindow.WindowStartupLocation =
                WindowStartupLocation.CenterScreen;
            pwindow.Title =
                DisplayString.showstr.GetString( "rstr_title_passcheck_passcheck" );
            pwindow.Activated +=
                new EventHandler( passwordCheckWindow_Initialized );
            return pwindow;
        }

        /// <summary>
        /// Enables or disables the tag-edit buttons under sta_Tree_unit_information. The search
        /// covers only StackPanels that are direct children of that panel and the Buttons directly
        /// inside them; deeper nesting is not searched.
        /// </summary>
        private void _makeTagEditEnableOrNot( bool onoff ) {
            foreach (object oa in this.sta_Tree_unit_information.Children) {
                _searchPanelWithTagButtonAndChange( onoff , oa );
            }
        }

        private static void _searchPanelWithTagButtonAndChange( bool onoff , object oa ) {
            if (oa is StackPanel) {
                StackPanel a = (StackPanel)oa;

                foreach (object o in a.Children) {
                    _searchForTagButtonAndChangeEnable( onoff , o );
                }
            }
        }

        /// <summary>
        /// Finds a button by comparing its Content text with the localized resource string. A
        /// button is therefore matched only if its content is exactly that text in the current
        /// language.
        /// </summary>
        private static void _searchForTagButtonAndChangeEnable( bool onoff , object aobj ) {
            if (aobj is Button) {
                Button ao = (Button)aobj;

                if (ao.Content.ToString() ==
                    DisplayString.showstr.GetString( "rstr_btn_tree_modifytag" )) {
                    ao.IsEnabled =
                        onoff;
                }
            }
        }

        /// <summary>
        /// Expects the window's Content to be a Panel. It focuses the first PasswordBox among the
        /// panel's direct children, and the break stops after that first match.
        /// </summary>
        private void passwordCheckWindow_Initialized( object sender , EventArgs e ) {
            Panel panel =
                (Panel)((Window)sender).Content;

            foreach (object o in panel.Children) {
                if (o is PasswordBox) {
                    ((PasswordBox)o).Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Runs once per second. An unmoved mouse adds one idle second and the label shows the
        /// remaining count; for example, with maxIdleTime 60 and idleTime 45 the label shows 15.
        /// When the count reaches maxIdleTime the session ends. Any movement resets the count
        /// instead.
        /// </summary>
        private void timerForAdminMode( object sender , EventArgs e ) {
            if (mousePositionForAdminIdleCheck == Mouse.GetPosition( this )) {
                idleTime++;
                rb_AdminMode.Content =
                 tab_com.NameList[ 35 ] + " : " + ( maxIdleTime - idleTime ) +
                 "[" + DisplayString.showstr.GetString( "rstr_message_adminmode_idle_s" ) + "]";

                if (idleTime >= maxIdleTime) {
                    _idleTimeUp();
                }
            }
            else {
                _idleTimeClear();
            }
        }

        /// <summary>
        /// Resets the count, restores the full countdown label and takes a new reference position,
        /// so idle time is measured again from the last movement.
        /// </summary>
        private void _idleTimeClear() {
            idleTime = 0;
            rb_AdminMode.Content =
                tab_com.NameList[ 35 ] + " : " + maxIdleTime.ToString() +
                "[" + DisplayString.showstr.GetString( "rstr_message_adminmode_idle_s" ) + "]";
            mousePositionForAdminIdleCheck =
                Mouse.GetPosition( this );
            adminTimer.Start();
        }

        /// <summary>
        /// Leaves admin mode by checking the user radio button. The rb_UserMode_Checked handler
        /// then clears admin rights, stops the timer and restores the label.
        /// </summary>
        private void _idleTimeUp() {
            rb_AdminMode.IsChecked = false;
            rb_UserMode.IsChecked = true;
            idleTime = 0;
        }





        /// <summary>
        /// Acts only if admin mode is active, so reverting the radio buttons after a failed
        /// password does not touch the timer or the label.
        /// </summary>
        private void rb_UserMode_Checked( object sender , RoutedEventArgs e ) {
            if (admin.IfAdminMode == true) {
                admin._ChangeAdmin( false );
                adminTimer.Stop();
                rb_AdminMode.Content = adminRadioButtonLabel;
                _makeTagEditEnableOrNot( false );
            }
        }





        /// <summary>
        /// Points the advanced I/O tab's controls at tab3ioadvance. It sets the registered and free
        /// slave lists, the input and output size choices and the channels, starts both dummy-count
        /// combos at index 0, and gives the control panel MemberList[0] as its data context.
        /// </summary>
        private void _set_tab3_io_advance() {
            grid_Wireless_Advance.DataContext = tab3ioadvance;
            listv_Advance_RSlaves.ItemsSource = tab3ioadvance.SlaveInfoAdvance.RegistedSlaveAdvanceList;
            listv_Advance_FSlaves.ItemsSource = tab3ioadvance.SlaveInfoAdvance.FreeSlaveAdvanceList;
            combo_inputsize.ItemsSource = tab3ioadvance.SlaveInfoAdvance.InputsizeList;
            combo_outputsize.ItemsSource = tab3ioadvance.SlaveInfoAdvance.OutputsizeList;
            combo_Tab3_Advance_Channel.ItemsSource = tab3ioadvance.ChannelText.Channels;
            cbDummyInNum_Advance.SelectedIndex = 0;
            cbDummyOutNum_Advance.SelectedIndex = 0;
            bd_Advance_CtrlPanel.DataContext = tab3ioadvance.MemberList[ 0 ];
            _bind_if_regifunc_is_available_for_ioadvance();
        }

        /// <summary>
        /// Binds If_Can_Use_Regi_Func straight to IsEnabled without a converter, so the property
        /// must be a bool. StackPanel.IsEnabledProperty is the shared UIElement property, so it
        /// also works on the Grid target.
        /// </summary>
        private void _bind_if_regifunc_is_available_for_ioadvance() {
            GeLog._LogLog(ToString() + " binding regi func area.");
            Binding b = new Binding();
            b.Source = tab3ioadvance;
            b.Path = new PropertyPath( "If_Can_Use_Regi_Func" );
            b.Mode = BindingMode.OneWay;
            sta_Advance_RegiSlave_UpDownBtn.SetBinding( StackPanel.IsEnabledProperty , b );
            grid_advance_InsertDummy.SetBinding( StackPanel.IsEnabledProperty , b );
        }

        /// <summary>
        /// Forwards the free-to-registered click to tab3ioadvance, which holds the slave lists
        /// shown above.
        /// </summary>
        private void _tab3_advance_btn_clicked_free_to_reg( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + " free to reg btn clicked.");
            tab3ioadvance._Free_to_Regi();
        }

        private void _tab3_advance_btn_clicked_reg_to_free( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + " reg to free btn clicked.");
            tab3ioadvance._Reg_to_Free();
        }

        /// <summary>
        /// Passes this window to the save routine of tab3ioadvance.
        /// </summary>
        private void _tab3_btn_clicked_save_registinfo_advance( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + " start to save slave registration.");
            tab3ioadvance._Save_Tunnel(this);
        }

        /// <summary>
        /// Opens the FCS settings as a modal dialog owned by this window, so it stays above the
        /// main window and the call returns only after it closes.
        /// </summary>
        private void btn_fcs_setting_Click( object sender , RoutedEventArgs e ) {
            FcsSetting fcsset = new FcsSetting();
            fcsset.Owner = this;
            fcsset.ShowDialog();
        }

        /// <summary>
        /// Passes the selected indexes of the two dummy combos, not their displayed values, so the
        /// item order in those lists defines the counts inserted.
        /// </summary>
        private void _insertDummyButtonPressed_Advance( object sender , RoutedEventArgs e ) {
            tab3ioadvance._Insert_Dummy( cbDummyInNum_Advance.SelectedIndex , cbDummyOutNum_Advance.SelectedIndex );
        }

        /// <summary>
        /// WPF raises Unchecked on the other radio button before Click on the chosen one, so the
        /// flag is set only when the selection actually changed. Clicking the already-checked
        /// button therefore brings no prompt.
        /// </summary>
        private void rb_advance_regmode_Click( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + "  rb_advance_regmode_Click ");
            if (mode_changed_advance == true) {
                _be_sure_mode_change_advance();
                mode_changed_advance = false;
            }
        }

        /// <summary>
        /// Marks that the registration mode selection moved away from this button. The next Click
        /// on either mode button consumes the mark.
        /// </summary>
        private void rb_advance_regmode_Unchecked( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + "  rb_advance_regmode_Unchecked ");
            mode_changed_advance = true;
        }

        private void rb_advance_normode_Click( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + "  rb_advance_normode_Click ");
            if (mode_changed_advance == true) {
                _be_sure_mode_change_advance();
                mode_changed_advance = false;
            }
        }

        private void rb_advance_normode_Unchecked( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + "  rb_advance_normode_Unchecked ");
            mode_changed_advance = true;
        }

        /// <summary>
        /// Asks for confirmation. On Yes it hands over the window and saves. On No it swaps the
        /// radio buttons back, which raises Unchecked and sets mode_changed_advance again; the
        /// Click handler clears it right after this method returns, so the revert does not cause a
        /// second prompt.
        /// </summary>
        private void _be_sure_mode_change_advance() {
            GeLog._LogLog(ToString() + "  _be_sure_mode_change ");
            MessageBoxButton yesno = MessageBoxButton.YesNo;
            MessageBoxResult res = MessageBox.Show( DisplayString.showstr.GetString( "rstr_message_mode_change_comfirm" ) , "" , yesno );
            if (res == MessageBoxResult.Yes) {
                tab3ioadvance._TransWindowSource(this);
                tab3ioadvance._Save();
            }
            else {
                if (rb_advance_normode.IsChecked == true) {
                    rb_advance_normode.IsChecked = false;
                    rb_advance_regmode.IsChecked = true;
                }
                else {
                    rb_advance_normode.IsChecked = true;
                    rb_advance_regmode.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Gives the CC-Link system settings panels their data contexts. The timeout panel uses
        /// MemberList[2], and the two button panels use SysSetting and AddCom.
        /// </summary>
        private void _set_tab3_cclink_sysset() {
            _bindDataContext( stackpanelCCLinkSysSetting , tab3cclinksys.SysSetting , tab3cclinksys.AddCom , tab3cclinksys.SysSetting );
            _bindDataContext( stackpanelCCLinkSysSetting2 , tab3cclinksys.SysSetting , tab3cclinksys.AddCom , tab3cclinksys.SysSetting );
            stackpanelCCLinkSysSettingTimeOut.DataContext = tab3cclinksys.MemberList[ 2 ];
            sta_SysSet_CCLink_Button.DataContext = tab3cclinksys.SysSetting;
            sta_SysSet_CCLink_Addcom_Button.DataContext = tab3cclinksys.AddCom;
        }

        /// <summary>
        /// Hands the window to tab3cclinksys before saving, in the same order used by the advanced
        /// I/O save.
        /// </summary>
        private void _tab3_syssetting_cclink_btn_clicked_saveall( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + " start to save Tab3 System CCLink Setting.");
            tab3cclinksys._TransWindowSource(this);
            tab3cclinksys._Save();
        }

        private void _tab3_syssetting_cclink_clickedfactory_default( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + " Tab3 System CCLink Setting start to use default values.");
            tab3cclinksys._UseDefault();
        }

        /// <summary>
        /// Forwards the time synchronisation click to tab3cclinksys._save_now_time.
        /// </summary>
        private void _tab3_system_cclink_btn_time_synchron( object sender , RoutedEventArgs e ) {
            GeLog._LogLog(ToString() + " Tab3 System CCLink Setting start to use default values.");
            tab3cclinksys._save_now_time();
        }

    }
}
