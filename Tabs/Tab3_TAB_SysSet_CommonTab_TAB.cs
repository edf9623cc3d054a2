/*
 * Two tab classes built on the TAB base hold device settings and exchange them with the unit over
 * NFC. Tab3_TAB_SysSet owns one system-setting collection and moves its FTP address selection
 * index between that collection and the device. _UpdateTunnel reads the index with Cmd1_54 and
 * _SaveTunnel writes it with Cmd1_55, each inside a _MakeNfcReady/_CloseNFC pair. Writing is
 * skipped unless the shared static TAB.If_online_common is true and an update pass has succeeded
 * first. CommonTab_TAB exposes bindable machine-state flags and the localized UI string list,
 * reads its RF block range in _Update and _CheckTree, and on save sends a fixed 16-byte payload
 * through the tunnel adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using Quabelix.ToolKits;
using Quabelix.AddCommand;
using Quabelix.DataAdapter;
using Quabelix.DataCollections;
using Quabelix.BasicDef;
using Quabelix.MasterSlave;

namespace Quabelix.Tabs
{
    /// <summary>
    /// System-settings tab whose only member is the Tab3_Collection_SysSetting collection; its
    /// tunnel methods take the result of the previous step as ret and return it, so a false from an
    /// earlier stage skips the NFC work here.
    /// </summary>
    public class Tab3_TAB_SysSet : TAB, ICanUpdateSaveTunnel,ICanClearAllData
    {
        public override string ToString()
        {
            return "TAB3 sys tab";
        }

        /// <summary>
        /// Set by _UpdateTunnel once it is called with ret true, even if the unit was offline;
        /// _SaveTunnel refuses to write the FTP address until this is true, so a save never pushes
        /// an index that was never loaded.
        /// </summary>
        bool updataAtLeastOnce = false;

        public Tab3_TAB_SysSet()
        {
            GeLog._LogLog(ToString() + " Creating Tab3_partC");
        }
        public override string Collection_Name { get { return "Sys "; } }
        /// <summary>
        /// Enum values are positions in the member list: SysSet is 0, matching the single Add in
        /// _defineMembers.
        /// </summary>
        public enum Collections
        {
            SysSet,
        }
        /// <summary>
        /// Builds and returns a new empty list on each get, so this tab supplies no display
        /// strings.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                List<string> ret = new List<string>();
                return ret;
            }
        }

        /// <summary>
        /// The order of Adds here fixes each collection's index, which the SysSetting getter relies
        /// on through Collections.SysSet.
        /// </summary>
        protected override void _defineMembers()
        {
            MemberList.Add(new Tab3_Collection_SysSetting());
        }
        /// <summary>
        /// Casts the entry at position (int)Collections.SysSet, which is 0; adding another member
        /// ahead of Tab3_Collection_SysSetting would make this cast throw.
        /// </summary>
        public Tab3_Collection_SysSetting SysSetting
        {
            get
            {
                return (Tab3_Collection_SysSetting)memberList[(int)Collections.SysSet];
            }
        }

        /// <summary>
        /// Reads the FTP address index from the unit when the incoming ret is true; the incoming
        /// value is returned unchanged, so a failed tunnel read does not turn this step's result
        /// false and shows only in TAB.If_online_common.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            // Runs before the ret check, so the online state is refreshed even when an earlier
            // step already failed.
            _check_if_online();
            if (ret)
            {
                if (TAB.If_online_common)
                {
                    // A fresh NFC command object is made for each pass; the FTP read only runs
                    // when _MakeNfcReady reports the reader ready.
                    Cmd1_01All nfc = new Cmd1_01All();
                    if (nfc._MakeNfcReady())
                    {
                        _update_ftp_address();
                    }
                    // Called whether or not the reader became ready, so the NFC session is closed
                    // on both paths.
                    nfc._CloseNFC();
                }
                // Marks the update as done even when the unit was offline and nothing was read,
                // which lets a later _SaveTunnel write the collection's current index once the
                // unit is online.
                this.updataAtLeastOnce = true;
            }
            return ret;
        }
        /// <summary>
        /// Fetches the selected FTP address index from the unit and stores it in
        /// SysSetting.FTPAddress; also rewrites the shared online flag from the command result.
        /// Example: a successful read that puts 2 first in the output list sets IndexNow to 2 and
        /// leaves If_online_common true.
        /// </summary>
        void _update_ftp_address()
        {
            GeLog._LogLog(this.ToString() + " if online update ftp address from tunnel ");
            bool ret = false;
            Cmd1_54 _read_from_command = new Cmd1_54();
            List<object> _outlist = new List<object>();
            // First argument true and a null input list; the command fills _outlist, and only its
            // first element is used.
            ret = _read_from_command._DoCmd(true, null, _outlist);
            if (ret == true)
            {
                // An empty _outlist or a first element that is not a boxed int throws here; the
                // catch only logs, so IndexNow keeps its previous value.
                try
                {
                    int _index = (int)_outlist[0];
                    this.SysSetting.FTPAddress.Prop_Content.IndexNow = _index;
                }
                catch
                {
                    GeLog._LogLog("Try to update ftp address from datalist FAILED.", GeLog.LogLevels.FatalError);
                }
                // Set to true whenever the command itself succeeded, even if the index could not
                // be applied above.
                TAB.If_online_common = true;
            }
            else
            {
                // A failed read marks the unit offline for every tab sharing TAB.If_online_common,
                // so the next _SaveTunnel here skips its write.
                TAB.If_online_common = false;
            }
        }

        /// <summary>
        /// Writes the FTP index to the unit only when ret is true, the unit is online and an update
        /// pass has run; otherwise returns ret unchanged. Example: ret true, online, but no update
        /// yet, so nothing is sent and true is returned.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            if (ret)
            {
                if ((TAB.If_online_common == true) && (this.updataAtLeastOnce == true))
                {
                    Cmd1_01All nfc = new Cmd1_01All();
                    if (nfc._MakeNfcReady())
                    {
                        // Only on this path can the return value change: it becomes the Cmd1_55
                        // result, so a failed write yields false.
                        ret = _save_ftp_address();
                    }
                    // Closes the NFC session whether or not _MakeNfcReady succeeded.
                    nfc._CloseNFC();
                }
            }
            return ret;
        }
        /// <summary>
        /// Sends the collection's current FTP index to the unit as a one-element input list and
        /// returns the command's success flag; failure is returned without a log entry.
        /// </summary>
        bool _save_ftp_address()
        {
            GeLog._LogLog(this.ToString() + " if online write ftp address to tunnel ");
            // IndexNow is the value loaded by _update_ftp_address or changed since in the UI.
            int _index = this.SysSetting.FTPAddress.Prop_Content.IndexNow;
            List<object> _inlist = new List<object>() { _index };
            Cmd1_55 _read_from_command = new Cmd1_55();
            // Input list given, output list null: this command only writes.
            bool ret = _read_from_command._DoCmd(true, _inlist,null);
            if (ret == true)
            {
                GeLog._LogLog("TAb3  write ftp address  tunnel data ok");
            }
            else
            { }
            return ret;
        }
        /// <summary>
        /// Clears every member that implements ICanClearAllData and then resets the base update
        /// flag.
        /// </summary>
        public void _ClearAll()
        {
            foreach (object o in this.MemberList)
            {
                // Members not implementing ICanClearAllData are skipped and keep their data.
                if (o is ICanClearAllData)
                {
                    ((ICanClearAllData)o)._ClearAll();
                }
            }
            // This is the base-class If_Updated_At_Least_Once property; the private
            // updataAtLeastOnce field that gates _SaveTunnel is not touched here.
            this.If_Updated_At_Least_Once = false;
        }

        /// <summary>
        /// After a successful RF save, the FTP index is also written over the tunnel, still subject
        /// to the online and update checks in _SaveTunnel; its return value is dropped, so a failed
        /// tunnel write is not reported from here.
        /// </summary>
        protected override void _eachtab_do_when_savefinished_ok_rf()
        {
            this._SaveTunnel(true);
        }
        /// <summary>
        /// No extra work on a failed save or on either update outcome for this tab.
        /// </summary>
        protected override void _eachtab_do_when_savefinished_ng_rf()
        {

        }


        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {

        }
        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {

        }
    }
    /// <summary>
    /// Shared tab that holds no collections, publishes machine-state flags for data binding,
    /// supplies the localized string list, and performs the RF read that feeds MachineStatus.
    /// </summary>
    public class CommonTab_TAB : TAB, INotifyPropertyChanged, ICanUpdateSaveTunnel
    {
        public override string ToString()
        {
            return "Common TAB";
        }

        /// <summary>
        /// Backing fields for the bindable properties below; a new instance starts offline,
        /// standard, not master or slave, old firmware, not advanced.
        /// </summary>
        protected bool if_online = false;
        protected bool if_i_am_slave = false;
        protected bool if_i_am_master = false;
        protected bool if_i_am_standard = true;
        protected bool if_i_am_newfirm = false;
        protected bool if_i_am_advance = false;
        protected MachineTypeManager.MACHINE_TYPES my_machine_type;


        public CommonTab_TAB()
        {
            GeLog._LogLog(this.ToString() + " Creating Tab_Common");
        }
        /// <summary>
        /// Looks up every string through LanguageResource on each get, so the list reflects the
        /// language active at that moment. Keys such as rstr_8 and rstr_9 appear several times and
        /// each occurrence is kept, so counts and positions follow the Add order exactly; inserting
        /// or removing an entry shifts every later index.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                List<string> ret = new List<string>();

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_window_mainwindow"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_tab_tab1"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_tab_tab2"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_tab_tab3"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_tab_tab4"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_5"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_6"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_7"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_8"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_tab_tab9"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_machine_info"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_control_panel"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_unit_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_eth_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_wireless_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_registed_slv"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_free_slv"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_connections"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_detail_information"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_9"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_ok"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_refresh"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_reset_slave"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_save_all"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_default"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_save_regist"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_up1"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_down1"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_8"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_9"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_unit_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_wireless_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_eth_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_mode_normal"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_mode_regi"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_adminmode"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_usermode"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_system_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_8"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_9"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_modenow"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_channel"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_port0"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_port1"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_4"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_5"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_6"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_7"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_8"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_9"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_passcheck_passcheck"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_passcheck_plzinputpass"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tbox_tagmodify_newtag"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_tagmodify_reverse"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_tagmodify_confirm"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_passcheck_enter"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_passcheck_changepass"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_passmodify_oripass"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_passmodify_newpass"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_passmodify_newpassagain"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_passcheck_abort"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_keyreset_plzinputpass"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_resetpass"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_3"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_4"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_5"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_6"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_7"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_8"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_9"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_import_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_export_set"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_2"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_3"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_4"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_5"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_6"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_7"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_8"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_9"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_unit_set_mst"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_unit_set_slv"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_wireless_set_mst"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_wireless_set_slv"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_4"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_5"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_6"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_7"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_8"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_9"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_insert_dummy"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_indummy"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_outdummy"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_3"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_4"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_5"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_6"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_7"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_8"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_9"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_in"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_out"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_add"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_wsc"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_pid"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_data"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_databit"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_des"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_enfoon"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_enfoff"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_sysdiagdata"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_slvconninfo"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_slvdiaginfo"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_slvregiinfo"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_min"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_mout"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_resrin"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_resrout"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_sin"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_sout"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_slottype"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_wpid"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_wtag"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_soffset"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_slotpos"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_wchan"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_refr"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_enfor"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_quit"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_slotname"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_slottag"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab2_databyte"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_reverseslave"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_btn_tree_modifytag"));


                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_drivererr"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_usbreadererr"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_usbreaderok"));

                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_iounitinfo"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_tonfc"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_iolink_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_iolink_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_rb_cclink_set"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_area_cclink_set"));




                //"Log"
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_tab_tabwirlog"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_wch"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_received_packets"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_rssi"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_per"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_response_a"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_response_l"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_comm_error"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_simulation_on"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_recording_ch"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_export"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_clear"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabwirlog_send_packets"));
                //history
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_title_tab_tabevent"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabevent_timestamp"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabevent_wch"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabevent_tag"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabevent_unit"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabevent_channel"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabevent_status"));
                //io
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_rx"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_ry"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_rwr"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_rww"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_add"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_wirch"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_pid"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_databyte"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_databit"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_detail"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tabiocc_dataword"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_tab3io_btn_fcs"));
                //Slv
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_slv_tbl_channel"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_slv_tbl_inpts"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_slv_tbl_outpts"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_slv_tbl_registed"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_slv_tbl_slvid"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_slv_tbl_tag"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_slv_tbl_mstid"));
                ret.Add(LanguageResource.DisplayString.showstr.GetString("rstr_slv_tbl_if_registed"));

                return ret;
            }
        }
        /// <summary>
        /// Each setter stores the value and raises a change notification under the property name so
        /// bound UI updates; setting the same value still raises it.
        /// </summary>
        public bool If_Online
        {
            get
            {
                return if_online;
            }
            set
            {
                this.if_online = value;
                this.OnPropertyChanged("If_Online");
            }
        }

        /// <summary>
        /// Raises a second notification alongside If_Master so bindings on that name refresh when
        /// the master flag changes.
        /// </summary>
        public bool If_Master
        {
            get
            {
                return if_i_am_master;
            }
            set
            {
                this.if_i_am_master = value;
                this.OnPropertyChanged("If_Master");
                this.OnPropertyChanged("if_Master_Spc");
            }
        }


        public bool If_Advance
        {
            get
            { return if_i_am_advance; }
            set
            {
                this.if_i_am_advance = value;
                this.OnPropertyChanged("If_Advance");
            }
        }
        public bool If_Slave
        {
            get
            {
                return if_i_am_slave;
            }
            set
            {
                this.if_i_am_slave = value;
                this.OnPropertyChanged("If_Slave");
            }
        }


        /// <summary>
        /// Also raises If_Spc, because that property is computed from this field and has no setter
        /// of its own to announce changes.
        /// </summary>
        public bool If_Standard
        {
            get
            {
                return if_i_am_standard;
            }
            set
            {
                if_i_am_standard = value;
                OnPropertyChanged("If_Standard");
                OnPropertyChanged("If_Spc");
            }
        }
        /// <summary>
        /// Always the inverse of If_Standard; it changes only through the If_Standard setter.
        /// </summary>
        public bool If_Spc { get { return !if_i_am_standard; } }
        public bool If_NewFirm
        {
            get
            {
                return if_i_am_newfirm;
            }
            set
            {
                this.if_i_am_newfirm = value;
                this.OnPropertyChanged("If_NewFirm");
            }
        }
        public MachineTypeManager.MACHINE_TYPES Machine_Type
        {
            get { return my_machine_type; }
            set { my_machine_type = value; OnPropertyChanged("Machine_Type"); }
        }

        /// <summary>
        /// Reads the RF blocks from RF_Block_First to RF_Block_Last, then runs the three checks in
        /// order, each taking the previous result. MachineStatus is updated with the shared TAB
        /// values as they stand after those checks, or with false alone if the read failed; the
        /// chained result is returned.
        /// </summary>
        public bool _Update()
        {
            bool ret = this._read_from_nfc_rf(this.RF_Block_First, this.RF_Block_Last);
            if (ret == true)
            {
                // Each check receives ret, so a false from the master/slave check is passed into
                // the standard/SPC check and then into the product-name step.
                ret = this._check_master_slave(ret);
                ret = this._check_standard_spc(ret);
                ret = this._save_product_name(ret);
                // Called even when one of the checks returned false, passing that false along with
                // the current static master, slave, machine type and product number.
                MachineStatus._checkMachineStatus(ret, TAB.If_Master_Common, TAB.If_Slave_Common, TAB.machine_type, TAB.Product_Num_Common);
            }
            else
            {
                // Read failure path: only the failure flag is passed, without the shared machine
                // values.
                MachineStatus._checkMachineStatus(false);
            }
            return ret;
        }
        /// <summary>
        /// Same RF read and chain as _Update but without the standard/SPC check, reporting to the
        /// tree variant of the status check; returns nothing, so callers learn the outcome only
        /// through MachineStatus.
        /// </summary>
        public void _CheckTree()
        {
            bool ret = this._read_from_nfc_rf(this.RF_Block_First, this.RF_Block_Last);
            if (ret == true)
            {
                ret = this._check_master_slave(ret);
                ret = this._save_product_name(ret);
                MachineStatus._checkMachineStatusForTree(ret, TAB.If_Master_Common, TAB.If_Slave_Common, TAB.machine_type, TAB.Product_Num_Common);
            }
            else
            {
                MachineStatus._checkMachineStatusForTree(false);
            }
        }
        /// <summary>
        /// Ignores ret and always returns true, so a false passed in is not propagated by this
        /// step.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            return true;
        }
        /// <summary>
        /// Sends the reset payload only when ret is true; a false input is returned as is and
        /// nothing is written.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            if (ret)
            {
                ret = this._reset_unit(ret);
            }
            return ret;
        }

        /// <summary>
        /// Holds the result of the last _reset_unit write; it keeps its value until the next write
        /// attempt.
        /// </summary>
        bool resetok = false;
        /// <summary>
        /// Writes a 16-byte payload through a new DataAdapter_NFC_Tunnel and returns whether it
        /// succeeded; with ret false it does nothing and returns false.
        /// </summary>
        bool _reset_unit(bool ret)
        {
            if (ret)
            {
                DataAdapter_NFC_Tunnel tunnel_adpt = new DataAdapter_NFC_Tunnel();
                // Exactly 16 bytes: 0x01 followed by fifteen zeros.
                List<Byte> dd = new List<Byte>() { 0x01, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
                // Calls _Save_Tunnel_Data_without_timeout with 2656 and the payload above.
                this.resetok = tunnel_adpt._Save_Tunnel_Data_without_timeout(2656, dd);
                // Both branches reduce to ret = resetok.
                if (resetok)
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }
        /// <summary>
        /// Empty: calling it has no effect.
        /// </summary>
        public void _CheckOnline()
        {
        }

        /// <summary>
        /// Adds nothing, so this tab has no collections for member-wide operations to act on.
        /// </summary>
        protected override void _defineMembers()
        {
        }


        public override string Collection_Name { get { return "Com Tab"; } }








        /// <summary>
        /// Empty hooks: this tab does nothing extra after any save or update outcome.
        /// </summary>
        protected override void _eachtab_do_when_savefinished_ng_rf()
        {

        }
        protected override void _eachtab_do_when_savefinished_ok_rf()
        {

        }
        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {

        }
        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {

        }
    }
}
