/*
 * Builds WPF data bindings that show, hide or enable parts of the main window from state held by
 * tab_com (If_Master, Machine_Type) and tab1 (If_Factory_Ok). _bind_CCLink and _bind_IOLink each
 * run a fixed set of helpers. Each helper builds a Binding or MultiBinding over those sources,
 * attaches a converter and applies it with SetBinding to one or more named elements. From then on
 * the converters, not this code, decide each element's state from the bound values. The source
 * objects are captured when each binding is built, so tab_com and tab1 must already hold the
 * intended instances when these helpers run.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using Quabelix.BasicDef;
using Quabelix.Converter;
using Quabelix.OverrideDefinition;
using Quabelix.Tabs;
using Quabelix.ToolKits;


namespace Quabelix
{
    public partial class QUABELIX_MainWindow : Window, INeedToKnowAdminOrNot, ICanGiveMessageBox, IDisposable
    {
        #region variables
        private bool clearRegiFlag;
        private ModuleTab2 tab2;
        private bool import_request;
        private System.Windows.Forms.OpenFileDialog file_read; //これはOpenFileDialog
        private bool isReturnFactory;
        #endregion

        #region EVENTS
        #region BINDING AXIS ( ...to CCLink mode )
        /// <summary>
        /// SetBinding replaces any binding already on the same property, so calling this again
        /// rebuilds the bindings rather than stacking them. rb_CCLinkSet gets its Visibility from
        /// one helper and its IsEnabled from another, so both are set on different properties
        /// without conflict.
        /// </summary>
        private void _bind_CCLink()
        {
            // 右上の黒地のタグから
            _bind_master_cclink_visible();

            // Ethernetを消す
            _bind_master_rbEther_visible();

            // 左上のSYS設定を消す
            _bind_cclink_system_visible();

            // マスターのみだった場合
            _bind_system_visible();

            // モジュールタイプが変わっていないかどうか
            _bind_machinetype_on_editable_for_cclink();

            // TAB1上側黒い部分
            _bind_tab1_cclink_visible();

            // 黒い部分消す
            _bind_tab1_cclink_collapsed();

            // TAB4->不具合確認タグの表示をCCLinkモードON
            _bind_about_factory_test_check_enable_items_for_cclink();

            // TAB4->不具合確認タグの表示をCCLinkモードOFF
            _bind_about_factory_test_check_unenable_items_for_cclink();
        }

        private void _bind_master_cclink_visible()
        {
            // 右上の黒地のタグから
            Quabelix.ToolKits.GeLog._LogLog(ToString() + "  _bind_master_cclink_enable");
            Binding binding1, binding2;
            MultiBinding multiBind;

            // A MultiBinding passes values to its converter in the order of Bindings.Add. The
            // converter therefore receives If_Master first and Machine_Type second, and the
            // converters rely on that order.
            binding1 = new Binding("If_Master") { Source = tab_com };
            binding2 = new Binding("Machine_Type") { Source = tab_com };

            multiBind = new MultiBinding();
            multiBind.Bindings.Add(binding1);
            multiBind.Bindings.Add(binding2);
            multiBind.Converter = new Converter_TypesCCLINK_and_Mas_to_Visible();
            multiBind.Mode = BindingMode.OneWay;
            rb_CCLinkSet.SetBinding(UIElement.VisibilityProperty, multiBind);
        }

        private void _bind_master_rbEther_visible()
        {
            // Ethernetを消す
            Quabelix.ToolKits.GeLog._LogLog(ToString() + "  _bind_master_rbEther_visible");
            Binding binding1, binding2;
            MultiBinding multiBind;

            binding1 = new Binding("If_Master") { Source = tab_com };
            binding2 = new Binding("Machine_Type") { Source = tab_com };


            multiBind = new MultiBinding();
            multiBind.Bindings.Add(binding1);
            multiBind.Bindings.Add(binding2);
            // The inputs are the same as for rb_CCLinkSet, so both radio buttons follow the same
            // If_Master and Machine_Type state, and the converter alone sets each one's
            // visibility.
            multiBind.Converter = new Converter_TypesCCLINK_Or_Slv_to_Collapsed();
            multiBind.Mode = BindingMode.OneWay;
            rb_EtherSet.SetBinding(UIElement.VisibilityProperty, multiBind);
        }

        private void _bind_cclink_system_visible()
        {
            // 左上のSYS設定を消す
            Quabelix.ToolKits.GeLog._LogLog(ToString() + "  _bind_cclink_system_visible");

            Binding binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath("Machine_Type");
            binding.Converter = new Converter_CCLink_To_Visible();
            // In TwoWay mode, a local change to the target's Visibility would be sent back through
            // the converter's ConvertBack into Machine_Type. OneWay would only push values from
            // the source to the element.
            binding.Mode = BindingMode.TwoWay;

            rb_SysSet_CCLink.SetBinding(UIElement.VisibilityProperty, binding);
        }

        private void _bind_system_visible()
        {
            // 左上のSYS設定を消す
            Quabelix.ToolKits.GeLog._LogLog(ToString() + "  _bind_cclink_system_visible");

            Binding binding1, binding2;
            MultiBinding multiBind;

            binding1 = new Binding("If_Master") { Source = tab_com };
            binding2 = new Binding("Machine_Type") { Source = tab_com };

            multiBind = new MultiBinding();
            multiBind.Bindings.Add(binding1);
            multiBind.Bindings.Add(binding2);
            multiBind.Converter = new Converter_Yes_And_NoCCLink_To_Visible();
            // A TwoWay MultiBinding would call ConvertBack to split a Visibility change back into
            // values for both If_Master and Machine_Type.
            multiBind.Mode = BindingMode.TwoWay;
            rb_SysSet.SetBinding(UIElement.VisibilityProperty, multiBind);
        }

        private void _bind_machinetype_on_editable_for_cclink()
        {
            // モジュールタイプが変わっていないかどうか
            Binding binding;
            binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath("Machine_Type");
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new Converter_Types_to_boolean_on_cclink();
            // This binds IsEnabled, separate from the Visibility binding on the same button set in
            // _bind_master_cclink_visible.
            rb_CCLinkSet.SetBinding(UIElement.IsEnabledProperty, binding);
        }

        private void _bind_tab1_cclink_visible()
        {
            // TAB1上側黒い部分
            Quabelix.ToolKits.GeLog._LogLog(ToString() + "  _bind_tab1_cclink_visible");

            var binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath("Machine_Type");
            // This uses the Visible converter on Machine_Type, while _bind_tab1_cclink_collapsed
            // uses the Collapsed converter on the same property. The CCLink info border and the
            // normal info border are driven as a pair from one value.
            binding.Converter = new Converter_CCLink_To_Visible();
            binding.Mode = BindingMode.TwoWay;

            bd_Tab1_UInfo_CCLink.SetBinding(UIElement.VisibilityProperty, binding);
        }

        private void _bind_tab1_cclink_collapsed()
        {
            // 黒い部分消す
            Quabelix.ToolKits.GeLog._LogLog(ToString() + "  _bind_tab1_cclink_collapsed");
            var binding = new Binding();
            binding.Source = tab_com;
            binding.Path = new PropertyPath("Machine_Type");
            binding.Converter = new Converter_CCLink_To_Collapsed();
            binding.Mode = BindingMode.TwoWay;

            // One Binding object serves two targets here. Each SetBinding call creates its own
            // binding expression, so bd_Tab1_UInfo and rb_UnitSet always get the same visibility
            // from Machine_Type.
            bd_Tab1_UInfo.SetBinding(UIElement.VisibilityProperty, binding);
            rb_UnitSet.SetBinding(UIElement.VisibilityProperty, binding);
        }

        private void _bind_about_factory_test_check_enable_items_for_cclink()
        {
            // TAB4->不具合確認タグの表示をCCLinkモードON
            Binding binding1, binding2;
            MultiBinding multiBind;

            // The first input comes from tab1's If_Factory_Ok, not from tab_com's If_Master. The
            // converter is the same one used for rb_CCLinkSet, so here the factory flag takes the
            // first value slot.
            binding1 = new Binding("If_Factory_Ok") { Source = tab1 };
            binding2 = new Binding("Machine_Type") { Source = tab_com };

            multiBind = new MultiBinding();
            multiBind.Bindings.Add(binding1);
            multiBind.Bindings.Add(binding2);
            multiBind.Converter = new Converter_TypesCCLINK_and_Mas_to_Visible();
            multiBind.Mode = BindingMode.OneWay;
            // A single MultiBinding is applied to three tabs, so tab_Wireless, tab_IO_CCLink and
            // tab_Event always show or hide together.
            tab_Wireless.SetBinding(UIElement.VisibilityProperty, multiBind);
            tab_IO_CCLink.SetBinding(UIElement.VisibilityProperty, multiBind);
            tab_Event.SetBinding(UIElement.VisibilityProperty, multiBind);

        }

        private void _bind_about_factory_test_check_unenable_items_for_cclink()
        {
            // TAB4->不具合確認タグの表示をCCLinkモードOFF
            Binding binding1, binding2;
            MultiBinding multiBind;

            binding1 = new Binding("If_Factory_Ok") { Source = tab1 };
            binding2 = new Binding("Machine_Type") { Source = tab_com };

            multiBind = new MultiBinding();
            multiBind.Bindings.Add(binding1);
            multiBind.Bindings.Add(binding2);
            // This uses the same two inputs as the helper above but with the Collapsed counterpart
            // of its converter. tab_IO is therefore driven from the same If_Factory_Ok and
            // Machine_Type state as the CCLink tabs.
            multiBind.Converter = new Converter_TypesCCLINK_and_Mas_to_Collapsed();
            multiBind.Mode = BindingMode.OneWay;
            tab_IO.SetBinding(UIElement.VisibilityProperty, multiBind);
        }
        #endregion BINDING AXIS ( ...to CCLink mode

        #region BINDING AXIS ( ...to IOLINK mode )
        // Change into IOLink mode
        private void _bind_IOLink()
        {
            // IOLink Radio Button Visibility
            // <summary>IOLinkのラジオボタンの可視性</summary>
            _bind_IOLink_RadioBtn();

            // Visibility of stackpanel such as modes
            // <summary>Working mode Etc.のスタックパネルの可視性</summary>
            _bind_IOLink_Stpanel();

            _bind_InOut_Stpanel();

            // iolink extention port visiblity
            // <summary>IOLinkの拡張ポートの表示設定</summary>
            _bind_iolink_extport_Stpanel();

            // About IOLink Power-in
            // <summary>IOLinkのパワーインについて</summary>
            _bind_IOLink_Power_In_Stpanel();

            // About IOLink power out
            // <summary>IOLinkのパワーアウトについて</summary>
            _bind_IOLink_Power_Out_Stpanel();
        }

        // IOLink Radio Button Visibility
        // <summary>IOLinkのラジオボタンの可視性</summary>
        private void _bind_IOLink_RadioBtn()
        {
            Binding binding;

            // Converter, path, mode and source must all be set before SetBinding. A Binding that
            // is already in use cannot be changed.
            binding = new Binding();
            binding.Converter = new Conveter_Types_SLV_IOLINK_to_Visible();
            binding.Path = new PropertyPath("Machine_Type");
            binding.Mode = BindingMode.OneWay;
            binding.Source = tab_com;

            // Only the radio button's Visibility is bound here, and it follows Machine_Type
            // through the converter alone, with no master or factory flag involved.
            rb_IolinkSet.SetBinding(UIElement.VisibilityProperty, binding);
        }
        #endregion BINDING AXIS ( ...to IOLINK mode
        #endregion EVENTS
    }
}
