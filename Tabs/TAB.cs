using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Quabelix.BasicDef;
using Quabelix.DataAdapter;
using Quabelix.DataCollections;
using Quabelix.MasterSlave;
using Quabelix.ToolKits;
using static Quabelix.LanguageResource.DisplayString;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Base of every page (*_TAB). Holds the unit state every page and converter reads (statics),
    /// the page's collections (memberList), and runs the read-from-unit / write-to-unit cycle:
    /// the window is disabled, a progress window opens, the RF blocks are read with
    /// DataAdapter_NFC_RF, the unit is identified, each storage collection gets the data, then the
    /// page's tunnel part runs. Re-enabling the window at the end tells the main window that the
    /// NFC operation is over (MainWindow_NFC_IsEnabledChanged).
    /// </summary>
    public abstract class TAB : INotifyPropertyChanged, INeedToKnowSourceWindow, ICanGiveMessageBox, IUseNameList, IDisposable
    {
        #region unit state (static)

        public static MachineTypeManager.MACHINE_TYPES machine_type = MachineTypeManager.MACHINE_TYPES.NOTSUPPORT;
        public static string machine_name = "";
        /// <summary>
        /// Product ID of the unit: llb[1][0..3] as upper-case hex, e.g. "0A215001".
        /// </summary>
        public static string Product_Num_Common = "";
        public static bool If_online_common = false;
        public static bool If_Master_Common = false;
        public static bool If_Slave_Common = false;
        public static bool If_Advence_Common = false;
        public static bool if_Standard_Common = true;
        public static bool IfNewFirmWare = false;
        public static bool IfRegiMode = false;
        public static bool IfRegiModeRead = false;
        /// <summary>
        /// Nothing in the code sets this; it stays false.
        /// </summary>
        public static bool If_Protocol_Available = false;
        /// <summary>
        /// Result of the last NFC operation of any page, whole (OK) and RF part (RFOK).
        /// </summary>
        public static bool If_LastUpdate_OK = false;
        public static bool If_LastUpdate_RFOK = false;

        /// <summary>
        /// Role seen at the last _Check_Master_Slave_Changed_And_Give_Message; null before the
        /// first identified unit.
        /// </summary>
        private static bool? last_master = null;
        private static bool? last_slave = null;

        /// <summary>
        /// Called by the main window after every NFC operation. When the role of the unit on the
        /// reader (master/slave) differs from the one seen last time, the new role is shown.
        /// </summary>
        public static void _Check_Master_Slave_Changed_And_Give_Message()
        {
            GeLog._LogLog("TAB  _Check_Master_Slave_Changed_And_Give_Message ");
            if (If_Master_Common || If_Slave_Common)
            {
                if (last_master.HasValue && (last_master != If_Master_Common || last_slave != If_Slave_Common))
                {
                    MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
                    MessageBox.Show(showstr.GetString(If_Master_Common ? "rstr_tbox_master" : "rstr_tbox_slave"));
                }
                last_master = If_Master_Common;
                last_slave = If_Slave_Common;
            }
        }

        #endregion

        #region members

        protected List<Object> memberList;

        public List<Object> MemberList
        {
            get { return memberList; }
        }

        /// <summary>
        /// memberList exists before _defineMembers runs; the derived constructor body runs after.
        /// </summary>
        public TAB()
        {
            memberList = new List<Object>();
            _defineMembers();
        }

        protected abstract void _defineMembers();

        public abstract string Collection_Name { get; }

        public virtual List<string> NameList
        {
            get { return new List<string>(); }
        }

        protected abstract void _eachtab_do_when_updatefinished_ok_rf();
        protected abstract void _eachtab_do_when_updatefinished_ng_rf();
        protected abstract void _eachtab_do_when_savefinished_ok_rf();
        protected abstract void _eachtab_do_when_savefinished_ng_rf();

        #endregion

        #region window, progress bar

        protected Window windowSource;
        protected Tool_ProgressBar progressbar;
        protected string pb_password = "";

        public void _TransWindowSource(Window winin)
        {
            windowSource = winin;
        }

        public void _TransUserControlSource(UserControl ucin)
        {
            windowSource = Window.GetWindow(ucin);
        }

        /// <summary>
        /// UI thread: disables the window and opens a new progress window. The window of the last
        /// operation, left open to show its result, is closed first.
        /// </summary>
        private bool _start_nfc_operation(string title)
        {
            if (windowSource == null)
            {
                GeLog._LogLog(ToString() + " no source window, NFC operation not started.", GeLog.LogLevels.PredefinedError);
                return false;
            }
            if (progressbar != null)
            {
                try
                {
                    progressbar.Close();
                }
                catch (InvalidOperationException e)
                {
                    GeLog._LogLog(e);
                }
            }
            pb_password = Guid.NewGuid().ToString();
            progressbar = new Tool_ProgressBar(pb_password);
            progressbar._Update_Title(title, Colors.Black);
            progressbar.Show();
            windowSource.IsEnabled = false;
            return true;
        }

        /// <summary>
        /// Worker thread: closes the progress window after a good update, leaves it open with its
        /// message otherwise (no longer topmost, so the messages that follow are not hidden), then
        /// enables the window again.
        /// </summary>
        private void _finish_nfc_operation(bool closebar)
        {
            Tool_ProgressBar pb = progressbar;
            windowSource.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (pb != null)
                {
                    if (closebar)
                    {
                        pb.Close();
                    }
                    else
                    {
                        pb.Topmost = false;
                    }
                }
                windowSource.IsEnabled = true;
            }));
        }

        private void _title(string key, Color color)
        {
            if (progressbar != null)
            {
                progressbar._Update_Title(showstr.GetString(key), color);
            }
        }

        #endregion

        #region If_Updated_At_Least_Once

        private bool if_updated_at_least_once = false;

        /// <summary>
        /// True after this page has read the unit; saving is refused before that.
        /// </summary>
        public bool If_Updated_At_Least_Once
        {
            get { return if_updated_at_least_once; }
            set
            {
                if_updated_at_least_once = value;
                OnPropertyChanged("If_Updated_At_Least_Once");
            }
        }

        protected void _make_this_tab_can_write_after_rf_read()
        {
            If_Updated_At_Least_Once = true;
        }

        #endregion

        #region RF storage and unit identification

        /// <summary>
        /// RF blocks as read, indexed by absolute block number; shared by the storage collections.
        /// </summary>
        protected List<List<byte>> rf_data_list = new List<List<byte>>();

        /// <summary>
        /// Read range: the whole RF area of the unit (as the settings export reads it, which also
        /// holds the blocks the unit is identified by), from block 0 up to the members' last block
        /// if that lies beyond it.
        /// </summary>
        public int RF_Block_First
        {
            get { return ConstantValues.TelegramCommandTypes.to_module; }
        }

        public int RF_Block_Last
        {
            get
            {
                int last = ConstantValues.ToModule.nfc;
                int mlast = new Collection_Tool_RF()._Calc_block_last(memberList);
                return (mlast > last) ? mlast : last;
            }
        }

        protected bool _read_from_nfc_rf(int first, int last)
        {
            GeLog._LogLog(ToString() + " read RF blocks " + first.ToString() + " - " + last.ToString());
            DataAdapter_NFC_RF adapter = new DataAdapter_NFC_RF();
            adapter._Init_Progress_Bar(progressbar, pb_password);
            List<List<byte>> llb = new List<List<byte>>();
            bool ret = adapter._Read_From_NFC(first, last, llb);
            if (ret)
            {
                rf_data_list = llb;
            }
            return ret;
        }

        /// <summary>
        /// Type, role and firmware of the unit from the blocks just read.
        /// </summary>
        protected bool _check_master_slave(bool ret)
        {
            if (ret)
            {
                try
                {
                    bool mst, slv;
                    MachineTypeManager mtm = new MachineTypeManager();
                    machine_type = mtm._TellMachineTypeByLLB(rf_data_list, out mst, out slv);
                    AddCommand.AddCmd.machine_type_add = machine_type;
                    If_Master_Common = mst;
                    If_Slave_Common = slv;
                    IfNewFirmWare = new FirmWareManager()._TellIfNewFirmWare(rf_data_list);
                    GeLog._LogLog(ToString() + " unit is [ " + machine_type.ToString() + " ] master " + mst.ToString() + " slave " + slv.ToString(), GeLog.LogLevels.MustBeRecordedIndentityLog);
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                    ret = false;
                }
            }
            return ret;
        }

        protected bool _check_standard_spc(bool ret)
        {
            if (ret)
            {
                bool std;
                new MachineStandardManager()._TellStandOrSpcByMachineType(machine_type, out std);
                if_Standard_Common = std;
            }
            return ret;
        }

        protected bool _save_product_name(bool ret)
        {
            if (ret)
            {
                try
                {
                    machine_name = new MachineNameManager()._TellMachineName(rf_data_list);
                    string pid = "";
                    for (int i = 0; i < 4; i++)
                    {
                        pid += rf_data_list[1][i].ToString("X2");
                    }
                    Product_Num_Common = pid;
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Identifies the unit, records it in MachineStatus and tells the members what it is.
        /// </summary>
        private bool _identify_unit(bool ret)
        {
            ret = _check_master_slave(ret);
            ret = _check_standard_spc(ret);
            ret = _save_product_name(ret);
            if (ret)
            {
                MachineStatus._checkMachineStatus(ret, If_Master_Common, If_Slave_Common, machine_type, Product_Num_Common);
                foreach (object o in memberList)
                {
                    if (o is INeedToKnowMstOrSlv)
                    {
                        ((INeedToKnowMstOrSlv)o)._Tell_Mst_Or_Slave(If_Master_Common, If_Slave_Common);
                    }
                    if (o is INeedToKnowMachineType)
                    {
                        ((INeedToKnowMachineType)o)._Tell_Machine_Type(machine_type);
                    }
                    if (o is INeedToKnowMachineName)
                    {
                        ((INeedToKnowMachineName)o)._Tell_Machine_Name(machine_name);
                    }
                }
            }
            else
            {
                MachineStatus._checkMachineStatus(false);
            }
            return ret;
        }

        /// <summary>
        /// Hands the storage collections the blocks and lets them fill their props. The read rules
        /// run only on a good read: several of them pass whatever they are given.
        /// </summary>
        private bool _update_members_rf(bool ret, List<List<byte>> llb)
        {
            foreach (object o in memberList)
            {
                if (ret && o is ICanCheckRule)
                {
                    ret = ((ICanCheckRule)o)._CheckRule_Read(ret);
                }
                if (o is IPropCollectionRF)
                {
                    IPropCollectionRF rf = (IPropCollectionRF)o;
                    if (ret)
                    {
                        rf.Collection_Data_List = llb;
                    }
                    ret = rf._UpdateRf(ret);
                }
            }
            return ret;
        }

        #endregion

        #region update

        /// <summary>
        /// Reads the unit into this page. Returns at once; the window is enabled again when done.
        /// </summary>
        public void _Update()
        {
            GeLog._LogLog(ToString() + " start to update.");
            if (_start_nfc_operation(showstr.GetString("rstr_title_pb_syncing")))
            {
                Task.Run(new Action(_update_do));
            }
        }

        private void _update_do()
        {
            bool ret = false;
            bool rfret = false;
            try
            {
                ret = _read_from_nfc_rf(RF_Block_First, RF_Block_Last);
                if (!ret)
                {
                    _title("rstr_title_pb_err_nfc_reader", Color.FromRgb(0xFF, 0, 0));
                }
                ret = _identify_unit(ret);
                ret = _update_members_rf(ret, rf_data_list);
                rfret = ret;
                if (this is ICanUpdateSaveTunnel)
                {
                    ret = ((ICanUpdateSaveTunnel)this)._UpdateTunnel(ret);
                }
                if (rfret)
                {
                    _eachtab_do_when_updatefinished_ok_rf();
                }
                else
                {
                    _eachtab_do_when_updatefinished_ng_rf();
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            If_LastUpdate_RFOK = rfret;
            If_LastUpdate_OK = ret;
            if (ret)
            {
                If_Updated_At_Least_Once = true;
            }
            GeLog._LogLog(ToString() + " update finished [ " + ret.ToString() + " ].", GeLog.LogLevels.MustBeRecordedIndentityLog);
            _finish_nfc_operation(ret);
        }

        #endregion

        #region save

        /// <summary>
        /// Writes this page to the unit: the blocks are read again, the unit must be the one this
        /// page was read from, the members' rules must pass, then their props go into the blocks
        /// and the members' blocks are written. Returns at once.
        /// </summary>
        public void _Save()
        {
            GeLog._LogLog(ToString() + " start to save.");
            if (!If_Updated_At_Least_Once)
            {
                _Give_Message(MessageTypes.WriteBeforeRefresh);
                return;
            }
            if (_start_nfc_operation(showstr.GetString("rstr_message_write_to_machine")))
            {
                Task.Run(new Action(_save_do));
            }
        }

        private void _save_do()
        {
            bool ret = false;
            try
            {
                ret = _read_from_nfc_rf(RF_Block_First, RF_Block_Last);
                bool readok = ret;
                ret = _identify_unit(ret);
                if (ret && MachineStatus.IfMachineChanged)
                {
                    _Give_Message(MessageTypes.WriteToOtherSlv);
                    ret = false;
                }
                foreach (object o in memberList)
                {
                    if (o is ICanCheckRule)
                    {
                        ret = ((ICanCheckRule)o)._CheckRule_Write(ret);
                    }
                }
                foreach (object o in memberList)
                {
                    if (o is IPropCollectionRF)
                    {
                        IPropCollectionRF rf = (IPropCollectionRF)o;
                        if (ret)
                        {
                            rf.Collection_Data_List = rf_data_list;
                        }
                        ret = rf._SaveRf(ret);
                    }
                }
                if (!ret)
                {
                    _title(readok ? "rstr_message_write_cancelled" : "rstr_title_pb_err_nfc_reader", Color.FromRgb(0xFF, 0, 0));
                }
                else
                {
                    ret = _write_to_nfc_rf(ret);
                }
                if (ret)
                {
                    _eachtab_do_when_savefinished_ok_rf();
                }
                else
                {
                    _eachtab_do_when_savefinished_ng_rf();
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            If_LastUpdate_RFOK = ret;
            If_LastUpdate_OK = ret;
            if (ret)
            {
                _title("rstr_message_settingok", Color.FromRgb(0, 0x80, 0));
            }
            GeLog._LogLog(ToString() + " save finished [ " + ret.ToString() + " ].", GeLog.LogLevels.MustBeRecordedIndentityLog);
            _finish_nfc_operation(false);
        }

        /// <summary>
        /// Writes the blocks the members store in; a page without storage collections writes none.
        /// </summary>
        private bool _write_to_nfc_rf(bool ret)
        {
            Collection_Tool_RF tool = new Collection_Tool_RF();
            int first = tool._Calc_block_first(memberList);
            int last = tool._Calc_block_last(memberList);
            if (ret && first != 0)
            {
                GeLog._LogLog(ToString() + " write RF blocks " + first.ToString() + " - " + last.ToString());
                DataAdapter_NFC_RF adapter = new DataAdapter_NFC_RF();
                adapter._Init_Progress_Bar(progressbar, pb_password);
                ret = adapter._Write_To_NFC(first, last, rf_data_list);
                if (!ret)
                {
                    _title("rstr_title_pb_err_nfc_reader", Color.FromRgb(0xFF, 0, 0));
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes the page's tunnel part alone (slave registration), in the same frame as _Save.
        /// </summary>
        public void _Save_Tunnel(Window winin)
        {
            GeLog._LogLog(ToString() + " start to save tunnel data.");
            _TransWindowSource(winin);
            if (!If_Updated_At_Least_Once)
            {
                _Give_Message(MessageTypes.WriteBeforeRefresh);
                return;
            }
            if (_start_nfc_operation(showstr.GetString("rstr_message_write_to_machine")))
            {
                Task.Run(new Action(() =>
                {
                    bool ret = false;
                    try
                    {
                        ret = true;
                        if (this is ICanUpdateSaveTunnel)
                        {
                            ret = ((ICanUpdateSaveTunnel)this)._SaveTunnel(ret);
                        }
                    }
                    catch (Exception e)
                    {
                        GeLog._LogLog(e);
                        ret = false;
                    }
                    If_LastUpdate_OK = ret;
                    if (ret)
                    {
                        _title("rstr_message_settingok", Color.FromRgb(0, 0x80, 0));
                    }
                    _finish_nfc_operation(false);
                }));
            }
        }

        #endregion

        #region default values

        /// <summary>
        /// Puts every storage member back to its defaults (display only; _Save writes them). The
        /// tunnel parts follow the storage members on save, and their props are not RF props.
        /// </summary>
        public void _UseDefault()
        {
            GeLog._LogLog(ToString() + "  _UseDefault ");
            foreach (object o in memberList)
            {
                if (o is ICanUseDefault && o is IPropCollectionRF)
                {
                    ((ICanUseDefault)o)._UseDefault();
                }
            }
        }

        /// <summary>
        /// Shows the values of a settings file (import, factory reset).
        /// </summary>
        public bool _UseDefault(bool ret, string file)
        {
            if (ret)
            {
                if (!System.IO.File.Exists(file))
                {
                    _Give_Message(MessageTypes.DefaultFileNotFound);
                    return false;
                }
                List<List<byte>> llb = new List<List<byte>>();
                ret = new DataAdapter_From_File()._Read_From_File(RF_Block_First, RF_Block_Last - RF_Block_First + 1, llb, file);
                ret = _UseDefault(ret, llb);
            }
            return ret;
        }

        /// <summary>
        /// Shows the values of the given blocks (indexed by block number) in the storage members.
        /// </summary>
        public bool _UseDefault(bool ret, List<List<byte>> llb)
        {
            if (ret)
            {
                List<List<byte>> copy = new List<List<byte>>();
                foreach (List<byte> row in llb)
                {
                    copy.Add(new List<byte>(row));
                }
                ret = _update_members_rf(ret, copy);
            }
            return ret;
        }

        #endregion

        #region online

        /// <summary>
        /// Asks the unit over the tunnel whether it is powered (online) and records the answer.
        /// </summary>
        public bool _check_if_online()
        {
            DataAdapter_NFC_Tunnel tunnel = new DataAdapter_NFC_Tunnel();
            tunnel._Init_Progress_Bar(progressbar, pb_password);
            bool ret = tunnel._Check_if_Online();
            _set_or_clr_if_online(ret);
            return ret;
        }

        protected void _set_or_clr_if_online(bool ifonline)
        {
            If_online_common = ifonline;
        }

        #endregion

        #region messages

        public enum MessageTypes
        {
            NoChnlSelected,
            NoSlvSelected,
            SlvIOpointsOver,
            WriteBeforeRefresh,
            WriteToOtherSlv,
            DefaultFileNotFound,
        }

        protected void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }

        public virtual void _GiveMessage(int sn)
        {
            GeLog._LogLog(ToString() + "  _Give_Message " + sn.ToString());
            string key = null;
            switch ((MessageTypes)sn)
            {
                case MessageTypes.NoChnlSelected:
                    key = "rstr_message_no_channel_selected";
                    break;
                case MessageTypes.NoSlvSelected:
                    key = "rstr_message_no_slave_selected";
                    break;
                case MessageTypes.WriteBeforeRefresh:
                    key = "rstr_message_write_before_refresh";
                    break;
                case MessageTypes.WriteToOtherSlv:
                    key = "rstr_message_write_to_other_slv";
                    break;
                case MessageTypes.DefaultFileNotFound:
                    key = "rstr_message_default_file_not_found";
                    break;
            }
            if (key != null)
            {
                MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
                if (progressbar != null)
                {
                    progressbar._Make_Not_Top();
                }
                MessageBox.Show(showstr.GetString(key));
                if (progressbar != null)
                {
                    progressbar._Make_Top();
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion

        public void Dispose()
        {
            foreach (object o in memberList)
            {
                if (o is IDisposable)
                {
                    ((IDisposable)o).Dispose();
                }
            }
        }
    }
}
