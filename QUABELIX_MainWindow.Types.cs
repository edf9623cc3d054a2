using Quabelix.BasicDef;
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace Quabelix
{
    public partial class QUABELIX_MainWindow : Window, INeedToKnowAdminOrNot, ICanGiveMessageBox, IDisposable
    {
        /// <summary>
        /// Keys for the messages the window can show; members take implicit values from 0 upward in
        /// declaration order, so inserting or reordering one shifts the value of each member after
        /// it.
        /// </summary>
        public enum MessageTypes
        {
            rstr_tab2_erronread,
            NeedReset,
            itisregimode,
            Not_Connected,
            noadmin_enforce,
            rstr_tab2_erronchnl,
            rstr_tab2_erroninputpts,
            rstr_tab2_error,
            tab2syserr,
            rstr_tab2_errfindslv,
            rstr_tab2_plzrfresh,
            rstr_tab2_plzrfreshafterwirmchange,
            rstr_tab2_thisisdiag,
            rstr_tab2_norealslotat,
            rstr_tab2_itisdummy,
            rstr_tab2_refreshfirst,
            rstr_tab2_diffmodule,
            fromfileok,
            fromfilefailed,
            file_save_success,
            file_save_fail,
            fail_on_access_file,
            rstr_message_slv_auto_reset,
            rstr_message_slv_reset_request_send_fail,
            tab2_enforcemodechange_ok,
            tab2_enforcemodechange_failed,
            rstr_message_tab2_slvlost,
            no_power,
            TagModifyOK,
            TagModifyNG,
            returnfactoryok,
            machine_type_Temporary
        }

        /// <summary>
        /// Six members valued 0 to 5 in the order listed, from InfoTab at 0 to WirlesslogTab at 5.
        /// </summary>
        public enum Tabs
        {
            InfoTab,
            MonitorTab,
            MonitorCCTab,
            SettingTab,
            EventTab,
            WirlesslogTab
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so any method of that shape can be wrapped and
        /// passed where a Delegate is expected.
        /// </summary>
        private delegate void UpdataTree_Handler();

        /// <summary>
        /// Protected rather than private, so types derived from this window can also use it.
        /// </summary>
        protected delegate void WorkInvoker();

        /// <summary>
        /// Same parameterless shape as the first delegate, and private to this class.
        /// </summary>
        private delegate void _ChangeTitle();
    }
}
