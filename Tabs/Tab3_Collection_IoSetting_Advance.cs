/*
 * Keeps the registered and free slave lists for an advanced IO setting page, and moves them
 * between the NFC tunnel adapter and observable lists that the UI binds to. A read fetches the raw
 * byte records for both areas and builds a SlaveAdvance for each one. It then drops free slaves
 * whose slave id text matches a registered one, sorts both lists by channel text, and rebuilds the
 * IoAdvance collections on the window's dispatcher. Register and free calls move slaves between
 * the two data lists. A save turns them back into byte records, pads the registered and free dumps
 * with blank records up to the counts from the last read, writes the registered dump and reads
 * everything back. _TransWindowSource must be called before _UpdateTunnel, or the update returns
 * false, and _Init_Progress_Bar must be called before any NFC work that shows a message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace Quabelix.Tabs
{
    public class Tab3_Collection_IoSetting_Advance
    {
        //####SPECIAL Section Start
        private System.Windows.Window windowSource;
        /// <summary>
        /// Stores the window whose Dispatcher runs the rebuild of the observable lists; until this
        /// is set, _UpdateTunnel returns false without reading.
        /// </summary>
        public void _TransWindowSource(System.Windows.Window winin)
        {
            windowSource = winin;
        }

        /// <summary>
        /// Index into a registered slave's Slave_Data_List; when the byte there is 1 after a read,
        /// that slave is marked as a failed registration.
        /// </summary>
        private const int APP_WANTS_USE_ONE_BYTE_TO_SAVE_FLAG_COLLECTION = 23;
        //####SPECIAL Section  End. 

        protected string unitid = "";
        protected string progresspassword;
        /// <summary>
        /// Left null until _Init_Progress_Bar gets a non-null bar; _give_message needs it to show
        /// NFC status titles.
        /// </summary>
        protected ToolKits.Tool_ProgressBar progressbar;

        /// <summary>
        /// One adapter instance serves both reads and writes, so its error state is cleared before
        /// each operation.
        /// </summary>
        private DataAdapter.DataAdapter_NFC_Tunnel_For_Slave_Advance adapter_tunnel_slave_advance = new DataAdapter.DataAdapter_NFC_Tunnel_For_Slave_Advance();
        /// <summary>
        /// Size in bytes of one blank registered record, used to pad the write dump when fewer
        /// registered slaves remain than were last read.
        /// </summary>
        private readonly int NUM_OF_SLAVE_BYTE_REGI = DataAdapter.DataAdapter_NFC_Tunnel_For_Slave_Advance.Num_Of_Bytes_in_one_Slave[(int)DataAdapter.DataAdapter_NFC_Tunnel_For_Slave_Advance.AreaSets.Slaves_Registed];
        /// <summary>
        /// Size in bytes of one blank free record, used the same way when padding the free dump.
        /// </summary>
        private readonly int NUM_OF_SLAVE_BYTE_FREE = DataAdapter.DataAdapter_NFC_Tunnel_For_Slave_Advance.Num_Of_Bytes_in_one_Slave[(int)DataAdapter.DataAdapter_NFC_Tunnel_For_Slave_Advance.AreaSets.Slaves_Free];

        /// <summary>
        /// Slave counts taken after the last read, or zero after a failed read; the
        /// prepare-for-write methods pad each dump up to these counts.
        /// </summary>
        private int last_slvnum_updated_regi;
        private int last_slvnum_updated_free;
        /// <summary>
        /// Status from the most recent adapter read or save; _save_to_nfc_tunnel checks it to
        /// decide whether to read back.
        /// </summary>
        protected DataAdapter.DataAdapter_NFC.ErrorTypes last_nfc_status;


        /// <summary>
        /// UI-facing projections rebuilt from the data lists; they are only refilled by the display
        /// methods and are not kept in sync with the data lists.
        /// </summary>
        public ObservableCollection<IoAdvance> RegistedSlaveAdvanceList = new ObservableCollection<IoAdvance>();
        public ObservableCollection<IoAdvance> FreeSlaveAdvanceList = new ObservableCollection<IoAdvance>();
        /// <summary>
        /// Allowed input and output sizes collected from the free slaves during a display rebuild.
        /// </summary>
        public ObservableCollection<int> InputsizeList = new ObservableCollection<int>();
        public ObservableCollection<int> OutputsizeList = new ObservableCollection<int>();


        public string UnitId { get { return unitid; } set { unitid = value; } }

        //############ Data in manager
        private List<List<byte>> slave_data_dumped_regi = new List<List<byte>>();
        private List<List<byte>> slave_data_dumped_free = new List<List<byte>>();
        /// <summary>
        /// Working data lists that register, free and save operate on; reads replace their
        /// contents.
        /// </summary>
        public List<MasterSlave.SlaveAdvance> RegistedSlaveList = new List<MasterSlave.SlaveAdvance>();
        public List<MasterSlave.SlaveAdvance> SlaveList_Free = new List<MasterSlave.SlaveAdvance>();

        /// <summary>
        /// Snapshots taken by _remove_regi_slave_in_free_list_and_so_on: every registered slave,
        /// and the registered slaves with no free slave of the same id text. The register and free
        /// checks consult them.
        /// </summary>
        private List<MasterSlave.SlaveAdvance> slaves_in_regi_list = new List<MasterSlave.SlaveAdvance>();
        private List<MasterSlave.SlaveAdvance> slaves_in_regi_but_not_in_free_list = new List<MasterSlave.SlaveAdvance>();


        /// <summary>
        /// A null bar is ignored, which keeps any bar and password set earlier; p is passed to
        /// every progress update.
        /// </summary>
        public void _Init_Progress_Bar(ToolKits.Tool_ProgressBar tpb, string p)
        {
            if (tpb != null)
            {
                progressbar = tpb;
                progresspassword = p;
            }
        }

        protected void _updatepb()
        {
            if (progressbar != null)
            {
                progressbar._Update_Progress(progresspassword);
            }
        }

        //############ End Data in manager


        #region IoSetting_base

        public byte _UpdateIoMode(ref bool ret)
        {
            // Defaults to 0 when the command fails or returns nothing.
            byte ioadvance = 0;
            ToolKits.GeLog._LogLog(this.ToString() + "  _UpdateIoMode ");
            TCPCommand.Tcp3803_1 tcpdo = new TCPCommand.Tcp3803_1();
            List<object> result = new List<object>();
            // The ready result is passed into _DoCmd, and ret ends up with the command's outcome
            // for the caller; the NFC link is closed whether or not it worked.
            ret = tcpdo._MakeNfcReady();
            ret = tcpdo._DoCmd(ret, null, result);
            if (ret && result.Count > 0)
            {
                // The first result element is cast to byte, so the command must return a boxed
                // byte in that position.
                ioadvance = (byte)result[0];
            }
            tcpdo._CloseNFC();
            return ioadvance;
        }

        public bool _UpdateTunnel(bool ret)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " base start to update tunnel data by tcp.");
            // Needs both a successful earlier step and a window; without the window there is no
            // dispatcher for the display rebuild, so the method reports failure.
            if (ret && windowSource != null)
            {
                ret = _try_to_read_from_NFC_advance(ret);
                if (ret)
                {
                    _update_data_of_slaves_advance();
                    _refresh_slave_list_success_advance(windowSource);
                }
                else
                {
                    // On a failed read both data lists are emptied and the last-read counts are
                    // set to zero.
                    _refresh_slave_list_error_advance(windowSource);
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " base start to save tunnel data.");
            if (ret)
            {
                // Serializes both lists into the dumps before any write, padding them with blank
                // records as needed.
                _prepare_slave_list_for_writing();
                if (slave_data_dumped_regi != null)
                {
                    ret = _try_to_save_to_NFC(ret);
                    if (ret)
                    {
                        // Rebuilds the registered and not-in-free snapshots from the current lists
                        // once the save has succeeded.
                        _remove_regi_slave_in_free_list_and_so_on();
                    }
                }
            }
            return ret;
        }



        /// <summary>
        /// Moves a free slave at slaveindex into the registered list under channel chnl; an index
        /// at or past the free list's end does nothing.
        /// </summary>
        public void _Regist_Slave(int slaveindex, string chnl)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " base start to try to regist a remote.");
            if (slaveindex < SlaveList_Free.Count)
            {
                MasterSlave.SlaveAdvance slave = SlaveList_Free[slaveindex];
                SlaveList_Free.Remove(SlaveList_Free[slaveindex]);

                // Converts the slave to its registered form, sets the channel and clears the
                // over-number flag, then _Save writes these into its data before the request flag
                // is set.
                slave._ToRegistedAd();
                slave.ChannelPropAd.Prop_Content.Text = chnl;
                slave.Channel_Over_Num = false;
                slave._Save();
                // The registration request flag is cleared first and set again only for a slave
                // that matches none of the registered snapshots from the last read, so a slave
                // already registered on the device is not asked for again.
                slave._ClrRegistReq();
                if (!_check_if_already_registed(slave))
                {
                    slave._SetRegistReq();
                }
                RegistedSlaveList.Add(slave);
                // Keeps the registered list in channel text order after each addition.
                _sort_regist_slave();
            }
        }

        /// <summary>
        /// Removes the registered slave at slaveindex and returns its channel text; an empty string
        /// means nothing was removed, either because the index is past the list's end or because
        /// the user declined.
        /// </summary>
        public string _Free_Slave(int slaveindex)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " base start to try to free a remote.");
            string chnl = "";
            if (slaveindex < RegistedSlaveList.Count)
            {
                MasterSlave.SlaveAdvance slave = RegistedSlaveList[slaveindex];
                // A dummy slave is only dropped; it never goes back to the free list.
                if (slave.IsDummy)
                {
                    chnl = slave.ChannelPropAd.Prop_Content.Text;
                    RegistedSlaveList.Remove(RegistedSlaveList[slaveindex]);
                }
                else if (_check_if_already_registed_but_not_in_free(slave))
                {
                    if (_givemessage_besure_if_already_registed_but_not_in_free())
                    {
                        chnl = slave.ChannelPropAd.Prop_Content.Text;
                        RegistedSlaveList.Remove(RegistedSlaveList[slaveindex]);
                    }
                }
                else
                {
                    chnl = slave.ChannelPropAd.Prop_Content.Text;
                    RegistedSlaveList.Remove(RegistedSlaveList[slaveindex]);

                    // Any other slave goes back to the free list with its channel cleared and its
                    // data saved, and the free list is sorted again.
                    slave._ToFreeAd();
                    slave.ChannelPropAd.Prop_Content.Text = "";
                    slave._Save();
                    SlaveList_Free.Add(slave);

                    _sort_free_slaves();
                }

            }
            return chnl;
        }


        /// <summary>
        /// Shows a localized Yes/No warning and returns true only on Yes; any other result, such as
        /// the window being closed, counts as No.
        /// </summary>
        private bool _givemessage_besure_if_already_registed_but_not_in_free()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _givemessage_besure_if_already_registed_but_not_in_free ");
            bool ret = false;
            System.Windows.MessageBoxButton mbb = System.Windows.MessageBoxButton.YesNo;
            System.Windows.MessageBoxResult mbr = System.Windows.MessageBox.Show(
                LanguageResource.DisplayString.showstr.GetString("rstr_message_regi_no_signal_slave_detected")
                , LanguageResource.DisplayString.showstr.GetString("rstr_title_popwin_warning"), mbb);
            if (mbr == System.Windows.MessageBoxResult.Yes)
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// A slave counts as already registered when, for some snapshot entry, the bytes at index 0
        /// up to Count-2 of that entry's Slave_Data_List all equal the candidate's bytes at the
        /// same indices. The last byte is not compared. For example, with 24-byte lists, indices 0
        /// to 22 are compared.
        /// </summary>
        private bool _check_if_already_registed(MasterSlave.SlaveAdvance slave)
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _check_if_already_registed ");
            bool is_already_regi = false;
            foreach (var rs in slaves_in_regi_list)
            {
                bool slave_is_this_slave = true;
                // Every index is checked even after a mismatch; the flag only goes from true to
                // false.
                for (int i = 0; i <= rs.Slave_Data_List.Count - 2; i++)
                {
                    if (rs.Slave_Data_List[i] != slave.Slave_Data_List[i])
                    {
                        slave_is_this_slave = false;
                    }
                }
                if (slave_is_this_slave)
                {
                    is_already_regi = true;
                    break;
                }
            }
            return is_already_regi;
        }
        /// <summary>
        /// Matches by SlaveId_Dec_AD against the not-in-free snapshots and scans the whole list;
        /// several matches still give true.
        /// </summary>
        private bool _check_if_already_registed_but_not_in_free(MasterSlave.SlaveAdvance slave)
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _check_if_already_registed_but_not_in_free ");
            bool is_already_regi_but_not_in_free = false;
            foreach (var rs in slaves_in_regi_but_not_in_free_list)
            {
                if (rs.SlaveId_Dec_AD == slave.SlaveId_Dec_AD)
                {
                    is_already_regi_but_not_in_free = true;
                }
            }
            return is_already_regi_but_not_in_free;

        }


        private bool _try_to_read_from_NFC_advance(bool ret)
        {
            // Passes the current progress bar to the adapter and clears its last error, so the
            // status read afterwards belongs to this read alone.
            adapter_tunnel_slave_advance._Init_Progress_Bar(this.progressbar, this.progresspassword);
            adapter_tunnel_slave_advance._Clear_Error();
            ret = _read_from_nfc_tunnel_advance();
            return ret;
        }


        private bool _read_from_nfc_tunnel_advance()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _read_from_nfc_tunnel ");
            //dump reading
            bool ret = adapter_tunnel_slave_advance._Update_Tunnel_Data();
            last_nfc_status = adapter_tunnel_slave_advance.Error_Status;
            this._give_message((int)last_nfc_status);
            return ret;
        }

        /// <summary>
        /// Order matters: build both lists from the new dumps, drop free duplicates of registered
        /// slaves, sort, then record the counts that later saves pad up to.
        /// </summary>
        private void _update_data_of_slaves_advance()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _update_display_of_slaves ");
            slave_data_dumped_regi = adapter_tunnel_slave_advance._Give_SlvData_Registed();
            slave_data_dumped_free = adapter_tunnel_slave_advance._Give_SlvData_Free();
            _update_display_of_slaves_regi();
            _update_display_of_slaves_free();
            _remove_regi_slave_in_free_list_and_so_on();
            _sort_regist_slave();
            _sort_free_slaves();
            last_slvnum_updated_regi = RegistedSlaveList.Count;
            last_slvnum_updated_free = SlaveList_Free.Count;

        }



        private void _update_display_of_slaves_regi()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _update_display_of_slaves_regi ");
            // Cleared before parsing, so a read always replaces the registered list and never
            // merges into it.
            RegistedSlaveList.Clear();
            // 切出区块并显示
            try
            {
                foreach (var sd in slave_data_dumped_regi)
                {
                    MasterSlave.SlaveAdvance mss = new MasterSlave.SlaveAdvance();
                    foreach (var d in sd)
                    {
                        mss.Slave_Data_List.Add(d);
                    }
                    mss.If_Free = false;
                    // Each slave is told the current unit id before _Update parses its bytes.
                    mss.NowMasterId = UnitId;
                    mss._Update();
                    //####SPECIAL Section Start
                    //对是否错误进行判断
                    if (mss.Slave_Data_List[APP_WANTS_USE_ONE_BYTE_TO_SAVE_FLAG_COLLECTION] == 1)
                    {
                        mss.IfRegiFailed = true;
                    }
                    //####SPECIAL Section  End. 
                    RegistedSlaveList.Add(mss);
                }
            }
            catch (Exception ext)
            {
                ToolKits.GeLog._LogLog(ext);
            }

        }

        private void _update_display_of_slaves_free()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _update_display_of_slaves_free ");
            // Same parsing as the registered area, but slaves are marked free and no failure flag
            // is read.
            SlaveList_Free.Clear();
            // 切出区块并显示

            try
            {
                foreach (var sd in slave_data_dumped_free)
                {
                    MasterSlave.SlaveAdvance mss = new MasterSlave.SlaveAdvance();
                    foreach (var d in sd)
                    {
                        mss.Slave_Data_List.Add(d);
                    }
                    mss.If_Free = true;
                    mss.NowMasterId = UnitId;
                    mss._Update();
                    SlaveList_Free.Add(mss);
                }
            }
            catch (Exception ext)
            {
                ToolKits.GeLog._LogLog(ext);
            }
        }
        private void _remove_regi_slave_in_free_list_and_so_on()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _remove_regi_slave_in_free_list_and_so_on ");

            // Both snapshots are rebuilt from scratch on each call, so they always reflect the
            // lists as they are at this moment.
            slaves_in_regi_list.Clear();
            slaves_in_regi_but_not_in_free_list.Clear();

            List<MasterSlave.SlaveAdvance> frees_to_remove = new List<MasterSlave.SlaveAdvance>();
            // A registered unit is matched to free units by the slave id text in MemberList[4];
            // every free unit sharing that text is dropped from the free list, and a registered
            // unit with no such match is recorded as registered but not seen in the free list.
            foreach (var regi_slave in RegistedSlaveList)
            {
                Props.Prop_Text_Tunnel regi_slave_channel_pt = (Props.Prop_Text_Tunnel)regi_slave.MemberList[4];
                var regi_slave_channel = regi_slave_channel_pt.Prop_Content.Text;
                bool is_its_in_free = false;

                foreach (var free_slave in SlaveList_Free)
                {
                    Props.Prop_Text_Tunnel free_slave_channel_pt = (Props.Prop_Text_Tunnel)free_slave.MemberList[4];
                    if (regi_slave_channel == free_slave_channel_pt.Prop_Content.Text)
                    {
                        // Matches are collected and removed after the loops, because removing from
                        // SlaveList_Free while it is being enumerated would throw.
                        frees_to_remove.Add(free_slave);
                        is_its_in_free = true;
                    }
                }

                if (!is_its_in_free)
                {
                    // Snapshots are new SlaveAdvance objects holding a copy of
                    // Collection_Data_List, so later edits to the live slaves do not change them.
                    slaves_in_regi_but_not_in_free_list.Add(new MasterSlave.SlaveAdvance() { Collection_Data_List = new List<byte>(regi_slave.Collection_Data_List) });
                }

                slaves_in_regi_list.Add(new MasterSlave.SlaveAdvance() { Collection_Data_List = new List<byte>(regi_slave.Collection_Data_List) });
            }

            foreach (var freeslave in frees_to_remove)
            {
                SlaveList_Free.Remove(freeslave);
            }
        }

        /// <summary>
        /// Signature used to pass _update_display_of_slaves_advance to Dispatcher.Invoke.
        /// </summary>
        private delegate void Updata_Display_Of_Slaves_Handler();
        private void _sort_regist_slave()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _sort_regist_slave ");
            // The list is copied before sorting because OrderBy is lazy; without the copy, the
            // Clear below would empty the source before the sorted sequence was read. OrderBy is
            // stable, so slaves with equal channel text keep their current order.
            List<MasterSlave.SlaveAdvance> f = RegistedSlaveList.ToList();
            IEnumerable<MasterSlave.SlaveAdvance> sorted = f.OrderBy(a => a.ChannelPropAd.Prop_Content.Text);
            RegistedSlaveList.Clear();
            foreach (var srd in sorted)
            {
                RegistedSlaveList.Add(srd);
            }
        }
        private void _sort_free_slaves()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _sort_free_slaves ");
            // Same copy-sort-refill as the registered list, keyed on channel text.
            List<MasterSlave.SlaveAdvance> f = SlaveList_Free.ToList();
            IEnumerable<MasterSlave.SlaveAdvance> sorted = f.OrderBy(a => a.ChannelPropAd.Prop_Content.Text);
            SlaveList_Free.Clear();
            foreach (var srd in sorted)
            {
                SlaveList_Free.Add(srd);
            }
        }


        private void _refresh_slave_list_success_advance(System.Windows.Window wd)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " try to update remote display after NFC success.");
            // Invoke runs the rebuild synchronously on the window's UI thread, where WPF requires
            // collections bound to controls to be changed; this call returns only after the
            // rebuild has finished.
            wd.Dispatcher.Invoke(new Updata_Display_Of_Slaves_Handler(_update_display_of_slaves_advance));
        }

        private void _update_display_of_slaves_advance()
        {
            ToolKits.GeLog._LogLog(this.ToString() + " base start to update tunnel data.");
            RegistedSlaveAdvanceList.Clear();
            FreeSlaveAdvanceList.Clear();
            InputsizeList.Clear();
            OutputsizeList.Clear();
            if (RegistedSlaveList.Count > 0)
            {
                foreach (var s in RegistedSlaveList)
                {
                    // A registered slave whose tag equals the localized "please update" string is
                    // shown with tag "-"; every other field is copied the same way in both
                    // branches.
                    if (s.TagAd == LanguageResource.DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"))
                    {
                        RegistedSlaveAdvanceList.Add(new IoAdvance()
                                {
                                    CH = s.ChannelText,
                                    SLAVEPID = s.UnitIdAd,
                                    REGIINPUTSIZE = s.InputSizeAd,
                                    REGIOUTPUTSIZE = s.OutputSizeAd,
                                    BASEPID = s.RegistedMasterIdAd,
                                    REGISTATUS = s.IfRegisted,
                                    TAG = "-",
                                });
                    }
                    else
                    {
                        RegistedSlaveAdvanceList.Add(new IoAdvance()
                                {
                                    CH = s.ChannelText,
                                    SLAVEPID = s.UnitIdAd,
                                    REGIINPUTSIZE = s.InputSizeAd,
                                    REGIOUTPUTSIZE = s.OutputSizeAd,
                                    BASEPID = s.RegistedMasterIdAd,
                                    REGISTATUS = s.IfRegisted,
                                    TAG = s.TagAd,
                                });
                    }
                }
            }
            if (SlaveList_Free.Count > 0)
            {
                foreach (var s in SlaveList_Free)
                {
                    // Sizes go up in steps of 2 from min to max, inclusive; for example min 2 and
                    // max 8 add 2, 4, 6 and 8. Values are appended for each free slave, so the
                    // same size can appear more than once.
                    for (int i = s.InputMinSize; i <= s.InputMaxSize; i += 2)
                    {
                        InputsizeList.Add(i);
                    }
                    for (int i = s.OutputMinSize; i <= s.OutputMaxSize; i += 2)
                    {
                        OutputsizeList.Add(i);
                    }
                    // Free entries fill the FREE size fields, while registered entries fill the
                    // REGI ones.
                    FreeSlaveAdvanceList.Add(new IoAdvance()
                        {
                            CH = s.ChannelText,
                            SLAVEPID = s.UnitIdAd,
                            FREEINPUTSIZE = s.InputSizeAd,
                            FREEOUTPUTSIZE = s.OutputSizeAd,
                            BASEPID = s.RegistedMasterIdAd,
                            REGISTATUS = s.IfRegisted,
                            TAG = s.TagAd,
                        });
                }
            }
        }

        private void _refresh_slave_list_error_advance(System.Windows.Window wd)
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _clear_display_of_slaves ");
            // Clears only the data lists and sets the last-read counts to 0, so the next save adds
            // no padding; the observable lists keep their earlier contents.
            SlaveList_Free.Clear();
            RegistedSlaveList.Clear();
            last_slvnum_updated_regi = RegistedSlaveList.Count;
            last_slvnum_updated_free = SlaveList_Free.Count;
        }

        private void _prepare_slave_list_for_writing()
        {
            _prepare_regi_data_list_for_write();
            _prepare_free_data_list_for_write();
        }

        private bool _try_to_save_to_NFC(bool ret)
        {
            // Gives the adapter the progress bar and clears its error, as the read path does, so
            // Error_Status reflects only this save.
            adapter_tunnel_slave_advance._Init_Progress_Bar(this.progressbar, this.progresspassword);
            adapter_tunnel_slave_advance._Clear_Error();
            ret = _save_to_nfc_tunnel();
            return ret;
        }



        private void _prepare_regi_data_list_for_write()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _prepare_regi_data_list_for_write ", ToolKits.GeLog.LogLevels.KeyDebugLog);
            // The dump is rebuilt from the current registered list, with _Save called on each
            // slave so its byte list holds the latest edits.
            slave_data_dumped_regi.Clear();
            // for data save
            // save new data
            foreach (MasterSlave.SlaveAdvance s in RegistedSlaveList)
            {
                s._Save();
                slave_data_dumped_regi.Add(s.Slave_Data_List);
            }

            // Pads with blank records up to the count from the last read. For example, 5 slaves
            // read and 3 remaining give 3 real records followed by 2 blank records of
            // NUM_OF_SLAVE_BYTE_REGI bytes.
            for (int i = slave_data_dumped_regi.Count; i < last_slvnum_updated_regi; i++)
            {
                slave_data_dumped_regi.Add(new MasterSlave.SlaveAdvance(NUM_OF_SLAVE_BYTE_REGI).Slave_Data_List);
            }
        }

        private void _prepare_free_data_list_for_write()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _prepare_free_data_list_for_write ", ToolKits.GeLog.LogLevels.KeyDebugLog);
            slave_data_dumped_free.Clear();
            // for data save
            // save new data
            foreach (MasterSlave.SlaveAdvance s in SlaveList_Free)
            {
                s._Save();
                slave_data_dumped_free.Add(s.Slave_Data_List);
            }

            // Same padding for the free area, using NUM_OF_SLAVE_BYTE_FREE-byte blank records up
            // to last_slvnum_updated_free.
            for (int i = slave_data_dumped_free.Count; i < last_slvnum_updated_free; i++)
            {
                slave_data_dumped_free.Add(new MasterSlave.SlaveAdvance(NUM_OF_SLAVE_BYTE_FREE).Slave_Data_List);
            }
        }

        /// <summary>
        /// Rebuilds both observable lists from the given registered list and the current free list,
        /// with every tag shown as "-". When regilist is empty, both lists are left empty,
        /// including the free one.
        /// </summary>
        public void _Insert_Display_Dummy_Slave(bool ret, List<MasterSlave.SlaveAdvance> regilist)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " base start to _Insert_Dummy_Slave.");

            RegistedSlaveAdvanceList.Clear();
            FreeSlaveAdvanceList.Clear();

            if (regilist.Count > 0)
            {
                foreach (var s in regilist)
                {
                    RegistedSlaveAdvanceList.Add(new IoAdvance()
                    {
                        CH = s.ChannelText,
                        SLAVEPID = s.UnitIdAd,
                        REGIINPUTSIZE = s.InputSizeAd,
                        REGIOUTPUTSIZE = s.OutputSizeAd,
                        BASEPID = s.RegistedMasterIdAd,
                        REGISTATUS = s.IfRegisted,
                        TAG = "-",
                    });
                }
                foreach (var s in SlaveList_Free)
                {
                    FreeSlaveAdvanceList.Add(new IoAdvance()
                    {
                        CH = s.ChannelText,
                        SLAVEPID = s.UnitIdAd,
                        FREEINPUTSIZE = s.InputSizeAd,
                        FREEOUTPUTSIZE = s.OutputSizeAd,
                        BASEPID = s.RegistedMasterIdAd,
                        REGISTATUS = s.IfRegisted,
                        TAG = "-",
                    });
                }
            }
        }

        /// <summary>
        /// Builds a slave from the given input and output sizes and registers it under chnl through
        /// the same steps as _Regist_Slave. The slave is first parsed as free for the current unit,
        /// and then converted to its registered form.
        /// </summary>
        public void _Insert_Dummy_Slave(int innum, int outnum, string chnl)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " base start to try to regist a remote.");
            //for debuging
            MasterSlave.SlaveAdvance dummyslave = new MasterSlave.SlaveAdvance(innum, outnum);
            dummyslave.If_Free = true;
            dummyslave.NowMasterId = UnitId;
            dummyslave._Update();
            dummyslave._ToRegistedAd();
            dummyslave.ChannelPropAd.Prop_Content.Text = chnl;
            dummyslave.Channel_Over_Num = false;
            dummyslave._Save();
            dummyslave._ClrRegistReq();
            if (!_check_if_already_registed(dummyslave))
            {
                dummyslave._SetRegistReq();
            }
            RegistedSlaveList.Add(dummyslave);
            _sort_regist_slave();
        }

        /// <summary>
        /// The parameters hide the fields of the same names, so the passed lists are projected, not
        /// this object's own data lists.
        /// </summary>
        public void _Transfer_To_Advance_Regi(List<MasterSlave.SlaveAdvance> RegistedSlaveList, List<MasterSlave.SlaveAdvance> SlaveList_Free)
        {
            RegistedSlaveAdvanceList.Clear();
            FreeSlaveAdvanceList.Clear();
            foreach (var s in RegistedSlaveList)
            {
                RegistedSlaveAdvanceList.Add(new IoAdvance()
                {
                    CH = s.ChannelText,
                    SLAVEPID = s.UnitIdAd,
                    REGIINPUTSIZE = s.InputSizeAd,
                    REGIOUTPUTSIZE = s.OutputSizeAd,
                    BASEPID = s.RegistedMasterIdAd,
                    REGISTATUS = s.IfRegisted,
                    TAG = s.TagAd,
                });
            }
            foreach (var s in SlaveList_Free)
            {
                FreeSlaveAdvanceList.Add(new IoAdvance()
                {
                    CH = s.ChannelText,
                    SLAVEPID = s.UnitIdAd,
                    FREEINPUTSIZE = s.InputSizeAd,
                    FREEOUTPUTSIZE = s.OutputSizeAd,
                    BASEPID = s.RegistedMasterIdAd,
                    REGISTATUS = s.IfRegisted,
                    TAG = s.TagAd,
                });
            }
        }

        private bool _save_to_nfc_tunnel()
        {
            ToolKits.GeLog._LogLog(this.ToString() + "  _save_to_nfc_tunnel ");
            // Only the registered dump goes to the adapter, together with the number of real
            // registered slaves, which excludes the padding.
            bool ret = adapter_tunnel_slave_advance._Save_Tunnel_Data(slave_data_dumped_regi, RegistedSlaveList.Count, 0);   // base don't need write master id when IO mode is master
            last_nfc_status = adapter_tunnel_slave_advance.Error_Status;
            // Reads back only when the save reports success or a missing-signal status; the read
            // replaces both data lists and refreshes the display.
            if (last_nfc_status == DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusOK || last_nfc_status == DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusMissingSignal)
            {
                bool isok = _read_from_nfc_tunnel_advance();
                if (isok)
                {
                    _update_data_of_slaves_advance();
                    _refresh_slave_list_success_advance(this.windowSource);
                }
                else
                {
                    _refresh_slave_list_error_advance(this.windowSource);
                }
                // The non-short-circuit & makes the result true only if both the save and the
                // read-back succeeded.
                ret = ret & isok;
            }
            // The read-back also shows its own status, so this call runs after it and leaves the
            // save's status as the final title.
            _give_message((int)last_nfc_status);
            return ret;
        }

        private int i = 0;

        /// <summary>
        /// Status 0 shows nothing. Any other code indexes Error_Infomation and sets the progress
        /// title in yellow for a missing signal and in red for everything else. Any exception here,
        /// for example when no progress bar has been set, is only logged.
        /// </summary>
        private void _give_message(int sn)
        {
            if (sn != 0)
            {
                try
                {
                    if (sn == (int)DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusMissingSignal)
                    {
                        progressbar._Update_Title(DataAdapter.DataAdapter_NFC.Error_Infomation[sn], Color.FromRgb(255, 255, 0));
                    }
                    else
                    {
                        progressbar._Update_Title(DataAdapter.DataAdapter_NFC.Error_Infomation[sn], Color.FromRgb(255, 0, 0));
                    }
                }
                catch (Exception)
                {
                    ToolKits.GeLog._LogLog(this.ToString() + "give message failed");
                }
            }
        }
        #endregion
    }
}
