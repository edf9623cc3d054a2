/*
 * Serves localized display strings through static read-only properties, all backed by one lazily
 * created ResourceManager over the "Quabelix.LanguageResource.DisplayString_CN" resources embedded
 * in this assembly. Each string property passes its own fixed key and the shared resourceCulture
 * field to ResourceManager.GetString, so the text is fetched at read time rather than stored in
 * this class. Setting Culture once changes the lookup culture for every property together. Leaving
 * it null lets the ResourceManager use the calling thread's current UI culture. Each string getter
 * reaches the manager through the ResourceManager property, so the first string read also creates
 * the manager.
 */
namespace Quabelix.LanguageResource {
    /// <summary>
    /// The StronglyTypedResourceBuilder named here writes one property per entry of the resource
    /// file it reads. New strings come from adding entries to that file, not from hand-written
    /// getters.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DisplayString_CN {
        
        /// <summary>
        /// Holds the one ResourceManager used by every getter in this class. It stays null until
        /// the first read of the ResourceManager property, which happens on the first read of any
        /// string property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// The culture passed to every GetString call in this class. It starts null, and a null
        /// culture makes the ResourceManager use the calling thread's CurrentUICulture. Two threads
        /// with different UI cultures can therefore read different text from the same property at
        /// the same moment.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so no instance is needed and nothing in this class calls the
        /// constructor. The CA1811 analysis warning about an uncalled private member is suppressed
        /// for it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DisplayString_CN() {
        }
        
        /// <summary>
        /// Editors that honor EditorBrowsable may hide this member from completion lists when it is
        /// marked Advanced. Code in the assembly can still call it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on the first request and reused afterwards. This keeps
                // its internal cache of loaded resource sets alive across all string lookups
                // instead of reloading resources per read.
                if ((resourceMan == null)) {
                    // The base name must equal the manifest name of the embedded .resources data.
                    // Lookups search the assembly that contains this class and that assembly's
                    // satellite assemblies. If no resources with this name exist anywhere in the
                    // fallback chain, GetString throws MissingManifestResourceException instead of
                    // returning null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quabelix.LanguageResource.DisplayString_CN", typeof(DisplayString_CN).Assembly);
                    // The manager is fully constructed in a local before being stored, so the
                    // field goes from null straight to a complete instance.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Because this property is static, a culture set here applies to every later lookup by
        /// every caller in the assembly, not only the caller that set it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Any value is accepted, including null, which restores the current-UI-culture
                // behavior. Strings that callers have already read are not refreshed, because a
                // getter queries the manager only when it is read. Callers must read the
                // properties again after changing the culture.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each getter from here on makes its own GetString call with the key literal in its body
        /// and the shared resourceCulture. Example: with Culture null and a thread UI culture of
        /// en-US, reading this property searches the en-US resources, then en, then the neutral
        /// resources in this assembly. It returns null if none of them has an entry with this exact
        /// key.
        /// </summary>
        internal static string rstr_btn_cancel {
            get {
                // The lookup uses the string literal, not the property name. Renaming the property
                // keeps the lookup working. Changing this literal without renaming the resource
                // entry makes the property return null.
                return ResourceManager.GetString("rstr_btn_cancel", resourceCulture);
            }
        }
        
        internal static string rstr_btn_default {
            get {
                return ResourceManager.GetString("rstr_btn_default", resourceCulture);
            }
        }
        
        internal static string rstr_btn_detailadvance_quit {
            get {
                return ResourceManager.GetString("rstr_btn_detailadvance_quit", resourceCulture);
            }
        }
        
        internal static string rstr_btn_detailadvance_write {
            get {
                return ResourceManager.GetString("rstr_btn_detailadvance_write", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_btn_down1 and rstr_btn_up1 further down are separate entries, so each culture's
        /// resources can give them independent text.
        /// </summary>
        internal static string rstr_btn_down1 {
            get {
                return ResourceManager.GetString("rstr_btn_down1", resourceCulture);
            }
        }
        
        internal static string rstr_btn_export_set {
            get {
                return ResourceManager.GetString("rstr_btn_export_set", resourceCulture);
            }
        }
        
        internal static string rstr_btn_import_set {
            get {
                return ResourceManager.GetString("rstr_btn_import_set", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_btn_ok and rstr_tbox_OK further down are different keys. Editing one entry's text
        /// leaves the other unchanged in every culture.
        /// </summary>
        internal static string rstr_btn_ok {
            get {
                return ResourceManager.GetString("rstr_btn_ok", resourceCulture);
            }
        }
        
        internal static string rstr_btn_passcheck_abort {
            get {
                return ResourceManager.GetString("rstr_btn_passcheck_abort", resourceCulture);
            }
        }
        
        internal static string rstr_btn_passcheck_changepass {
            get {
                return ResourceManager.GetString("rstr_btn_passcheck_changepass", resourceCulture);
            }
        }
        
        internal static string rstr_btn_passcheck_enter {
            get {
                return ResourceManager.GetString("rstr_btn_passcheck_enter", resourceCulture);
            }
        }
        
        internal static string rstr_btn_refresh {
            get {
                return ResourceManager.GetString("rstr_btn_refresh", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_btn_reset_slave and rstr_btn_resetpass differ only by the underscore and the
        /// following letters. They are separate lookups, and each needs its own entry in every
        /// culture's resources to be localized.
        /// </summary>
        internal static string rstr_btn_reset_slave {
            get {
                return ResourceManager.GetString("rstr_btn_reset_slave", resourceCulture);
            }
        }
        
        internal static string rstr_btn_resetpass {
            get {
                return ResourceManager.GetString("rstr_btn_resetpass", resourceCulture);
            }
        }
        
        internal static string rstr_btn_save_all {
            get {
                return ResourceManager.GetString("rstr_btn_save_all", resourceCulture);
            }
        }
        
        internal static string rstr_btn_save_regist {
            get {
                return ResourceManager.GetString("rstr_btn_save_regist", resourceCulture);
            }
        }
        
        internal static string rstr_btn_synchronize_time {
            get {
                return ResourceManager.GetString("rstr_btn_synchronize_time", resourceCulture);
            }
        }
        
        internal static string rstr_btn_tagmodify_confirm {
            get {
                return ResourceManager.GetString("rstr_btn_tagmodify_confirm", resourceCulture);
            }
        }
        
        internal static string rstr_btn_tagmodify_reverse {
            get {
                return ResourceManager.GetString("rstr_btn_tagmodify_reverse", resourceCulture);
            }
        }
        
        internal static string rstr_btn_tree_advance {
            get {
                return ResourceManager.GetString("rstr_btn_tree_advance", resourceCulture);
            }
        }
        
        internal static string rstr_btn_tree_modifytag {
            get {
                return ResourceManager.GetString("rstr_btn_tree_modifytag", resourceCulture);
            }
        }
        
        internal static string rstr_btn_up1 {
            get {
                return ResourceManager.GetString("rstr_btn_up1", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key uses the rstr_button_ prefix instead of rstr_btn_. A culture-specific resource
        /// set must spell the key exactly this way; if it does not, the lookup falls back to the
        /// parent culture's text.
        /// </summary>
        internal static string rstr_button_returnfactoryclearsalves {
            get {
                return ResourceManager.GetString("rstr_button_returnfactoryclearsalves", resourceCulture);
            }
        }
        
        /// <summary>
        /// The combo keys start here. rstr_combo_100mpbs and rstr_combo_10mpbs are entries distinct
        /// from rstr_combo_speed_10Mbps further down. Which property a caller reads decides which
        /// resource text appears.
        /// </summary>
        internal static string rstr_combo_100mpbs {
            get {
                return ResourceManager.GetString("rstr_combo_100mpbs", resourceCulture);
            }
        }
        
        internal static string rstr_combo_10mpbs {
            get {
                return ResourceManager.GetString("rstr_combo_10mpbs", resourceCulture);
            }
        }
        
        internal static string rstr_combo_advance_diagnose {
            get {
                return ResourceManager.GetString("rstr_combo_advance_diagnose", resourceCulture);
            }
        }
        
        internal static string rstr_combo_auto {
            get {
                return ResourceManager.GetString("rstr_combo_auto", resourceCulture);
            }
        }
        
        internal static string rstr_combo_bootp_dhcp {
            get {
                return ResourceManager.GetString("rstr_combo_bootp_dhcp", resourceCulture);
            }
        }
        
        internal static string rstr_combo_byte {
            get {
                return ResourceManager.GetString("rstr_combo_byte", resourceCulture);
            }
        }
        
        internal static string rstr_combo_cancel_request {
            get {
                return ResourceManager.GetString("rstr_combo_cancel_request", resourceCulture);
            }
        }
        
        internal static string rstr_combo_clear {
            get {
                return ResourceManager.GetString("rstr_combo_clear", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three comm_stop_out_action keys share a prefix but are separate entries. Changing
        /// the text of one does not affect the others.
        /// </summary>
        internal static string rstr_combo_comm_stop_out_action_clear {
            get {
                return ResourceManager.GetString("rstr_combo_comm_stop_out_action_clear", resourceCulture);
            }
        }
        
        internal static string rstr_combo_comm_stop_out_action_hold {
            get {
                return ResourceManager.GetString("rstr_combo_comm_stop_out_action_hold", resourceCulture);
            }
        }
        
        internal static string rstr_combo_comm_stop_out_action_individual {
            get {
                return ResourceManager.GetString("rstr_combo_comm_stop_out_action_individual", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString throws InvalidOperationException if the entry under this key holds a
        /// non-string object, so the resource entry must be a string.
        /// </summary>
        internal static string rstr_combo_comm_timeout_time_msec {
            get {
                return ResourceManager.GetString("rstr_combo_comm_timeout_time_msec", resourceCulture);
            }
        }
        
        internal static string rstr_combo_deactivated {
            get {
                return ResourceManager.GetString("rstr_combo_deactivated", resourceCulture);
            }
        }
        
        internal static string rstr_combo_dhcp {
            get {
                return ResourceManager.GetString("rstr_combo_dhcp", resourceCulture);
            }
        }
        
        internal static string rstr_combo_di {
            get {
                return ResourceManager.GetString("rstr_combo_di", resourceCulture);
            }
        }
        
        internal static string rstr_combo_direct {
            get {
                return ResourceManager.GetString("rstr_combo_direct", resourceCulture);
            }
        }
        
        internal static string rstr_combo_disable {
            get {
                return ResourceManager.GetString("rstr_combo_disable", resourceCulture);
            }
        }
        
        internal static string rstr_combo_enable {
            get {
                return ResourceManager.GetString("rstr_combo_enable", resourceCulture);
            }
        }
        
        internal static string rstr_combo_ex600 {
            get {
                return ResourceManager.GetString("rstr_combo_ex600", resourceCulture);
            }
        }
        
        internal static string rstr_combo_ex600_spc {
            get {
                return ResourceManager.GetString("rstr_combo_ex600_spc", resourceCulture);
            }
        }
        
        internal static string rstr_combo_fix {
            get {
                return ResourceManager.GetString("rstr_combo_fix", resourceCulture);
            }
        }
        
        internal static string rstr_combo_ftpaddressno {
            get {
                return ResourceManager.GetString("rstr_combo_ftpaddressno", resourceCulture);
            }
        }
        
        internal static string rstr_combo_full_duplex {
            get {
                return ResourceManager.GetString("rstr_combo_full_duplex", resourceCulture);
            }
        }
        
        internal static string rstr_combo_half_duplex {
            get {
                return ResourceManager.GetString("rstr_combo_half_duplex", resourceCulture);
            }
        }
        
        internal static string rstr_combo_have_request {
            get {
                return ResourceManager.GetString("rstr_combo_have_request", resourceCulture);
            }
        }
        
        internal static string rstr_combo_hcssoftcontrol {
            get {
                return ResourceManager.GetString("rstr_combo_hcssoftcontrol", resourceCulture);
            }
        }
        
        internal static string rstr_combo_hold {
            get {
                return ResourceManager.GetString("rstr_combo_hold", resourceCulture);
            }
        }
        
        internal static string rstr_combo_ioautostart {
            get {
                return ResourceManager.GetString("rstr_combo_ioautostart", resourceCulture);
            }
        }
        
        internal static string rstr_combo_iolink_disable {
            get {
                return ResourceManager.GetString("rstr_combo_iolink_disable", resourceCulture);
            }
        }
        
        internal static string rstr_combo_iolink_enable {
            get {
                return ResourceManager.GetString("rstr_combo_iolink_enable", resourceCulture);
            }
        }
        
        internal static string rstr_combo_manual {
            get {
                return ResourceManager.GetString("rstr_combo_manual", resourceCulture);
            }
        }
        
        internal static string rstr_combo_mdi {
            get {
                return ResourceManager.GetString("rstr_combo_mdi", resourceCulture);
            }
        }
        
        internal static string rstr_combo_mdix {
            get {
                return ResourceManager.GetString("rstr_combo_mdix", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_combo_mpbs is its own entry, separate from the two numbered mpbs keys above. Each
        /// of the three is looked up independently.
        /// </summary>
        internal static string rstr_combo_mpbs {
            get {
                return ResourceManager.GetString("rstr_combo_mpbs", resourceCulture);
            }
        }
        
        internal static string rstr_combo_no_diagnose {
            get {
                return ResourceManager.GetString("rstr_combo_no_diagnose", resourceCulture);
            }
        }
        
        internal static string rstr_combo_normal_mode {
            get {
                return ResourceManager.GetString("rstr_combo_normal_mode", resourceCulture);
            }
        }
        
        internal static string rstr_combo_normal_mode_spc {
            get {
                return ResourceManager.GetString("rstr_combo_normal_mode_spc", resourceCulture);
            }
        }
        
        internal static string rstr_combo_not_fix {
            get {
                return ResourceManager.GetString("rstr_combo_not_fix", resourceCulture);
            }
        }
        
        internal static string rstr_combo_permisson_ness {
            get {
                return ResourceManager.GetString("rstr_combo_permisson_ness", resourceCulture);
            }
        }
        
        internal static string rstr_combo_permisson_nessless {
            get {
                return ResourceManager.GetString("rstr_combo_permisson_nessless", resourceCulture);
            }
        }
        
        internal static string rstr_combo_remote {
            get {
                return ResourceManager.GetString("rstr_combo_remote", resourceCulture);
            }
        }
        
        /// <summary>
        /// The rw word-count properties are ordered character by character, not numerically. For
        /// example, "128words" sorts before "12words" because '8' precedes 'w', and "4words" comes
        /// after "32words" because '4' follows '3'.
        /// </summary>
        internal static string rstr_combo_rw_128words {
            get {
                return ResourceManager.GetString("rstr_combo_rw_128words", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rw_12words {
            get {
                return ResourceManager.GetString("rstr_combo_rw_12words", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rw_16words {
            get {
                return ResourceManager.GetString("rstr_combo_rw_16words", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rw_32words {
            get {
                return ResourceManager.GetString("rstr_combo_rw_32words", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rw_4words {
            get {
                return ResourceManager.GetString("rstr_combo_rw_4words", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rw_64words {
            get {
                return ResourceManager.GetString("rstr_combo_rw_64words", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rw_8words {
            get {
                return ResourceManager.GetString("rstr_combo_rw_8words", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rw_96words {
            get {
                return ResourceManager.GetString("rstr_combo_rw_96words", resourceCulture);
            }
        }
        
        /// <summary>
        /// The rxry bit-count keys follow the same character ordering. For example, "640bits"
        /// precedes "64bits" because '0' sorts before 'b', and "96bits" comes last because its
        /// first character is '9'.
        /// </summary>
        internal static string rstr_combo_rxry_128bits {
            get {
                return ResourceManager.GetString("rstr_combo_rxry_128bits", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rxry_32bits {
            get {
                return ResourceManager.GetString("rstr_combo_rxry_32bits", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rxry_384bits {
            get {
                return ResourceManager.GetString("rstr_combo_rxry_384bits", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rxry_640bits {
            get {
                return ResourceManager.GetString("rstr_combo_rxry_640bits", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rxry_64bits {
            get {
                return ResourceManager.GetString("rstr_combo_rxry_64bits", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rxry_896bits {
            get {
                return ResourceManager.GetString("rstr_combo_rxry_896bits", resourceCulture);
            }
        }
        
        internal static string rstr_combo_rxry_96bits {
            get {
                return ResourceManager.GetString("rstr_combo_rxry_96bits", resourceCulture);
            }
        }
        
        internal static string rstr_combo_set {
            get {
                return ResourceManager.GetString("rstr_combo_set", resourceCulture);
            }
        }
        
        internal static string rstr_combo_simple_diagnose {
            get {
                return ResourceManager.GetString("rstr_combo_simple_diagnose", resourceCulture);
            }
        }
        
        /// <summary>
        /// ResourceManager matches keys case-sensitively unless its IgnoreCase property is set, and
        /// this class never sets it. So the capital M in "Mbps" in these speed keys must match the
        /// resource entries exactly.
        /// </summary>
        internal static string rstr_combo_speed_10Mbps {
            get {
                return ResourceManager.GetString("rstr_combo_speed_10Mbps", resourceCulture);
            }
        }
        
        internal static string rstr_combo_speed_156kbps {
            get {
                return ResourceManager.GetString("rstr_combo_speed_156kbps", resourceCulture);
            }
        }
        
        internal static string rstr_combo_speed_2_5Mbps {
            get {
                return ResourceManager.GetString("rstr_combo_speed_2_5Mbps", resourceCulture);
            }
        }
        
        internal static string rstr_combo_speed_5Mbps {
            get {
                return ResourceManager.GetString("rstr_combo_speed_5Mbps", resourceCulture);
            }
        }
        
        internal static string rstr_combo_speed_625kbps {
            get {
                return ResourceManager.GetString("rstr_combo_speed_625kbps", resourceCulture);
            }
        }
        
        internal static string rstr_combo_speed_kbps {
            get {
                return ResourceManager.GetString("rstr_combo_speed_kbps", resourceCulture);
            }
        }
        
        /// <summary>
        /// The swap keys (16_bit, 32_bit, all) are three independent lookups. The text of each
        /// comes only from its own entry in the active culture's resources or a parent culture's.
        /// </summary>
        internal static string rstr_combo_swap_16_bit {
            get {
                return ResourceManager.GetString("rstr_combo_swap_16_bit", resourceCulture);
            }
        }
        
        internal static string rstr_combo_swap_32_bit {
            get {
                return ResourceManager.GetString("rstr_combo_swap_32_bit", resourceCulture);
            }
        }
        
        internal static string rstr_combo_swap_all {
            get {
                return ResourceManager.GetString("rstr_combo_swap_all", resourceCulture);
            }
        }
        
        internal static string rstr_combo_version_1_10 {
            get {
                return ResourceManager.GetString("rstr_combo_version_1_10", resourceCulture);
            }
        }
        
        internal static string rstr_combo_version_2_00 {
            get {
                return ResourceManager.GetString("rstr_combo_version_2_00", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_combo_wireless_registmode_advanced and _legacy are separate entries. A culture
        /// resource set that translates only one of them shows the neutral text for the other.
        /// </summary>
        internal static string rstr_combo_wireless_registmode_advanced {
            get {
                return ResourceManager.GetString("rstr_combo_wireless_registmode_advanced", resourceCulture);
            }
        }
        
        internal static string rstr_combo_wireless_registmode_legacy {
            get {
                return ResourceManager.GetString("rstr_combo_wireless_registmode_legacy", resourceCulture);
            }
        }
        
        internal static string rstr_combo_wirelesspower_strong {
            get {
                return ResourceManager.GetString("rstr_combo_wirelesspower_strong", resourceCulture);
            }
        }
        
        internal static string rstr_combo_wirelesspower_weak {
            get {
                return ResourceManager.GetString("rstr_combo_wirelesspower_weak", resourceCulture);
            }
        }
        
        /// <summary>
        /// The diagmessage keys start here. Keys such as err0_1 and err01 differ only by an
        /// underscore and are separate entries, so they can hold unrelated text. Which one is shown
        /// for a given condition is decided by the caller, not here.
        /// </summary>
        internal static string rstr_diagmessage_err0_0 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err0_0", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err0_1 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err0_1", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err0_2 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err0_2", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err0_3 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err0_3", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err0_4 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err0_4", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err0_5 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err0_5", resourceCulture);
            }
        }
        
        /// <summary>
        /// err0_76 is another independent entry in the err0_ series. Its value is read the same way
        /// as the others and needs its own entry in each culture's resources.
        /// </summary>
        internal static string rstr_diagmessage_err0_76 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err0_76", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err00 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err00", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err01 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err01", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err02 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err02", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err03 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err03", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err04 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err04", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err05 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err05", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err06 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err06", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err07 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err07", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err08 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err08", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err09 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err09", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err1_0 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err1_0", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err1_1 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err1_1", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err1_3 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err1_3", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err1_4 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err1_4", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err1_6 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err1_6", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err1_7 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err1_7", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two-digit err keys from err10 to err15 follow err1_7 in this listing because '_'
        /// sorts before '0' through '9' is false. The order here has no effect on lookup; each
        /// getter finds its entry by key alone.
        /// </summary>
        internal static string rstr_diagmessage_err10 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err10", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err11 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err11", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err12 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err12", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err13 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err13", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err14 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err14", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err15 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err15", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err2_0 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err2_0", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err2_6 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err2_6", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err2_7 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err2_7", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err3_0 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err3_0", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err3_1 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err3_1", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err3_2 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err3_2", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err3_4 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err3_4", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err3_5 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err3_5", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err3_6 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err3_6", resourceCulture);
            }
        }
        
        internal static string rstr_diagmessage_err3_7 {
            get {
                return ResourceManager.GetString("rstr_diagmessage_err3_7", resourceCulture);
            }
        }
        
        /// <summary>
        /// The only key with the rstr_dummyslv_ prefix. Like every getter here, it returns null
        /// when no culture in the fallback chain defines it.
        /// </summary>
        internal static string rstr_dummyslv_dummy {
            get {
                return ResourceManager.GetString("rstr_dummyslv_dummy", resourceCulture);
            }
        }
        
        /// <summary>
        /// The message keys start here. Each is looked up at read time, so text read before a
        /// Culture change stays in the earlier language until the property is read again.
        /// </summary>
        internal static string rstr_message_2mhz_separationwrong {
            get {
                return ResourceManager.GetString("rstr_message_2mhz_separationwrong", resourceCulture);
            }
        }
        
        internal static string rstr_message_3mhz_separationwrong {
            get {
                return ResourceManager.GetString("rstr_message_3mhz_separationwrong", resourceCulture);
            }
        }
        
        internal static string rstr_message_adminmode_idle_s {
            get {
                return ResourceManager.GetString("rstr_message_adminmode_idle_s", resourceCulture);
            }
        }
        
        internal static string rstr_message_analog_enforce_rangeover {
            get {
                return ResourceManager.GetString("rstr_message_analog_enforce_rangeover", resourceCulture);
            }
        }
        
        internal static string rstr_message_analog_under_special_unit {
            get {
                return ResourceManager.GetString("rstr_message_analog_under_special_unit", resourceCulture);
            }
        }
        
        internal static string rstr_message_areyousure_savenowtime {
            get {
                return ResourceManager.GetString("rstr_message_areyousure_savenowtime", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_message_areyousurefactory and rstr_message_areyousurefactoryagain are two separate
        /// entries. A caller that shows both reads each property on its own.
        /// </summary>
        internal static string rstr_message_areyousurefactory {
            get {
                return ResourceManager.GetString("rstr_message_areyousurefactory", resourceCulture);
            }
        }
        
        internal static string rstr_message_areyousurefactoryagain {
            get {
                return ResourceManager.GetString("rstr_message_areyousurefactoryagain", resourceCulture);
            }
        }
        
        internal static string rstr_message_areyousureimport {
            get {
                return ResourceManager.GetString("rstr_message_areyousureimport", resourceCulture);
            }
        }
        
        internal static string rstr_message_areyousureimportagain {
            get {
                return ResourceManager.GetString("rstr_message_areyousureimportagain", resourceCulture);
            }
        }
        
        internal static string rstr_message_areyousureimportexchange {
            get {
                return ResourceManager.GetString("rstr_message_areyousureimportexchange", resourceCulture);
            }
        }
        
        internal static string rstr_message_cannotmorethan {
            get {
                return ResourceManager.GetString("rstr_message_cannotmorethan", resourceCulture);
            }
        }
        
        internal static string rstr_message_cannotmorethanex {
            get {
                return ResourceManager.GetString("rstr_message_cannotmorethanex", resourceCulture);
            }
        }
        
        internal static string rstr_message_cclink_stationnum_need_select_a_value {
            get {
                return ResourceManager.GetString("rstr_message_cclink_stationnum_need_select_a_value", resourceCulture);
            }
        }
        
        internal static string rstr_message_combo_select_error {
            get {
                return ResourceManager.GetString("rstr_message_combo_select_error", resourceCulture);
            }
        }
        
        internal static string rstr_message_default_file_not_found {
            get {
                return ResourceManager.GetString("rstr_message_default_file_not_found", resourceCulture);
            }
        }
        
        internal static string rstr_message_device_is_in_regi_mode {
            get {
                return ResourceManager.GetString("rstr_message_device_is_in_regi_mode", resourceCulture);
            }
        }
        
        /// <summary>
        /// The diagchk, mstiochk and slviochk key sets reuse the same suffixes, such as mes1,
        /// mes5diag and mes7maxslvin, but every key is its own entry. Editing the text under one
        /// set does not change the matching key in the other sets.
        /// </summary>
        internal static string rstr_message_diagchk_mes1 {
            get {
                return ResourceManager.GetString("rstr_message_diagchk_mes1", resourceCulture);
            }
        }
        
        internal static string rstr_message_diagchk_mes2 {
            get {
                return ResourceManager.GetString("rstr_message_diagchk_mes2", resourceCulture);
            }
        }
        
        internal static string rstr_message_diagchk_mes4 {
            get {
                return ResourceManager.GetString("rstr_message_diagchk_mes4", resourceCulture);
            }
        }
        
        internal static string rstr_message_diagchk_mes5diag {
            get {
                return ResourceManager.GetString("rstr_message_diagchk_mes5diag", resourceCulture);
            }
        }
        
        internal static string rstr_message_diagchk_mes6mstin {
            get {
                return ResourceManager.GetString("rstr_message_diagchk_mes6mstin", resourceCulture);
            }
        }
        
        internal static string rstr_message_diagchk_mes7maxslvin {
            get {
                return ResourceManager.GetString("rstr_message_diagchk_mes7maxslvin", resourceCulture);
            }
        }
        
        /// <summary>
        /// The suffix in this key is "mess3", not "mes3", and the lookup needs that exact spelling.
        /// The same holds for the mess3 and mess8curslvin keys in the mstiochk and slviochk sets.
        /// </summary>
        internal static string rstr_message_diagchk_mess3 {
            get {
                return ResourceManager.GetString("rstr_message_diagchk_mess3", resourceCulture);
            }
        }
        
        internal static string rstr_message_diagchk_mess8curslvin {
            get {
                return ResourceManager.GetString("rstr_message_diagchk_mess8curslvin", resourceCulture);
            }
        }
        
        internal static string rstr_message_enterenforce {
            get {
                return ResourceManager.GetString("rstr_message_enterenforce", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_cant_clear_module {
            get {
                return ResourceManager.GetString("rstr_message_err_cant_clear_module", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_connect {
            get {
                return ResourceManager.GetString("rstr_message_err_connect", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key contains upper-case "RF". Because matching is case-sensitive by default, a
        /// resource entry named with different letter case would not be found, and the property
        /// would return null.
        /// </summary>
        internal static string rstr_message_err_read_RF {
            get {
                return ResourceManager.GetString("rstr_message_err_read_RF", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_read_slv_DataByBlock {
            get {
                return ResourceManager.GetString("rstr_message_err_read_slv_DataByBlock", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_read_slv_DataRemain {
            get {
                return ResourceManager.GetString("rstr_message_err_read_slv_DataRemain", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_read_slv_Num {
            get {
                return ResourceManager.GetString("rstr_message_err_read_slv_Num", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_readererr {
            get {
                return ResourceManager.GetString("rstr_message_err_readererr", resourceCulture);
            }
        }
        
        /// <summary>
        /// The five regi_status keys use mixed case in their last segment (Idle, MissingSignal, OK,
        /// read_Failed, Timeout). Each must match its resource entry exactly as written.
        /// </summary>
        internal static string rstr_message_err_regi_status_Idle {
            get {
                return ResourceManager.GetString("rstr_message_err_regi_status_Idle", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_regi_status_MissingSignal {
            get {
                return ResourceManager.GetString("rstr_message_err_regi_status_MissingSignal", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_regi_status_OK {
            get {
                return ResourceManager.GetString("rstr_message_err_regi_status_OK", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_regi_status_read_Failed {
            get {
                return ResourceManager.GetString("rstr_message_err_regi_status_read_Failed", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_regi_status_Timeout {
            get {
                return ResourceManager.GetString("rstr_message_err_regi_status_Timeout", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_req {
            get {
                return ResourceManager.GetString("rstr_message_err_req", resourceCulture);
            }
        }
        
        /// <summary>
        /// The reread keys also carry mixed-case suffixes (Check, DataBroken, DataWrong, Failed,
        /// Null, slvNumWrong). Each is its own lookup and is exact-case.
        /// </summary>
        internal static string rstr_message_err_reread_Check {
            get {
                return ResourceManager.GetString("rstr_message_err_reread_Check", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_reread_DataBroken {
            get {
                return ResourceManager.GetString("rstr_message_err_reread_DataBroken", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_reread_DataWrong {
            get {
                return ResourceManager.GetString("rstr_message_err_reread_DataWrong", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_reread_Failed {
            get {
                return ResourceManager.GetString("rstr_message_err_reread_Failed", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_reread_Null {
            get {
                return ResourceManager.GetString("rstr_message_err_reread_Null", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_reread_slvNumWrong {
            get {
                return ResourceManager.GetString("rstr_message_err_reread_slvNumWrong", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_waitregi_OverTimeOut {
            get {
                return ResourceManager.GetString("rstr_message_err_waitregi_OverTimeOut", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_write_regi_OverFlag {
            get {
                return ResourceManager.GetString("rstr_message_err_write_regi_OverFlag", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_write_RF {
            get {
                return ResourceManager.GetString("rstr_message_err_write_RF", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_write_slv_DataByBlock {
            get {
                return ResourceManager.GetString("rstr_message_err_write_slv_DataByBlock", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_write_slv_DataRemain {
            get {
                return ResourceManager.GetString("rstr_message_err_write_slv_DataRemain", resourceCulture);
            }
        }
        
        internal static string rstr_message_err_write_slv_Num {
            get {
                return ResourceManager.GetString("rstr_message_err_write_slv_Num", resourceCulture);
            }
        }
        
        internal static string rstr_message_errotype {
            get {
                return ResourceManager.GetString("rstr_message_errotype", resourceCulture);
            }
        }
        
        internal static string rstr_message_fcs_f1f2f3wrong {
            get {
                return ResourceManager.GetString("rstr_message_fcs_f1f2f3wrong", resourceCulture);
            }
        }
        
        internal static string rstr_message_fcs_limitwrong {
            get {
                return ResourceManager.GetString("rstr_message_fcs_limitwrong", resourceCulture);
            }
        }
        
        internal static string rstr_message_fromfilefailed {
            get {
                return ResourceManager.GetString("rstr_message_fromfilefailed", resourceCulture);
            }
        }
        
        internal static string rstr_message_fromfileok {
            get {
                return ResourceManager.GetString("rstr_message_fromfileok", resourceCulture);
            }
        }
        
        internal static string rstr_message_hcswindow_hcsinputng {
            get {
                return ResourceManager.GetString("rstr_message_hcswindow_hcsinputng", resourceCulture);
            }
        }
        
        internal static string rstr_message_hcswindow_noadmin {
            get {
                return ResourceManager.GetString("rstr_message_hcswindow_noadmin", resourceCulture);
            }
        }
        
        internal static string rstr_message_hcswindow_read_error {
            get {
                return ResourceManager.GetString("rstr_message_hcswindow_read_error", resourceCulture);
            }
        }
        
        internal static string rstr_message_hcswindow_saveng {
            get {
                return ResourceManager.GetString("rstr_message_hcswindow_saveng", resourceCulture);
            }
        }
        
        internal static string rstr_message_hcswindow_saveok {
            get {
                return ResourceManager.GetString("rstr_message_hcswindow_saveok", resourceCulture);
            }
        }
        
        internal static string rstr_message_iolink_inout_size_over {
            get {
                return ResourceManager.GetString("rstr_message_iolink_inout_size_over", resourceCulture);
            }
        }
        
        internal static string rstr_message_iolink_size_over_unitset {
            get {
                return ResourceManager.GetString("rstr_message_iolink_size_over_unitset", resourceCulture);
            }
        }
        
        internal static string rstr_message_iolink_size_over_unitset_registered {
            get {
                return ResourceManager.GetString("rstr_message_iolink_size_over_unitset_registered", resourceCulture);
            }
        }
        
        internal static string rstr_message_ipwrong {
            get {
                return ResourceManager.GetString("rstr_message_ipwrong", resourceCulture);
            }
        }
        
        internal static string rstr_message_keyreset_ng {
            get {
                return ResourceManager.GetString("rstr_message_keyreset_ng", resourceCulture);
            }
        }
        
        internal static string rstr_message_keyreset_notonline {
            get {
                return ResourceManager.GetString("rstr_message_keyreset_notonline", resourceCulture);
            }
        }
        
        internal static string rstr_message_keyreset_ok {
            get {
                return ResourceManager.GetString("rstr_message_keyreset_ok", resourceCulture);
            }
        }
        
        internal static string rstr_message_keyreset_passng {
            get {
                return ResourceManager.GetString("rstr_message_keyreset_passng", resourceCulture);
            }
        }
        
        internal static string rstr_message_leaveenforce {
            get {
                return ResourceManager.GetString("rstr_message_leaveenforce", resourceCulture);
            }
        }
        
        internal static string rstr_message_mode_change_comfirm {
            get {
                return ResourceManager.GetString("rstr_message_mode_change_comfirm", resourceCulture);
            }
        }
        
        internal static string rstr_message_mode_changed_next_reset_ok {
            get {
                return ResourceManager.GetString("rstr_message_mode_changed_next_reset_ok", resourceCulture);
            }
        }
        
        internal static string rstr_message_mode_changed_plz_reset {
            get {
                return ResourceManager.GetString("rstr_message_mode_changed_plz_reset", resourceCulture);
            }
        }
        
        /// <summary>
        /// The mstiochk set starts here. Unlike the diagchk set, it also has mes9 and the mes10 to
        /// mes12 keys, which sort before mes2 character by character.
        /// </summary>
        internal static string rstr_message_mstiochk_mes1 {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes1", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes10mstout {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes10mstout", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes11maxslvout {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes11maxslvout", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes12curslvout {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes12curslvout", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes2 {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes2", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes4 {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes4", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes5diag {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes5diag", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes6mstin {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes6mstin", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes7maxslvin {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes7maxslvin", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mes9 {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mes9", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mess3 {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mess3", resourceCulture);
            }
        }
        
        internal static string rstr_message_mstiochk_mess8curslvin {
            get {
                return ResourceManager.GetString("rstr_message_mstiochk_mess8curslvin", resourceCulture);
            }
        }
        
        internal static string rstr_message_no_channel_selected {
            get {
                return ResourceManager.GetString("rstr_message_no_channel_selected", resourceCulture);
            }
        }
        
        internal static string rstr_message_no_slave_selected {
            get {
                return ResourceManager.GetString("rstr_message_no_slave_selected", resourceCulture);
            }
        }
        
        internal static string rstr_message_nosupportversion {
            get {
                return ResourceManager.GetString("rstr_message_nosupportversion", resourceCulture);
            }
        }
        
        internal static string rstr_message_passcheck_passng {
            get {
                return ResourceManager.GetString("rstr_message_passcheck_passng", resourceCulture);
            }
        }
        
        internal static string rstr_message_passcheck_passok {
            get {
                return ResourceManager.GetString("rstr_message_passcheck_passok", resourceCulture);
            }
        }
        
        internal static string rstr_message_passmodify_changefaild {
            get {
                return ResourceManager.GetString("rstr_message_passmodify_changefaild", resourceCulture);
            }
        }
        
        internal static string rstr_message_passmodify_modifyok {
            get {
                return ResourceManager.GetString("rstr_message_passmodify_modifyok", resourceCulture);
            }
        }
        
        internal static string rstr_message_passmodify_notfit {
            get {
                return ResourceManager.GetString("rstr_message_passmodify_notfit", resourceCulture);
            }
        }
        
        internal static string rstr_message_passmodify_notonline {
            get {
                return ResourceManager.GetString("rstr_message_passmodify_notonline", resourceCulture);
            }
        }
        
        internal static string rstr_message_passmodify_passng {
            get {
                return ResourceManager.GetString("rstr_message_passmodify_passng", resourceCulture);
            }
        }
        
        internal static string rstr_message_passmodify_passover15 {
            get {
                return ResourceManager.GetString("rstr_message_passmodify_passover15", resourceCulture);
            }
        }
        
        internal static string rstr_message_quick_connect {
            get {
                return ResourceManager.GetString("rstr_message_quick_connect", resourceCulture);
            }
        }
        
        internal static string rstr_message_regi_no_signal_slave_detected {
            get {
                return ResourceManager.GetString("rstr_message_regi_no_signal_slave_detected", resourceCulture);
            }
        }
        
        /// <summary>
        /// The retry keys are independent entries. Reading one never triggers a lookup of another,
        /// so a caller that combines several reads each one separately.
        /// </summary>
        internal static string rstr_message_retry_24v {
            get {
                return ResourceManager.GetString("rstr_message_retry_24v", resourceCulture);
            }
        }
        
        internal static string rstr_message_retry_need_reset {
            get {
                return ResourceManager.GetString("rstr_message_retry_need_reset", resourceCulture);
            }
        }
        
        internal static string rstr_message_retry_nfc_reconnect {
            get {
                return ResourceManager.GetString("rstr_message_retry_nfc_reconnect", resourceCulture);
            }
        }
        
        internal static string rstr_message_retry_open_app_again {
            get {
                return ResourceManager.GetString("rstr_message_retry_open_app_again", resourceCulture);
            }
        }
        
        internal static string rstr_message_retry_pc_connect {
            get {
                return ResourceManager.GetString("rstr_message_retry_pc_connect", resourceCulture);
            }
        }
        
        internal static string rstr_message_retry_press_refresh {
            get {
                return ResourceManager.GetString("rstr_message_retry_press_refresh", resourceCulture);
            }
        }
        
        internal static string rstr_message_retry_regi_again {
            get {
                return ResourceManager.GetString("rstr_message_retry_regi_again", resourceCulture);
            }
        }
        
        internal static string rstr_message_retry_tryagain {
            get {
                return ResourceManager.GetString("rstr_message_retry_tryagain", resourceCulture);
            }
        }
        
        internal static string rstr_message_retry_usb_reconnect {
            get {
                return ResourceManager.GetString("rstr_message_retry_usb_reconnect", resourceCulture);
            }
        }
        
        internal static string rstr_message_returnfactoryok {
            get {
                return ResourceManager.GetString("rstr_message_returnfactoryok", resourceCulture);
            }
        }
        
        internal static string rstr_message_settingok {
            get {
                return ResourceManager.GetString("rstr_message_settingok", resourceCulture);
            }
        }
        
        internal static string rstr_message_slv_auto_reset {
            get {
                return ResourceManager.GetString("rstr_message_slv_auto_reset", resourceCulture);
            }
        }
        
        internal static string rstr_message_slv_mode_changed_reset_or_next_ok {
            get {
                return ResourceManager.GetString("rstr_message_slv_mode_changed_reset_or_next_ok", resourceCulture);
            }
        }
        
        internal static string rstr_message_slv_reset_request_send_fail {
            get {
                return ResourceManager.GetString("rstr_message_slv_reset_request_send_fail", resourceCulture);
            }
        }
        
        /// <summary>
        /// The slviochk set mirrors the mstiochk key suffixes one for one but reads its own
        /// entries. Both sets must be kept in every culture's resources to be localized.
        /// </summary>
        internal static string rstr_message_slviochk_mes1 {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes1", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes10mstout {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes10mstout", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes11maxslvout {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes11maxslvout", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes12curslvout {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes12curslvout", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes2 {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes2", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes4 {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes4", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes5diag {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes5diag", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes6mstin {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes6mstin", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes7maxslvin {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes7maxslvin", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mes9 {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mes9", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mess3 {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mess3", resourceCulture);
            }
        }
        
        internal static string rstr_message_slviochk_mess8curslvin {
            get {
                return ResourceManager.GetString("rstr_message_slviochk_mess8curslvin", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three softinfo keys and rstr_message_softver below are read individually. Any caller
        /// that joins them into one text does so outside this class.
        /// </summary>
        internal static string rstr_message_softinfo1 {
            get {
                return ResourceManager.GetString("rstr_message_softinfo1", resourceCulture);
            }
        }
        
        internal static string rstr_message_softinfo2 {
            get {
                return ResourceManager.GetString("rstr_message_softinfo2", resourceCulture);
            }
        }
        
        internal static string rstr_message_softinfo3 {
            get {
                return ResourceManager.GetString("rstr_message_softinfo3", resourceCulture);
            }
        }
        
        internal static string rstr_message_softver {
            get {
                return ResourceManager.GetString("rstr_message_softver", resourceCulture);
            }
        }
        
        internal static string rstr_message_tab1tunnelreaderr {
            get {
                return ResourceManager.GetString("rstr_message_tab1tunnelreaderr", resourceCulture);
            }
        }
        
        internal static string rstr_message_tab2_enforcemodechange_failed {
            get {
                return ResourceManager.GetString("rstr_message_tab2_enforcemodechange_failed", resourceCulture);
            }
        }
        
        internal static string rstr_message_tab2_enforcemodechange_ok {
            get {
                return ResourceManager.GetString("rstr_message_tab2_enforcemodechange_ok", resourceCulture);
            }
        }
        
        internal static string rstr_message_tab2_slvlost {
            get {
                return ResourceManager.GetString("rstr_message_tab2_slvlost", resourceCulture);
            }
        }
        
        internal static string rstr_message_tab3systemcclinkprotocol_inavaliable {
            get {
                return ResourceManager.GetString("rstr_message_tab3systemcclinkprotocol_inavaliable", resourceCulture);
            }
        }
        
        internal static string rstr_message_tabeventtunnelreaderr {
            get {
                return ResourceManager.GetString("rstr_message_tabeventtunnelreaderr", resourceCulture);
            }
        }
        
        internal static string rstr_message_tabwirlogtunnelreaderr {
            get {
                return ResourceManager.GetString("rstr_message_tabwirlogtunnelreaderr", resourceCulture);
            }
        }
        
        internal static string rstr_message_tagchange {
            get {
                return ResourceManager.GetString("rstr_message_tagchange", resourceCulture);
            }
        }
        
        internal static string rstr_message_tagmodify_tagmodifyng {
            get {
                return ResourceManager.GetString("rstr_message_tagmodify_tagmodifyng", resourceCulture);
            }
        }
        
        internal static string rstr_message_tagmodify_tagmodifyok {
            get {
                return ResourceManager.GetString("rstr_message_tagmodify_tagmodifyok", resourceCulture);
            }
        }
        
        internal static string rstr_message_tagover15 {
            get {
                return ResourceManager.GetString("rstr_message_tagover15", resourceCulture);
            }
        }
        
        internal static string rstr_message_timeoutwrong {
            get {
                return ResourceManager.GetString("rstr_message_timeoutwrong", resourceCulture);
            }
        }
        
        internal static string rstr_message_tofilebesure {
            get {
                return ResourceManager.GetString("rstr_message_tofilebesure", resourceCulture);
            }
        }
        
        internal static string rstr_message_tofileerronaccessfile {
            get {
                return ResourceManager.GetString("rstr_message_tofileerronaccessfile", resourceCulture);
            }
        }
        
        internal static string rstr_message_tofileok {
            get {
                return ResourceManager.GetString("rstr_message_tofileok", resourceCulture);
            }
        }
        
        internal static string rstr_message_tofilng {
            get {
                return ResourceManager.GetString("rstr_message_tofilng", resourceCulture);
            }
        }
        
        internal static string rstr_message_tree_reseted {
            get {
                return ResourceManager.GetString("rstr_message_tree_reseted", resourceCulture);
            }
        }
        
        internal static string rstr_message_treeitem_sizeover {
            get {
                return ResourceManager.GetString("rstr_message_treeitem_sizeover", resourceCulture);
            }
        }
        
        internal static string rstr_message_unitset_size_over {
            get {
                return ResourceManager.GetString("rstr_message_unitset_size_over", resourceCulture);
            }
        }
        
        internal static string rstr_message_unknown_type {
            get {
                return ResourceManager.GetString("rstr_message_unknown_type", resourceCulture);
            }
        }
        
        internal static string rstr_message_write_before_refresh {
            get {
                return ResourceManager.GetString("rstr_message_write_before_refresh", resourceCulture);
            }
        }
        
        internal static string rstr_message_write_cancelled {
            get {
                return ResourceManager.GetString("rstr_message_write_cancelled", resourceCulture);
            }
        }
        
        internal static string rstr_message_write_to_machine {
            get {
                return ResourceManager.GetString("rstr_message_write_to_machine", resourceCulture);
            }
        }
        
        internal static string rstr_message_write_to_other_slv {
            get {
                return ResourceManager.GetString("rstr_message_write_to_other_slv", resourceCulture);
            }
        }
        
        /// <summary>
        /// The rb keys start here. As with every group, the value comes from the first culture in
        /// the chain (the set Culture or the thread UI culture, then its parents, then neutral)
        /// that defines the key.
        /// </summary>
        internal static string rstr_rb_adminmode {
            get {
                return ResourceManager.GetString("rstr_rb_adminmode", resourceCulture);
            }
        }

        internal static string rstr_rb_cclink_set {
            get {
                return ResourceManager.GetString("rstr_rb_cclink_set", resourceCulture);
            }
        }

        internal static string rstr_rb_detailadvance_allclear {
            get {
                return ResourceManager.GetString("rstr_rb_detailadvance_allclear", resourceCulture);
            }
        }
        
        internal static string rstr_rb_detailadvance_allhold {
            get {
                return ResourceManager.GetString("rstr_rb_detailadvance_allhold", resourceCulture);
            }
        }
        
        internal static string rstr_rb_detailadvance_allset {
            get {
                return ResourceManager.GetString("rstr_rb_detailadvance_allset", resourceCulture);
            }
        }
        
        internal static string rstr_rb_detailadvance_custom {
            get {
                return ResourceManager.GetString("rstr_rb_detailadvance_custom", resourceCulture);
            }
        }
        
        internal static string rstr_rb_eth_set {
            get {
                return ResourceManager.GetString("rstr_rb_eth_set", resourceCulture);
            }
        }
        
        internal static string rstr_rb_iolink_set {
            get {
                return ResourceManager.GetString("rstr_rb_iolink_set", resourceCulture);
            }
        }
        
        internal static string rstr_rb_mode_normal {
            get {
                return ResourceManager.GetString("rstr_rb_mode_normal", resourceCulture);
            }
        }
        
        internal static string rstr_rb_mode_regi {
            get {
                return ResourceManager.GetString("rstr_rb_mode_regi", resourceCulture);
            }
        }
        
        internal static string rstr_rb_system_set {
            get {
                return ResourceManager.GetString("rstr_rb_system_set", resourceCulture);
            }
        }
        
        internal static string rstr_rb_unit_set {
            get {
                return ResourceManager.GetString("rstr_rb_unit_set", resourceCulture);
            }
        }
        
        internal static string rstr_rb_unit_set_mst {
            get {
                return ResourceManager.GetString("rstr_rb_unit_set_mst", resourceCulture);
            }
        }
        
        internal static string rstr_rb_unit_set_slv {
            get {
                return ResourceManager.GetString("rstr_rb_unit_set_slv", resourceCulture);
            }
        }
        
        internal static string rstr_rb_usermode {
            get {
                return ResourceManager.GetString("rstr_rb_usermode", resourceCulture);
            }
        }
        
        internal static string rstr_rb_wireless_set {
            get {
                return ResourceManager.GetString("rstr_rb_wireless_set", resourceCulture);
            }
        }
        
        internal static string rstr_rb_wireless_set_mst {
            get {
                return ResourceManager.GetString("rstr_rb_wireless_set_mst", resourceCulture);
            }
        }
        
        internal static string rstr_rb_wireless_set_slv {
            get {
                return ResourceManager.GetString("rstr_rb_wireless_set_slv", resourceCulture);
            }
        }
        
        /// <summary>
        /// The slv_tbl keys start here. rstr_slv_tbl_tag is a different entry from
        /// rstr_tabevent_tag, rstr_treedetail_tag and rstr_tab2_slottag, so each can hold different
        /// text.
        /// </summary>
        internal static string rstr_slv_tbl_channel {
            get {
                return ResourceManager.GetString("rstr_slv_tbl_channel", resourceCulture);
            }
        }
        
        internal static string rstr_slv_tbl_if_registed {
            get {
                return ResourceManager.GetString("rstr_slv_tbl_if_registed", resourceCulture);
            }
        }
        
        internal static string rstr_slv_tbl_inpts {
            get {
                return ResourceManager.GetString("rstr_slv_tbl_inpts", resourceCulture);
            }
        }
        
        internal static string rstr_slv_tbl_mstid {
            get {
                return ResourceManager.GetString("rstr_slv_tbl_mstid", resourceCulture);
            }
        }
        
        internal static string rstr_slv_tbl_outpts {
            get {
                return ResourceManager.GetString("rstr_slv_tbl_outpts", resourceCulture);
            }
        }
        
        internal static string rstr_slv_tbl_registed {
            get {
                return ResourceManager.GetString("rstr_slv_tbl_registed", resourceCulture);
            }
        }
        
        internal static string rstr_slv_tbl_slvid {
            get {
                return ResourceManager.GetString("rstr_slv_tbl_slvid", resourceCulture);
            }
        }
        
        internal static string rstr_slv_tbl_tag {
            get {
                return ResourceManager.GetString("rstr_slv_tbl_tag", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tab2 keys start here. rstr_tab2_databit and rstr_tab2_databyte are separate from
        /// rstr_tabiocc_databit and rstr_tabiocc_databyte, even though the suffixes match.
        /// </summary>
        internal static string rstr_tab2_add {
            get {
                return ResourceManager.GetString("rstr_tab2_add", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_connerr {
            get {
                return ResourceManager.GetString("rstr_tab2_connerr", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_data {
            get {
                return ResourceManager.GetString("rstr_tab2_data", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_databit {
            get {
                return ResourceManager.GetString("rstr_tab2_databit", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_databyte {
            get {
                return ResourceManager.GetString("rstr_tab2_databyte", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_des {
            get {
                return ResourceManager.GetString("rstr_tab2_des", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_diffmodule {
            get {
                return ResourceManager.GetString("rstr_tab2_diffmodule", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_encanadmin {
            get {
                return ResourceManager.GetString("rstr_tab2_encanadmin", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_enfoff {
            get {
                return ResourceManager.GetString("rstr_tab2_enfoff", resourceCulture);
            }
        }

        internal static string rstr_tab2_enfoon {
            get {
                return ResourceManager.GetString("rstr_tab2_enfoon", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_enfor {
            get {
                return ResourceManager.GetString("rstr_tab2_enfor", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_errfindslv {
            get {
                return ResourceManager.GetString("rstr_tab2_errfindslv", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_erronchnl {
            get {
                return ResourceManager.GetString("rstr_tab2_erronchnl", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_erroninptss {
            get {
                return ResourceManager.GetString("rstr_tab2_erroninptss", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_erroninputpts {
            get {
                return ResourceManager.GetString("rstr_tab2_erroninputpts", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_erronread {
            get {
                return ResourceManager.GetString("rstr_tab2_erronread", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_error {
            get {
                return ResourceManager.GetString("rstr_tab2_error", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_in {
            get {
                return ResourceManager.GetString("rstr_tab2_in", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_itisdummy {
            get {
                return ResourceManager.GetString("rstr_tab2_itisdummy", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_min {
            get {
                return ResourceManager.GetString("rstr_tab2_min", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_mout {
            get {
                return ResourceManager.GetString("rstr_tab2_mout", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_mst {
            get {
                return ResourceManager.GetString("rstr_tab2_mst", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_na {
            get {
                return ResourceManager.GetString("rstr_tab2_na", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each short tab2 key, such as newmsterr, norealslotat and outofrange, is used exactly as
        /// written. The getter does no formatting, so any placeholders in the resource text are
        /// filled by the caller.
        /// </summary>
        internal static string rstr_tab2_newmsterr {
            get {
                return ResourceManager.GetString("rstr_tab2_newmsterr", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_norealslotat {
            get {
                return ResourceManager.GetString("rstr_tab2_norealslotat", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_normal {
            get {
                return ResourceManager.GetString("rstr_tab2_normal", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_out {
            get {
                return ResourceManager.GetString("rstr_tab2_out", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_outofrange {
            get {
                return ResourceManager.GetString("rstr_tab2_outofrange", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_pid {
            get {
                return ResourceManager.GetString("rstr_tab2_pid", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_plzrfresh {
            get {
                return ResourceManager.GetString("rstr_tab2_plzrfresh", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_plzrfreshafterwirmchange {
            get {
                return ResourceManager.GetString("rstr_tab2_plzrfreshafterwirmchange", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_quit {
            get {
                return ResourceManager.GetString("rstr_tab2_quit", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_refr {
            get {
                return ResourceManager.GetString("rstr_tab2_refr", resourceCulture);
            }
        }

        internal static string rstr_tab2_refreshfirst {
            get {
                return ResourceManager.GetString("rstr_tab2_refreshfirst", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_rer {
            get {
                return ResourceManager.GetString("rstr_tab2_rer", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_resrin {
            get {
                return ResourceManager.GetString("rstr_tab2_resrin", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_resrout {
            get {
                return ResourceManager.GetString("rstr_tab2_resrout", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_sin {
            get {
                return ResourceManager.GetString("rstr_tab2_sin", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_slotname {
            get {
                return ResourceManager.GetString("rstr_tab2_slotname", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_slotpos {
            get {
                return ResourceManager.GetString("rstr_tab2_slotpos", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_slottag {
            get {
                return ResourceManager.GetString("rstr_tab2_slottag", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_slottype {
            get {
                return ResourceManager.GetString("rstr_tab2_slottype", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_slvconninfo {
            get {
                return ResourceManager.GetString("rstr_tab2_slvconninfo", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_slvdiaginfo {
            get {
                return ResourceManager.GetString("rstr_tab2_slvdiaginfo", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_slvregiinfo {
            get {
                return ResourceManager.GetString("rstr_tab2_slvregiinfo", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_soffset {
            get {
                return ResourceManager.GetString("rstr_tab2_soffset", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_sout {
            get {
                return ResourceManager.GetString("rstr_tab2_sout", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_sysdiagdata {
            get {
                return ResourceManager.GetString("rstr_tab2_sysdiagdata", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_syserr {
            get {
                return ResourceManager.GetString("rstr_tab2_syserr", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_tab2_tagerr and rstr_tab2_tagerr_ex are two entries. The _ex suffix is part of the
        /// key, and reading one never returns the other's text.
        /// </summary>
        internal static string rstr_tab2_tagerr {
            get {
                return ResourceManager.GetString("rstr_tab2_tagerr", resourceCulture);
            }
        }

        internal static string rstr_tab2_tagerr_ex {
            get {
                return ResourceManager.GetString("rstr_tab2_tagerr_ex", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_thisisdiag {
            get {
                return ResourceManager.GetString("rstr_tab2_thisisdiag", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_wchan {
            get {
                return ResourceManager.GetString("rstr_tab2_wchan", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_wfl {
            get {
                return ResourceManager.GetString("rstr_tab2_wfl", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_wok {
            get {
                return ResourceManager.GetString("rstr_tab2_wok", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_wpid {
            get {
                return ResourceManager.GetString("rstr_tab2_wpid", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_wsc {
            get {
                return ResourceManager.GetString("rstr_tab2_wsc", resourceCulture);
            }
        }
        
        internal static string rstr_tab2_wtag {
            get {
                return ResourceManager.GetString("rstr_tab2_wtag", resourceCulture);
            }
        }
        
        /// <summary>
        /// The only key with the rstr_tab3io_ prefix, looked up like every other property here.
        /// </summary>
        internal static string rstr_tab3io_btn_fcs {
            get {
                return ResourceManager.GetString("rstr_tab3io_btn_fcs", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tabevent keys start here. Each column-like key is its own entry, and
        /// rstr_tabevent_wch is separate from rstr_tabwirlog_wch further down.
        /// </summary>
        internal static string rstr_tabevent_channel {
            get {
                return ResourceManager.GetString("rstr_tabevent_channel", resourceCulture);
            }
        }
        
        internal static string rstr_tabevent_status {
            get {
                return ResourceManager.GetString("rstr_tabevent_status", resourceCulture);
            }
        }
        
        internal static string rstr_tabevent_tag {
            get {
                return ResourceManager.GetString("rstr_tabevent_tag", resourceCulture);
            }
        }
        
        internal static string rstr_tabevent_timestamp {
            get {
                return ResourceManager.GetString("rstr_tabevent_timestamp", resourceCulture);
            }
        }
        
        internal static string rstr_tabevent_unit {
            get {
                return ResourceManager.GetString("rstr_tabevent_unit", resourceCulture);
            }
        }
        
        internal static string rstr_tabevent_wch {
            get {
                return ResourceManager.GetString("rstr_tabevent_wch", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tabiocc keys start here. The rwr, rww, rx and ry keys are four independent lookups.
        /// </summary>
        internal static string rstr_tabiocc_add {
            get {
                return ResourceManager.GetString("rstr_tabiocc_add", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_databit {
            get {
                return ResourceManager.GetString("rstr_tabiocc_databit", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_databyte {
            get {
                return ResourceManager.GetString("rstr_tabiocc_databyte", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_dataword {
            get {
                return ResourceManager.GetString("rstr_tabiocc_dataword", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_detail {
            get {
                return ResourceManager.GetString("rstr_tabiocc_detail", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_pid {
            get {
                return ResourceManager.GetString("rstr_tabiocc_pid", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_rwr {
            get {
                return ResourceManager.GetString("rstr_tabiocc_rwr", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_rww {
            get {
                return ResourceManager.GetString("rstr_tabiocc_rww", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_rx {
            get {
                return ResourceManager.GetString("rstr_tabiocc_rx", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_ry {
            get {
                return ResourceManager.GetString("rstr_tabiocc_ry", resourceCulture);
            }
        }
        
        internal static string rstr_tabiocc_wirch {
            get {
                return ResourceManager.GetString("rstr_tabiocc_wirch", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tabwirlog keys start here. rstr_tabwirlog_response_a and rstr_tabwirlog_response_l
        /// are separate entries that differ only in their final letter.
        /// </summary>
        internal static string rstr_tabwirlog_clear {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_clear", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_comm_error {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_comm_error", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_export {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_export", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_per {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_per", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_received_packets {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_received_packets", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_recording_ch {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_recording_ch", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_response_a {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_response_a", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_response_l {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_response_l", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_rssi {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_rssi", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_send_packets {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_send_packets", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_simulation_on {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_simulation_on", resourceCulture);
            }
        }
        
        internal static string rstr_tabwirlog_wch {
            get {
                return ResourceManager.GetString("rstr_tabwirlog_wch", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tblock keys start here, the largest group in the class. They are resolved the same
        /// way as all the others, at read time, with the shared culture.
        /// </summary>
        internal static string rstr_tblock_24vng {
            get {
                return ResourceManager.GetString("rstr_tblock_24vng", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_24vok {
            get {
                return ResourceManager.GetString("rstr_tblock_24vok", resourceCulture);
            }
        }

        internal static string rstr_tblock_cable_select {
            get {
                return ResourceManager.GetString("rstr_tblock_cable_select", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_action_mode {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_action_mode", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_commu_speed {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_commu_speed", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_cyclic {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_cyclic", resourceCulture);
            }
        }

        /// <summary>
        /// The cyclic keys use two spellings: _1times, _4times and _8times carry an underscore,
        /// while cyclic2times does not. Each literal must match its entry exactly.
        /// </summary>
        internal static string rstr_tblock_cclink_cyclic_1times {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_cyclic_1times", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_cyclic_4times {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_cyclic_4times", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_cyclic_8times {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_cyclic_8times", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_cyclic2times {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_cyclic2times", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_have_num {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_have_num", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_rw {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_rw", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_rxry {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_rxry", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_station_num {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_station_num", resourceCulture);
            }
        }

        internal static string rstr_tblock_cclink_version {
            get {
                return ResourceManager.GetString("rstr_tblock_cclink_version", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_channel {
            get {
                return ResourceManager.GetString("rstr_tblock_channel", resourceCulture);
            }
        }

        internal static string rstr_tblock_comm_stop_input_action {
            get {
                return ResourceManager.GetString("rstr_tblock_comm_stop_input_action", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_comm_stop_out_action {
            get {
                return ResourceManager.GetString("rstr_tblock_comm_stop_out_action", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_comm_timeout_time {
            get {
                return ResourceManager.GetString("rstr_tblock_comm_timeout_time", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_connection_method {
            get {
                return ResourceManager.GetString("rstr_tblock_connection_method", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_connection_speed {
            get {
                return ResourceManager.GetString("rstr_tblock_connection_speed", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_detailadvance_value {
            get {
                return ResourceManager.GetString("rstr_tblock_detailadvance_value", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_device_status {
            get {
                return ResourceManager.GetString("rstr_tblock_device_status", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_device_type {
            get {
                return ResourceManager.GetString("rstr_tblock_device_type", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_diagnose {
            get {
                return ResourceManager.GetString("rstr_tblock_diagnose", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_drivererr {
            get {
                return ResourceManager.GetString("rstr_tblock_drivererr", resourceCulture);
            }
        }

        internal static string rstr_tblock_ftpaddress {
            get {
                return ResourceManager.GetString("rstr_tblock_ftpaddress", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_hcsmodify_byte {
            get {
                return ResourceManager.GetString("rstr_tblock_hcsmodify_byte", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_hold_clear {
            get {
                return ResourceManager.GetString("rstr_tblock_hold_clear", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_indummy {
            get {
                return ResourceManager.GetString("rstr_tblock_indummy", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_input {
            get {
                return ResourceManager.GetString("rstr_tblock_input", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_insert_dummy {
            get {
                return ResourceManager.GetString("rstr_tblock_insert_dummy", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_tblock_IO_mapping and rstr_tblock_IO_mode carry upper-case "IO". Their entries must
        /// use the same case for the case-sensitive lookup to find them.
        /// </summary>
        internal static string rstr_tblock_IO_mapping {
            get {
                return ResourceManager.GetString("rstr_tblock_IO_mapping", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_IO_mode {
            get {
                return ResourceManager.GetString("rstr_tblock_IO_mode", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_iolink_extport {
            get {
                return ResourceManager.GetString("rstr_tblock_iolink_extport", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_iolink_input_process_data {
            get {
                return ResourceManager.GetString("rstr_tblock_iolink_input_process_data", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_iolink_output_process_data {
            get {
                return ResourceManager.GetString("rstr_tblock_iolink_output_process_data", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_tblock_iolink_port1 is a different entry from rstr_tblock_port1 further down, so
        /// the two can show different text.
        /// </summary>
        internal static string rstr_tblock_iolink_port1 {
            get {
                return ResourceManager.GetString("rstr_tblock_iolink_port1", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_iolink_port2 {
            get {
                return ResourceManager.GetString("rstr_tblock_iolink_port2", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_iolink_port3 {
            get {
                return ResourceManager.GetString("rstr_tblock_iolink_port3", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_iolink_port4 {
            get {
                return ResourceManager.GetString("rstr_tblock_iolink_port4", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_iolink_short_circuit_detection {
            get {
                return ResourceManager.GetString("rstr_tblock_iolink_short_circuit_detection", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_iounitinfo {
            get {
                return ResourceManager.GetString("rstr_tblock_iounitinfo", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_ip_address {
            get {
                return ResourceManager.GetString("rstr_tblock_ip_address", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_ip_set_mode {
            get {
                return ResourceManager.GetString("rstr_tblock_ip_set_mode", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_keyreset_plzinputpass {
            get {
                return ResourceManager.GetString("rstr_tblock_keyreset_plzinputpass", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in upper-case "MAC" and matches its resource entry only with that exact
        /// case.
        /// </summary>
        internal static string rstr_tblock_MAC {
            get {
                return ResourceManager.GetString("rstr_tblock_MAC", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_modenow {
            get {
                return ResourceManager.GetString("rstr_tblock_modenow", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_mst_ad_sampling {
            get {
                return ResourceManager.GetString("rstr_tblock_mst_ad_sampling", resourceCulture);
            }
        }

        internal static string rstr_tblock_nums_of_connection_points {
            get {
                return ResourceManager.GetString("rstr_tblock_nums_of_connection_points", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_nums_of_inout_points {
            get {
                return ResourceManager.GetString("rstr_tblock_nums_of_inout_points", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_nums_of_input_points {
            get {
                return ResourceManager.GetString("rstr_tblock_nums_of_input_points", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_nums_of_input_points_system {
            get {
                return ResourceManager.GetString("rstr_tblock_nums_of_input_points_system", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_nums_of_output_points {
            get {
                return ResourceManager.GetString("rstr_tblock_nums_of_output_points", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_nums_of_output_points_system {
            get {
                return ResourceManager.GetString("rstr_tblock_nums_of_output_points_system", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_nums_of_valve_points {
            get {
                return ResourceManager.GetString("rstr_tblock_nums_of_valve_points", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_outdummy {
            get {
                return ResourceManager.GetString("rstr_tblock_outdummy", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_output {
            get {
                return ResourceManager.GetString("rstr_tblock_output", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_output_authority {
            get {
                return ResourceManager.GetString("rstr_tblock_output_authority", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_passcheck_plzinputpass {
            get {
                return ResourceManager.GetString("rstr_tblock_passcheck_plzinputpass", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_passmodify_newpass {
            get {
                return ResourceManager.GetString("rstr_tblock_passmodify_newpass", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_passmodify_newpassagain {
            get {
                return ResourceManager.GetString("rstr_tblock_passmodify_newpassagain", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_passmodify_oripass {
            get {
                return ResourceManager.GetString("rstr_tblock_passmodify_oripass", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_port_format_input {
            get {
                return ResourceManager.GetString("rstr_tblock_port_format_input", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_port_format_output {
            get {
                return ResourceManager.GetString("rstr_tblock_port_format_output", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_port_length_input {
            get {
                return ResourceManager.GetString("rstr_tblock_port_length_input", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_port_length_output {
            get {
                return ResourceManager.GetString("rstr_tblock_port_length_output", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_port_mode {
            get {
                return ResourceManager.GetString("rstr_tblock_port_mode", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_tblock_port_short_IQ and rstr_tblock_port_short_L end in upper-case letters. Both
        /// are exact-case lookups.
        /// </summary>
        internal static string rstr_tblock_port_short_IQ {
            get {
                return ResourceManager.GetString("rstr_tblock_port_short_IQ", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_port_short_L {
            get {
                return ResourceManager.GetString("rstr_tblock_port_short_L", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_port0 {
            get {
                return ResourceManager.GetString("rstr_tblock_port0", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_port1 {
            get {
                return ResourceManager.GetString("rstr_tblock_port1", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_power_monitor_input {
            get {
                return ResourceManager.GetString("rstr_tblock_power_monitor_input", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_power_monitor_output {
            get {
                return ResourceManager.GetString("rstr_tblock_power_monitor_output", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_tblock_product_id and rstr_treedetail_product_id are distinct entries, so changing
        /// one translation leaves the other as it was.
        /// </summary>
        internal static string rstr_tblock_product_id {
            get {
                return ResourceManager.GetString("rstr_tblock_product_id", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_quick_connect {
            get {
                return ResourceManager.GetString("rstr_tblock_quick_connect", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_register_mode {
            get {
                return ResourceManager.GetString("rstr_tblock_register_mode", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_reset {
            get {
                return ResourceManager.GetString("rstr_tblock_reset", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_return_to_default {
            get {
                return ResourceManager.GetString("rstr_tblock_return_to_default", resourceCulture);
            }
        }

        internal static string rstr_tblock_reverseslave {
            get {
                return ResourceManager.GetString("rstr_tblock_reverseslave", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_slot_type_unknown {
            get {
                return ResourceManager.GetString("rstr_tblock_slot_type_unknown", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_slv_ad_sampling {
            get {
                return ResourceManager.GetString("rstr_tblock_slv_ad_sampling", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_slv_living {
            get {
                return ResourceManager.GetString("rstr_tblock_slv_living", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_slv_online_all {
            get {
                return ResourceManager.GetString("rstr_tblock_slv_online_all", resourceCulture);
            }
        }

        internal static string rstr_tblock_soft_ver {
            get {
                return ResourceManager.GetString("rstr_tblock_soft_ver", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_subnet_mask {
            get {
                return ResourceManager.GetString("rstr_tblock_subnet_mask", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_sysiooutpts {
            get {
                return ResourceManager.GetString("rstr_tblock_sysiooutpts", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_tab1_cclink_station {
            get {
                return ResourceManager.GetString("rstr_tblock_tab1_cclink_station", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_tag15 {
            get {
                return ResourceManager.GetString("rstr_tblock_tag15", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_time_info {
            get {
                return ResourceManager.GetString("rstr_tblock_time_info", resourceCulture);
            }
        }

        /// <summary>
        /// rstr_tblock_time_info and rstr_tblock_time_info_unsynchronous are separate entries; the
        /// longer key is not derived from the shorter one.
        /// </summary>
        internal static string rstr_tblock_time_info_unsynchronous {
            get {
                return ResourceManager.GetString("rstr_tblock_time_info_unsynchronous", resourceCulture);
            }
        }

        internal static string rstr_tblock_times {
            get {
                return ResourceManager.GetString("rstr_tblock_times", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_tonfc {
            get {
                return ResourceManager.GetString("rstr_tblock_tonfc", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_tree_detail_hcs_set1 {
            get {
                return ResourceManager.GetString("rstr_tblock_tree_detail_hcs_set1", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_tree_detail_hcs_set2 {
            get {
                return ResourceManager.GetString("rstr_tblock_tree_detail_hcs_set2", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_tree_detail_hcs_set3 {
            get {
                return ResourceManager.GetString("rstr_tblock_tree_detail_hcs_set3", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_unit_name_unknown {
            get {
                return ResourceManager.GetString("rstr_tblock_unit_name_unknown", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_up_off_outact {
            get {
                return ResourceManager.GetString("rstr_tblock_up_off_outact", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_usbreadererr {
            get {
                return ResourceManager.GetString("rstr_tblock_usbreadererr", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_usbreaderok {
            get {
                return ResourceManager.GetString("rstr_tblock_usbreaderok", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_wireless_off_outact {
            get {
                return ResourceManager.GetString("rstr_tblock_wireless_off_outact", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_wireless_power_level {
            get {
                return ResourceManager.GetString("rstr_tblock_wireless_power_level", resourceCulture);
            }
        }
        
        internal static string rstr_tblock_wireless_regist_mode {
            get {
                return ResourceManager.GetString("rstr_tblock_wireless_regist_mode", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tbox keys start here. rstr_tbox_octet and rstr_tbox_octets, and rstr_tbox_tai and
        /// rstr_tbox_tais, are pairs of separate entries. The getters do no pluralization, so the
        /// caller chooses which key to read.
        /// </summary>
        internal static string rstr_tbox_bytes {
            get {
                return ResourceManager.GetString("rstr_tbox_bytes", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_factory_error {
            get {
                return ResourceManager.GetString("rstr_tbox_factory_error", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_master {
            get {
                return ResourceManager.GetString("rstr_tbox_master", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_octet {
            get {
                return ResourceManager.GetString("rstr_tbox_octet", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_octets {
            get {
                return ResourceManager.GetString("rstr_tbox_octets", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is written "OK" in upper case and is not the same lookup as rstr_btn_ok.
        /// </summary>
        internal static string rstr_tbox_OK {
            get {
                return ResourceManager.GetString("rstr_tbox_OK", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_pleaseupdate {
            get {
                return ResourceManager.GetString("rstr_tbox_pleaseupdate", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_point {
            get {
                return ResourceManager.GetString("rstr_tbox_point", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_slave {
            get {
                return ResourceManager.GetString("rstr_tbox_slave", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_slvmessage_failed {
            get {
                return ResourceManager.GetString("rstr_tbox_slvmessage_failed", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_slvmessage_free {
            get {
                return ResourceManager.GetString("rstr_tbox_slvmessage_free", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_slvmessage_registered {
            get {
                return ResourceManager.GetString("rstr_tbox_slvmessage_registered", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_slvmessage_wait {
            get {
                return ResourceManager.GetString("rstr_tbox_slvmessage_wait", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_tagmodify_newtag {
            get {
                return ResourceManager.GetString("rstr_tbox_tagmodify_newtag", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_tai {
            get {
                return ResourceManager.GetString("rstr_tbox_tai", resourceCulture);
            }
        }
        
        internal static string rstr_tbox_tais {
            get {
                return ResourceManager.GetString("rstr_tbox_tais", resourceCulture);
            }
        }

        /// <summary>
        /// The title keys start here. The area, detailadvance, popwin, tab and window subgroups are
        /// all plain lookups with the shared culture.
        /// </summary>
        internal static string rstr_title_area_cclink_set {
            get {
                return ResourceManager.GetString("rstr_title_area_cclink_set", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_connections {
            get {
                return ResourceManager.GetString("rstr_title_area_connections", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_control_panel {
            get {
                return ResourceManager.GetString("rstr_title_area_control_panel", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_detail_information {
            get {
                return ResourceManager.GetString("rstr_title_area_detail_information", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_eth_set {
            get {
                return ResourceManager.GetString("rstr_title_area_eth_set", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_free_slv {
            get {
                return ResourceManager.GetString("rstr_title_area_free_slv", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_iolink_set {
            get {
                return ResourceManager.GetString("rstr_title_area_iolink_set", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_machine_info {
            get {
                return ResourceManager.GetString("rstr_title_area_machine_info", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_mainwindow {
            get {
                return ResourceManager.GetString("rstr_title_area_mainwindow", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_registed_slv {
            get {
                return ResourceManager.GetString("rstr_title_area_registed_slv", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_unit_set {
            get {
                return ResourceManager.GetString("rstr_title_area_unit_set", resourceCulture);
            }
        }
        
        internal static string rstr_title_area_wireless_set {
            get {
                return ResourceManager.GetString("rstr_title_area_wireless_set", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key ends in mixed-case "HCsetting", which must be matched exactly by the resource
        /// entry.
        /// </summary>
        internal static string rstr_title_detailadvance_HCsetting {
            get {
                return ResourceManager.GetString("rstr_title_detailadvance_HCsetting", resourceCulture);
            }
        }
        
        internal static string rstr_title_detailadvance_maintitle {
            get {
                return ResourceManager.GetString("rstr_title_detailadvance_maintitle", resourceCulture);
            }
        }
        
        internal static string rstr_title_detailadvance_output_slot {
            get {
                return ResourceManager.GetString("rstr_title_detailadvance_output_slot", resourceCulture);
            }
        }
        
        internal static string rstr_title_detailadvance_wireless_module {
            get {
                return ResourceManager.GetString("rstr_title_detailadvance_wireless_module", resourceCulture);
            }
        }
        
        internal static string rstr_title_passcheck_passcheck {
            get {
                return ResourceManager.GetString("rstr_title_passcheck_passcheck", resourceCulture);
            }
        }
        
        internal static string rstr_title_pb_err_nfc_reader {
            get {
                return ResourceManager.GetString("rstr_title_pb_err_nfc_reader", resourceCulture);
            }
        }
        
        internal static string rstr_title_pb_syncing {
            get {
                return ResourceManager.GetString("rstr_title_pb_syncing", resourceCulture);
            }
        }
        
        internal static string rstr_title_popwin_alert {
            get {
                return ResourceManager.GetString("rstr_title_popwin_alert", resourceCulture);
            }
        }
        
        internal static string rstr_title_popwin_error {
            get {
                return ResourceManager.GetString("rstr_title_popwin_error", resourceCulture);
            }
        }
        
        internal static string rstr_title_popwin_warning {
            get {
                return ResourceManager.GetString("rstr_title_popwin_warning", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tab title keys (tab1 to tab4, tab9, tabevent, tabwirlog) are separate entries, each
        /// resolved on its own.
        /// </summary>
        internal static string rstr_title_tab_tab1 {
            get {
                return ResourceManager.GetString("rstr_title_tab_tab1", resourceCulture);
            }
        }
        
        internal static string rstr_title_tab_tab2 {
            get {
                return ResourceManager.GetString("rstr_title_tab_tab2", resourceCulture);
            }
        }
        
        internal static string rstr_title_tab_tab3 {
            get {
                return ResourceManager.GetString("rstr_title_tab_tab3", resourceCulture);
            }
        }
        
        internal static string rstr_title_tab_tab4 {
            get {
                return ResourceManager.GetString("rstr_title_tab_tab4", resourceCulture);
            }
        }
        
        internal static string rstr_title_tab_tab9 {
            get {
                return ResourceManager.GetString("rstr_title_tab_tab9", resourceCulture);
            }
        }
        
        internal static string rstr_title_tab_tabevent {
            get {
                return ResourceManager.GetString("rstr_title_tab_tabevent", resourceCulture);
            }
        }
        
        internal static string rstr_title_tab_tabwirlog {
            get {
                return ResourceManager.GetString("rstr_title_tab_tabwirlog", resourceCulture);
            }
        }
        
        internal static string rstr_title_tab2colormanual {
            get {
                return ResourceManager.GetString("rstr_title_tab2colormanual", resourceCulture);
            }
        }
        
        /// <summary>
        /// If code sets Culture to CultureInfo.InvariantCulture, this lookup and every other one
        /// goes straight to the neutral resources in this assembly and skips satellite assemblies.
        /// </summary>
        internal static string rstr_title_window_mainwindow {
            get {
                return ResourceManager.GetString("rstr_title_window_mainwindow", resourceCulture);
            }
        }
        
        internal static string rstr_title_window_passmodify_passmodify {
            get {
                return ResourceManager.GetString("rstr_title_window_passmodify_passmodify", resourceCulture);
            }
        }
        
        internal static string rstr_title_window_passreset_passreset {
            get {
                return ResourceManager.GetString("rstr_title_window_passreset_passreset", resourceCulture);
            }
        }
        
        internal static string rstr_title_window_softinfo {
            get {
                return ResourceManager.GetString("rstr_title_window_softinfo", resourceCulture);
            }
        }
        
        internal static string rstr_title_window_tab2popupwindow {
            get {
                return ResourceManager.GetString("rstr_title_window_tab2popupwindow", resourceCulture);
            }
        }
        
        internal static string rstr_title_windows_tageditor_tageditor {
            get {
                return ResourceManager.GetString("rstr_title_windows_tageditor_tageditor", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tree keys start here. rstr_tree_mst and rstr_tree_slv are separate from
        /// rstr_tab2_mst and rstr_tbox_master.
        /// </summary>
        internal static string rstr_tree_inputmodule {
            get {
                return ResourceManager.GetString("rstr_tree_inputmodule", resourceCulture);
            }
        }
        
        internal static string rstr_tree_mst {
            get {
                return ResourceManager.GetString("rstr_tree_mst", resourceCulture);
            }
        }
        
        internal static string rstr_tree_outputmodule {
            get {
                return ResourceManager.GetString("rstr_tree_outputmodule", resourceCulture);
            }
        }
        
        internal static string rstr_tree_slaveerr {
            get {
                return ResourceManager.GetString("rstr_tree_slaveerr", resourceCulture);
            }
        }
        
        internal static string rstr_tree_slavelost {
            get {
                return ResourceManager.GetString("rstr_tree_slavelost", resourceCulture);
            }
        }
        
        internal static string rstr_tree_slot {
            get {
                return ResourceManager.GetString("rstr_tree_slot", resourceCulture);
            }
        }
        
        internal static string rstr_tree_slv {
            get {
                return ResourceManager.GetString("rstr_tree_slv", resourceCulture);
            }
        }
        
        internal static string rstr_tree_title_channel {
            get {
                return ResourceManager.GetString("rstr_tree_title_channel", resourceCulture);
            }
        }
        
        internal static string rstr_tree_title_unitname {
            get {
                return ResourceManager.GetString("rstr_tree_title_unitname", resourceCulture);
            }
        }
        
        /// <summary>
        /// The treedetail keys start here. The five diag keys are independent entries, and each is
        /// resolved through the same culture fallback chain.
        /// </summary>
        internal static string rstr_treedetail_diag_fatalerr {
            get {
                return ResourceManager.GetString("rstr_treedetail_diag_fatalerr", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_diag_ok {
            get {
                return ResourceManager.GetString("rstr_treedetail_diag_ok", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_diag_powererr {
            get {
                return ResourceManager.GetString("rstr_treedetail_diag_powererr", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_diag_sloterr {
            get {
                return ResourceManager.GetString("rstr_treedetail_diag_sloterr", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_diag_syserr {
            get {
                return ResourceManager.GetString("rstr_treedetail_diag_syserr", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_hc {
            get {
                return ResourceManager.GetString("rstr_treedetail_hc", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_indata {
            get {
                return ResourceManager.GetString("rstr_treedetail_indata", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_inputaction {
            get {
                return ResourceManager.GetString("rstr_treedetail_inputaction", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_ioavailable {
            get {
                return ResourceManager.GetString("rstr_treedetail_ioavailable", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_iooffset {
            get {
                return ResourceManager.GetString("rstr_treedetail_iooffset", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_iosize {
            get {
                return ResourceManager.GetString("rstr_treedetail_iosize", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_ioused {
            get {
                return ResourceManager.GetString("rstr_treedetail_ioused", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_outdata {
            get {
                return ResourceManager.GetString("rstr_treedetail_outdata", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_outputaction {
            get {
                return ResourceManager.GetString("rstr_treedetail_outputaction", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_product_id {
            get {
                return ResourceManager.GetString("rstr_treedetail_product_id", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_product_name {
            get {
                return ResourceManager.GetString("rstr_treedetail_product_name", resourceCulture);
            }
        }
        
        /// <summary>
        /// rstr_treedetail_rssi and rstr_tabwirlog_rssi are two entries. Each culture's resources
        /// need both keys for both to be localized.
        /// </summary>
        internal static string rstr_treedetail_rssi {
            get {
                return ResourceManager.GetString("rstr_treedetail_rssi", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_slotno {
            get {
                return ResourceManager.GetString("rstr_treedetail_slotno", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_status {
            get {
                return ResourceManager.GetString("rstr_treedetail_status", resourceCulture);
            }
        }
        
        internal static string rstr_treedetail_tag {
            get {
                return ResourceManager.GetString("rstr_treedetail_tag", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last property in the class. Like the rest, it returns the resource text for
        /// the active culture, or null when no culture in the fallback chain defines the key.
        /// </summary>
        internal static string rstr_treedetail_upcutoutputaction {
            get {
                return ResourceManager.GetString("rstr_treedetail_upcutoutputaction", resourceCulture);
            }
        }
    }
}
