/*
 * Reads the I/O image of a connected unit over a command channel and shows it as rows in two list
 * views, one for inputs and one for outputs. A refresh runs _tab2updateDo, which checks the link
 * and clears the store for the selected tab (master_input or master_output). It then runs
 * Get_IO_ALL in a fixed order (mode and offsets, system and diagnostic sizes, the unit's own
 * bytes, then each registered slave's bytes for a master) and rebuilds ObservableObj_in or
 * ObservableObj_out. Double-clicking a row maps it back to its address and WSC, checks the unit ID
 * and slot range against the device again, and opens an edit window. Enforce mode is switched by
 * commands and mirrored in the nested EnforceManager, whose flag decides whether output values are
 * shown or masked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Quabelix.Props;
using System.Collections.ObjectModel;
using Quabelix.Tabs;
using Quabelix.MasterSlave;
using Quabelix.AddCommand;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;
using System.Security.Policy;
using System.Windows.Controls;
using System.ComponentModel;

namespace Quabelix {
    /// <summary>
    /// IO Block
    /// </summary>
    public class ModuleTab2 : BasicDef.ICanGiveMessageBox, IDisposable {
        /// <summary>
        /// Main window whose controls (list_test1, list_test2, io_tab_control, the enforce check
        /// boxes, tab_com) are read and written directly here. The constructor sets it once.
        /// </summary>
        private QUABELIX_MainWindow mWindow;

        public ObservableCollection<object> ObservableObj;

        #region 輔助類別
        /// <summary>
        /// One row of either list view. Each property setter raises PropertyChanged with its own
        /// name, so a row changed after it was added still refreshes its bound cells, as
        /// Enforce_Mode_Change relies on when it masks output rows.
        /// </summary>
        public class io_row : INotifyPropertyChanged {
            /// <summary>
            /// Every backing field except wsc is public. Assigning one of them directly skips
            /// PropertyChanged, so bound rows update only through the properties.
            /// </summary>
            public int add;
            private string wsc;
            public string pid;
            public string data_byte;
            public string data_bit;
            public string ds;

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises the event only when something has subscribed. The null check avoids a
            /// NullReferenceException for rows that are not bound yet.
            /// </summary>
            public void OnPropertyChanged(string prop) {
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
                }
            }
            /// <summary>
            /// Running row address set by Make_Input_View or Make_Output_View. get_add_wsc reads it
            /// back to find the byte that a selected row stands for.
            /// </summary>
            public int ADD {
                get { return this.add; }
                set { this.add = value; OnPropertyChanged("ADD"); }
            }
            /// <summary>
            /// Holds "--" for the unit's own rows and channel text for slave rows. get_add_wsc
            /// turns "--" into 0 and parses anything else as a number.
            /// </summary>
            public string WSC {
                get { return this.wsc; }
                set { this.wsc = value; OnPropertyChanged("WSC"); }
            }
            public string PID {
                get { return this.pid; }
                set { this.pid = value; OnPropertyChanged("PID"); }
            }
            public string DATA_BYTE {
                get { return this.data_byte; }
                set { this.data_byte = value; OnPropertyChanged("DATA_BYTE"); }
            }
            public string DATA_BIT {
                get { return this.data_bit; }
                set { this.data_bit = value; OnPropertyChanged("DATA_BIT"); }
            }
            public string DS {
                get { return this.ds; }
                set { this.ds = value; OnPropertyChanged("DS"); }
            }

            /// <summary>
            /// Parameterless so the views can build rows with object initializers.
            /// </summary>
            public io_row() { }
        }


        #endregion

        #region 訊息列舉

        /// <summary>
        /// Members take the integers 0 to 19 in declaration order, and _GiveMessage switches on
        /// that integer. Inserting or reordering members therefore changes which text appears; for
        /// example NeedReset is 1, Not_Connected is 2 and noadmin_enforce is 3. A member's name is
        /// not always its resource key: noadmin_enforce shows "rstr_tab2_encanadmin", and both 9
        /// and 10 show "rstr_tab2_plzrfresh".
        /// </summary>
        public enum MessageTypes : int {
            rstr_tab2_erronread=0,
            NeedReset, Not_Connected,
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
            tab2_enforcemodechange_ok,
            tab2_enforcemodechange_failed,
            rstr_message_tab2_slvlost,
            no_power,


        }
        /// <summary>
        /// Logs the call and restores the arrow cursor, so a wait cursor set by a refresh or double
        /// click does not stay over the modal box. It then shows the localized text for the code.
        /// An integer with no matching case shows nothing, but the cursor is still reset.
        /// </summary>
        public void _GiveMessage(int sn) {
            GeLog._LogLog(ToString()+"  _Give_Message ");
            MouseWithTimeOut.SetCursor(Cursors.Arrow);

            switch (sn) {
                case 1: //未掃描
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tree_reseted"));
                    break;
                case 2:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_err_connect"));
                    break;
                case 3:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_encanadmin"));
                    break;
                case 0://讀取資料錯誤，請重新讀取
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erronread"));
                    break;
                case 4: //管道配置發生錯誤，請參照警告指示
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erronchnl"));
                    break;
                case 5://資料點錯誤
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erroninputpts"));
                    break;
                case 6://系統錯誤，請參照警告指示
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_error"));
                    break;
                case 7:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_syserr"));
                    break;
                case 8:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_errfindslv"));
                    break;
                case 9:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_plzrfresh"));
                    break;
                case 10://Please Refresh After WIRM is Changed
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_plzrfresh"));
                    break;
                case 11:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_thisisdiag"));
                    break;
                case 12://已超過範圍
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_norealslotat"));
                    break;
                case 13://此項目無法監視
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_itisdummy"));
                    break;
                case 14://請先讀取模組資料
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_refreshfirst"));
                    break;
                case 15:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_diffmodule"));
                    break;
                case 16:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tab2_enforcemodechange_ok"));
                    break;
                case 17:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tab2_enforcemodechange_failed"));
                    break;
                case 18:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tab2_slvlost"));
                    break;
                case 19:  //no_power

                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_retry_24v"));
                    break;

            }//switch_end
        }
        /// <summary>
        /// Typed entry point that casts the enum member to its integer and shows it at once, with
        /// no latch.
        /// </summary>
        public void _Give_Message(MessageTypes mt) {
            _GiveMessage((int)mt);
        }
        /// <summary>
        /// Latch for _Give_Message2. Once it is true, every later _Give_Message2 call is silent
        /// until something outside these methods sets it back to false.
        /// </summary>
        public bool messageGiven = false;
        /// <summary>
        /// Shows a message only while the latch is clear, then sets it. The validation chain of a
        /// double click uses it so that one failure shows at most one box.
        /// </summary>
        private void _Give_Message2(MessageTypes messagesn) {
            if (!messageGiven) {
                messageGiven = true;
                _Give_Message(messagesn);
            }
        }
        #endregion

        #region MutiBoolCheck



        /// <summary>
        /// Asks the user to confirm entering or leaving enforce mode, depending on the
        /// EnforceManager flag, with No as the default button. On Yes it sends the set-mode command
        /// and reads the mode back. master_output.if_master picks the command pair, so it depends
        /// on what the last output refresh found. Each _DoCmd receives the previous result, so one
        /// failed step carries false forward. The change counts only if the read-back mode agrees
        /// with the request.
        /// </summary>
        private void Enforce_Mode_Change() {
            int enforce = 0;

            MessageBoxResult result = MessageBoxResult.No;
            // A clear flag means the unit is taken to be in normal mode, so the dialog offers to
            // enter (enforce 1). Otherwise it offers to leave (enforce 0).
            if (mEnforceManager._CheckIfEnforceOff()) {
                result = MessageBox.Show(DisplayString.showstr.GetString("rstr_message_enterenforce"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                enforce = 1;
            } else {
                result = MessageBox.Show(DisplayString.showstr.GetString("rstr_message_leaveenforce"), DisplayString.showstr.GetString("rstr_title_popwin_alert"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                enforce = 0;
            }
            if (result == MessageBoxResult.Yes) {
                bool _result = false;
                List<object> rstaSystemMode = new List<object>();

                if (master_output.if_master) {
                    Cmd1_19 _cmd1_19 = new Cmd1_19();
                    // _MakeNfcReady opens the channel, and its result gates the write that
                    // follows.
                    _result = _cmd1_19._MakeNfcReady();
                    _result = _cmd1_19._DoCmd(_result, new List<object> { enforce }, null);
                    Cmd1_18 _cmd1_18 = new Cmd1_18();
                    // Reads the system mode text into rstaSystemMode[0] so the change can be
                    // confirmed.
                    _result = _cmd1_18._DoCmd(_result, null, rstaSystemMode);
                }
                else {
                    Cmd3_25 _cmd3_25 = new Cmd3_25();
                    _result = _cmd3_25._MakeNfcReady();
                    _result = _cmd3_25._DoCmd(_result, new List<object> { enforce }, null);
                    Cmd3_24 _cmd3_24 = new Cmd3_24();
                    _result = _cmd3_24._DoCmd(_result, null, rstaSystemMode);
                }
                if (_result) {
                    // Only a contradicting read-back fails the change: entering that still reads
                    // "normal mode", or leaving that still reads "enforce mode". Any other text
                    // counts as success. The list is read only when every command succeeded.
                    // Example: enforce 1 with read-back "normal mode" leads to message 17.
                    if ((enforce == 1) & (rstaSystemMode[0].ToString() == "normal mode")) {
                        _result = false;
                    }
                    else if ((enforce == 0) & (rstaSystemMode[0].ToString() == "enforce mode")) {
                        _result = false;
                    }
                    else {
                    }
                }

                if (_result) {
                    _Give_Message(MessageTypes.tab2_enforcemodechange_ok);
                    if (enforce == 1) {
                        //進入強制Dummy Enforce Mode
                        mEnforceManager._makeEnforceTextOn();
                        //模式選擇器右下的模式為Enforce

                        foreach (io_row _o in ObservableObj_out) {
                            _o.DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na");
                            _o.DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na");
                        }

                    }
                    else if (enforce == 0) {
                        //離開強制模式
                        mEnforceManager._makeEnforceTextOff();
                        //模式選擇器右下的模式為Normal
                    }

                    // Toggles rather than assigns, so this check box ends opposite to its state
                    // before the dialog.
                    mWindow.checkboxEnforceMode.IsChecked = !mWindow.checkboxEnforceMode.IsChecked;
                }
                else {
                    _Give_Message(MessageTypes.tab2_enforcemodechange_failed);
                }

            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Works only when result is true. It adds up the InNum (inputs) or OutNum (outputs) of
        /// every registered slave and asks the master for that many points in one request, Cmd1_13
        /// or Cmd1_14. The whole flat reply then goes to each SlaveForTab2EvtaTro, whose
        /// get_io_data takes its own part using MasterMaxSlaveNum. Example: slaves with InNum "4"
        /// and "2" give one request for 6 points.
        /// </summary>
        private static bool Get_Slave_IO(bool in_out, MasterForTab2EvtaTro master_io, bool result) {
            if (result) {
                if (in_out) {
                    List<object> input_point_all_back = new List<object>();
                    int port = 0;
                    foreach (Slave item in master_io.RegistedSlaveList) {
                        port += Convert.ToInt16(item.InNum);

                    }
                    result = new Cmd1_13()._DoCmd(true, new List<object> { port }, input_point_all_back);
                    if (result) {

                        foreach (SlaveForTab2EvtaTro item in master_io.RegistedSlaveList_New) {
                            // The [0] index is reached only inside the loop, so an empty
                            // RegistedSlaveList never reads it.
                            item.get_io_data(input_point_all_back, master_io.MasterMaxSlaveNum, in_out, master_io.RegistedSlaveList_New[0].TheSlave);

                        }
                    }

                }
                else {
                    List<object> output_point_all_back = new List<object>();
                    int port = 0;
                    foreach (Slave item in master_io.RegistedSlaveList) {
                        port += Convert.ToInt16(item.OutNum);

                    }

                    result = new Cmd1_14()._DoCmd(true, new List<object> { port }, output_point_all_back);
                    if (result) {
                        foreach (SlaveForTab2EvtaTro item in master_io.RegistedSlaveList_New) {
                            item.get_io_data(output_point_all_back, master_io.MasterMaxSlaveNum, in_out, master_io.RegistedSlaveList_New[0].TheSlave);
                        }
                    }


                }
            }

            return result;
        }

        /// <summary>
        /// Reads how many output bytes the label shows into master_output_size. Cmd1_29 supplies
        /// the byte count to request from Cmd1_12. getByteOrder on channel 0 decides whether the
        /// bytes are reordered slot by slot or used as received. Finally the bytes go into
        /// output_data, padded with zeros up to the label's count.
        /// </summary>
        private bool Get_Self_Out(MasterForTab2EvtaTro master_io, bool result) {
            result = int.TryParse(master_io.InfoForTDI.OutNum.Content.ToString(), out master_io.master_output_size);
            Cmd1_29 _cmd1_29 = new Cmd1_29();
            List<object> _rstObj4 = new List<object>();
            result = _cmd1_29._DoCmd(result, null, _rstObj4);
            if (result) {
                // The cast unboxes, so the first reply item must be a boxed byte; any other boxed
                // type throws InvalidCastException.
                int _num = (byte)_rstObj4[0];
                Cmd1_12 _cmd1_12 = new Cmd1_12();
                List<object> _rstObj3 = new List<object>();
                result = _cmd1_12._DoCmd(true, new List<object> { _num }, _rstObj3);
                bool byteOrder = getByteOrder(result, 0);
                List<object> data_new = new List<object>();
                if (byteOrder) {
                    this.makeDataByOrderOut(_rstObj3, ref data_new, 0);
                } else {
                    data_new = _rstObj3;
                }

                if (result) {
                    //master_Block
                    try {
                        for (int j = 0; j < data_new.Count; j++) {
                            // A conversion failure is caught and logged. output_data then stays
                            // partly filled while result remains true.
                            master_io.output_data.Add(Convert.ToByte(data_new[j]));
                        }

                        // Padding starts at the raw reply length. Example: label 8 and a reply of
                        // 6 bytes append 2 zero bytes, giving the view 8 values.
                        for (int j = _rstObj3.Count; j < master_io.master_output_size; j++) {
                            master_io.output_data.Add(0x00);
                        }


                    }
                    catch (Exception e) {
                        GeLog._LogLog(e);
                    }
                } else {
                    DebugKits._DummyMethod();
                }

            }
            return result;
        }

        /// <summary>
        /// The input counterpart of Get_Self_Out. Cmd1_28 gives the byte count, Cmd1_11 reads the
        /// bytes, and makeDataByOrderIn reorders them. The results fill input_data, padded with
        /// zeros up to master_input_size from the InNum label. A failed read shows the erronread
        /// message. A failed count read only returns false.
        /// </summary>
        private bool Get_Self_In(MasterForTab2EvtaTro master_io, bool result) {
            result = int.TryParse(master_io.InfoForTDI.InNum.Content.ToString(), out master_io.master_input_size); //取得輸入點數

            Cmd1_28 _cmd1_28 = new Cmd1_28();
            List<object> _rstObj4 = new List<object>();
            bool slotsOk = _cmd1_28._DoCmd(result, null, _rstObj4);
            if (slotsOk) {
                int _num = (byte)_rstObj4[0];


                Cmd1_11 _cmd1_11 = new Cmd1_11();
                List<object> _rstObj3 = new List<object>();
                result = _cmd1_11._DoCmd(result, new List<object> { _num }, _rstObj3);
                bool byteOrder = getByteOrder(result, 0);
                List<object> data_new = new List<object>();
                if (byteOrder) {
                    this.makeDataByOrderIn(_rstObj3, ref data_new, 0);
                } else {
                    data_new = _rstObj3;
                }
                if (result) {

                    //master_Block
                    //計算offset，無此需要

                    //master_Block
                    try {
                        for (int j = 0; j < data_new.Count; j++) {

                            master_io.input_data.Add(Convert.ToByte(data_new[j]));
                        }

                        for (int j = _rstObj3.Count; j < master_io.master_input_size; j++) {
                            master_io.input_data.Add(0x00);
                        }
                    }
                    catch (Exception e) {
                        GeLog._LogLog(e);
                    }

                }
                else {
                    DebugKits._DummyMethod();
                    _Give_Message(MessageTypes.rstr_tab2_erronread);
                }
            } else {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the input bytes slot by slot. GetSlotNum gives the slot count, and _GetIoSize
        /// returns each slot's key in item 0 and a packed size in item 1, whose high nibble is the
        /// input byte count. Keys 32 to 37 have their bytes swapped in pairs; other keys are copied
        /// unchanged. The loop stops at the first slot whose reply has fewer than two items.
        /// Example: item 1 is 0x42 and the key is 33, so 4 bytes are taken, the order is 1,0,3,2,
        /// and index moves to 4.
        /// </summary>
        private void makeDataByOrderIn(List<object> data, ref List<object> data_new, int channel) {
            int num = 0;
            bool getNumResult = GetSlotNum(ref num, channel);
            if (num == 0) {
                return;
            }
            int index = 0;
            for (int i = 0; i < num; i++) {
                List<object> result = new List<object>();
                _GetIoSize(channel, i, result);
                int slotInputNum = 0;
                if (result.Count > 1) {
                    // Items are unboxed as int here, so the size reply must carry boxed ints. For
                    // 0x42, shifting right by 4 gives 4.
                    slotInputNum = ((int)result[1]) >> 4;
                } else {
                    break;
                }

                if (slotInputNum > 0) {
                    int key = (int)result[0];
                    if ((key >= 32) && (key <= 37)) {
                        for (int j = index; j < index + slotInputNum; j++) {
                            data_new.Add(data[j + 1]);
                            data_new.Add(data[j]);
                            j++;
                        }
                    } else {
                        for (int j = index; j < index + slotInputNum; j++) {
                            data_new.Add(data[j]);
                        }
                    }
                    index += slotInputNum;
                }
            }
        }

        /// <summary>
        /// Same walk as makeDataByOrderIn, but the output byte count is the low nibble of the
        /// packed size. Example: 0x42 &amp; 0x0f gives 2 output bytes for that slot.
        /// </summary>
        private void makeDataByOrderOut(List<object> data, ref List<object> data_new, int channel) {
            int num = 0;
            bool getNumResult = GetSlotNum(ref num, channel);
            if (num == 0) {
                return;
            }
            int index = 0;
            for (int i = 0; i < num; i++) {
                List<object> result = new List<object>();
                _GetIoSize(channel, i, result);
                int slotOutputNum = 0;
                if (result.Count > 1) {
                    slotOutputNum = ((int)result[1]) & 0x0f;
                } else {
                    break;
                }
                if (slotOutputNum > 0) {
                    int key = (int)result[0];
                    if ((key >= 32) && (key <= 37)) {
                        for (int j = index; j < index + slotOutputNum; j++) {
                            data_new.Add(data[j + 1]);
                            data_new.Add(data[j]);
                            j++;
                        }
                    } else {
                        for (int j = index; j < index + slotOutputNum; j++) {
                            data_new.Add(data[j]);
                        }
                    }
                    index += slotOutputNum;
                }
            }
        }

        /// <summary>
        /// Asks channel 0 through Cmd1_72, or any other channel through Cmd2_43 with the channel
        /// and 0. Bit 4 of reply byte 1 selects the mode: when set, the bytes are used as received
        /// (false); when clear, the slot reordering applies (true). An empty reply returns false.
        /// Example: 0x13 gives false and 0x03 gives true.
        /// </summary>
        private bool getByteOrder(bool ret, int channelIndex) {
            bool sendResult = false;
            bool bRet = false;
            List<object> rsdt = new List<object>();
            if (channelIndex == 0) {
                sendResult = new Cmd1_72()._DoCmd(ret, new List<object> { 0 }, rsdt);
            } else {
                sendResult = new Cmd2_43()._DoCmd(ret, new List<object> { channelIndex, 0 }, rsdt);
            }
            if (rsdt.Count > 0) {
                int cChannelType = ((int)((byte)rsdt[1]) & 0x10) >> 4;
                if (cChannelType == 1) {
                    bRet = false;
                } else {
                    bRet = true;
                }
            }
            return bRet;
        }




        /// <summary>
        /// Channel 0 uses Cmd1_23 with the slot index; other channels use Cmd2_05 with the channel
        /// and the slot. The command's result is discarded, so callers can detect a failure only
        /// from a reply with fewer than two items.
        /// </summary>
        private void _GetIoSize(int chnlin, int slotindex, List<object> receiveData) {
            if (chnlin == 0) {
                new Cmd1_23()._DoCmd(true, new List<object> { slotindex }, receiveData);
            } else {
                new Cmd2_05()._DoCmd(true, new List<object> { chnlin, slotindex }, receiveData);
            }
        }
        /// <summary>
        /// Channel 0 uses Cmd1_22 and other channels use Cmd2_04, each given the channel. The first
        /// reply item is parsed as text. A parse failure or a missing item is caught, logged and
        /// returned as false, and slot_nums keeps the value it had. Callers start it at 0, so they
        /// see no slots.
        /// </summary>
        private bool GetSlotNum(ref int slot_nums, int chl) {
            AddCmd iCmd;
            bool ret;
            List<object> rsdt = new List<object>();

            if (chl == 0) {
                iCmd = new Cmd1_22();
            } else {
                iCmd = new Cmd2_04();
            }
            ret = iCmd._DoCmd(true, new List<object> { chl }, rsdt);
            if (ret) {
                try {
                    slot_nums = int.Parse(rsdt[0].ToString());
                }
                catch (Exception e) {
                    GeLog._LogLog(e + this.ToString() + " no slots num", GeLog.LogLevels.PredefinedError);
                    ret = false;
                }
            }
            return ret;
        }
        #region OffSet
        /// <summary>
        /// 讀取及處理
        /// </summary>
        /// <param name="in_out"></param>
        /// <param name="master_io"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool Get_OffSet(bool in_out, MasterForTab2EvtaTro master_io, bool result) {
            //偵測是主機型還是副機型，並區分
            result = check_if_master(result, master_io);

            
            // check_if_master has just set if_master. A master reads its system mode with Cmd1_18
            // and any other unit with Cmd3_24. "enforce mode" and "normal mode" set both
            // checkboxEnforceMode and the EnforceManager flag; any other text leaves them as they
            // were. Because of this, the flag follows the device after each refresh.
            if (master_io.if_master) {
                Cmd1_18 _cmd1_18 = new Cmd1_18();
                List<object> _rstObj3 = new List<object>();
                result = _cmd1_18._DoCmd(result, null, _rstObj3);
                if (result) {
                    if (_rstObj3[0].ToString() == "enforce mode") {
                        mWindow.checkboxEnforceMode.IsChecked = true;
                        mEnforceManager._makeEnforceTextOn();
                    }
                    else if (_rstObj3[0].ToString() == "normal mode") {
                        mWindow.checkboxEnforceMode.IsChecked = false;
                        mEnforceManager._makeEnforceTextOff();
                    }
                    else {
                    }
                }

                // The &= still calls UpdateTunnelData when result is already false, and a failed
                // tunnel update marks the whole step failed.
                result &= master_io.UpdateTunnelData(true);

            } else {
                Cmd3_24 _cmd3_24 = new Cmd3_24();
                List<object> _rstObj3 = new List<object>();
                result = _cmd3_24._DoCmd(result, null, _rstObj3);
                if (result) {
                    if (_rstObj3[0].ToString() == "enforce mode") {
                        mWindow.checkboxEnforceMode.IsChecked = true;
                        mEnforceManager._makeEnforceTextOn();
                    }else if (_rstObj3[0].ToString() == "normal mode") {
                        mWindow.checkboxEnforceMode.IsChecked = false;
                        mEnforceManager._makeEnforceTextOff();
                    }
                    else {
                    }
                }
            }
            if (result) {
                //計算暨定輸出的bit起始位置，很重要(根據副模組台數，輸出之bit)
                result = open_connection();
                // Address offsets are worked out next: the master's own offset from its label
                // count, then each slave in turn. Each slave's _CalcOffset method takes the
                // running offset and returns the next one, so the order of RegistedSlaveList fixes
                // every slave's OffsetInput or Offset_Output. check_exsitence later subtracts
                // these values.
                result = master_io._InitTreeinfoBeforeBeAddedToIO(result, in_out);
                int offset = 0;
                //為副模組計算offset
                if (in_out) {
                    // Content is unboxed, so the label must hold a boxed int here, whereas
                    // Get_Self_In parses its text.
                    offset = master_io.CalcInputOffset((int)master_io.InfoForTDI.InNum.Content);
                    foreach (Slave slave in master_io.RegistedSlaveList) {
                        offset = slave._CalcOffset_Input(offset);
                    }
                }
                else {
                    offset = master_io.CalcOutputOffset((int)master_io.InfoForTDI.OutNum.Content);
                    foreach (Slave slave in master_io.RegistedSlaveList) {
                        offset = slave._CalcOffset_Output(offset);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the "wsc" field with Cmd1_01All, using one Prop_Text_RF descriptor plus a
        /// Prop_Text container. It joins the Text of every Prop_Text_RF in the reply and parses the
        /// result into master_io.wsc. The value 254 marks the unit as a master. Example: "254"
        /// makes it a master, while "3" makes it a non-master later shown as "003". A parse failure
        /// shows erronchnl and leaves if_master unchanged. Exceptions are logged and return false.
        /// </summary>
        private bool check_if_master(bool result, MasterForTab2EvtaTro master_io) {
            if (result) {
                Cmd1_01All _cmd1_01All = new Cmd1_01All();
                List<object> rstObj = new List<object>();
                rstObj.Add(new Prop_Text_RF("wsc", 2, 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
                rstObj.Add(new Prop_Text("wsc"));
                StringBuilder get_str = new StringBuilder();
                try {
                    result = _cmd1_01All._DoCmd(result, rstObj, rstObj);
                    if (result) {
                        foreach (object o in rstObj) {
                            if (o is Prop_Text_RF) {
                                Prop_Text_RF _text_OBJ = ((Prop_Text_RF)o);
                                get_str.Append(_text_OBJ.Text);
                            }
                        }
                        result = int.TryParse(get_str.ToString(), out master_io.wsc);

                        if (!result) {
                            _Give_Message(MessageTypes.rstr_tab2_erronchnl);
                        }
                        else {
                            if (master_io.wsc == 254) {
                                master_io.if_master = true;
                            }
                            else {
                                master_io.if_master = false;
                            }
                        }
                    }
                }
                catch (Exception e) {
                    GeLog._LogLog(e);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Only a master reads sizes here; for other units result passes through unchanged. The
        /// order of appends to diagnose_list must match the bands in Make_Input_View. First come
        /// the basic bytes from Cmd1_06, then read_diag_detail adds connection, diagnosis and
        /// registration blocks of DiagnoseLength bytes each.
        /// </summary>
        private bool Get_IOSize(bool in_out, MasterForTab2EvtaTro master_io, bool result, bool system_error_flag) {
            if (master_io.if_master) {
                result = read_system_io(in_out, result, master_io);

                // sys_diagnose_size counts how many leading input rows are diagnosis. Example:
                // mode Advance with DiagnoseLength 8 gives 4 + 24 = 28.
                master_io.sys_diagnose_size = 0;
                //diagnose 4基本偏移

                Cmd1_06 _cmd1_06 = new Cmd1_06();
                List<object> _rstObj1 = new List<object>();
                result = _cmd1_06._DoCmd(result, null, _rstObj1);
                if (result) {

                    foreach (int _data in _cmd1_06.LastDiagnoseData) {
                        object _obj = _data;
                        master_io.diagnose_list.Add(Convert.ToByte(_obj));
                    }

                    // The basic bytes are appended in every mode, but they count toward the
                    // diagnosis rows only when the diagnosis mode is not None.
                    if (master_io.MasterDiagMode != Master.MasterDiagModes.None) {
                        master_io.sys_diagnose_size += 4;
                    }

                }

                result = read_diag_detail(result, master_io, system_error_flag);


                if ((master_io.MasterDiagMode == Master.MasterDiagModes.Advance) & result) {
                    master_io.sys_diagnose_size += master_io.DiagnoseLength * 3;
                }
                //diagnose end
            }
            return result;
        }

        /// <summary>
        /// Cmd1_08 returns DiagnoseLength bytes, which are appended, and each slave marks itself
        /// online from that whole reply. The system error block is read only when system_error_flag
        /// is set, which Get_IO_ALL always passes as true. Cmd1_07 gives four bytes that set
        /// error_flag; Cmd1_09 gives the diagnosis block; Cmd1_10 gives the registration block,
        /// read only when everything before it succeeded.
        /// </summary>
        private bool read_diag_detail(bool result, MasterForTab2EvtaTro master_io, bool system_error_flag) {
            List<object> _rstObj1 = new List<object>();
            Cmd1_08 _cmd1_08 = new Cmd1_08();
            result = _cmd1_08._DoCmd(result, new List<object> { master_io.DiagnoseLength }, _rstObj1);
            if (result) {
                try {
                    for (int i = 0; i < master_io.DiagnoseLength; i++) {
                        // Exceptions from a short reply are logged without clearing result, so the
                        // steps that follow still run.
                        master_io.diagnose_list.Add((byte)_rstObj1[i]);
                    }
                    foreach (SlaveForTab2EvtaTro item in master_io.RegistedSlaveList_New) {
                        item.check_if_online(_rstObj1, master_io.MasterMaxSlaveNum);
                    }
                }
                catch (Exception e) {
                    GeLog._LogLog(e);
                }
            }


            if (system_error_flag) {
                Cmd1_07 _cmd1_07 = new Cmd1_07();
                List<object> _rstObj2 = new List<object>();
                master_io.error_flag = false;
                result = _cmd1_07._DoCmd(result, null, _rstObj2);
                if (result) {
                    // All four bytes must be zero for no error. Example: [0,0,0,0] gives false and
                    // [0,2,0,0] gives true.
                    if ((Convert.ToByte(_rstObj2[0]) == 0) & (Convert.ToByte(_rstObj2[1]) == 0) & (Convert.ToByte(_rstObj2[2]) == 0) & (Convert.ToByte(_rstObj2[3]) == 0)) {
                        master_io.error_flag = false;
                    }
                    else {
                        master_io.error_flag = true;
                    }
                }


                Cmd1_09 _cmd1_09 = new Cmd1_09();
                List<object> _rstObj3 = new List<object>();
                result = _cmd1_09._DoCmd(result, new List<object> { master_io.DiagnoseLength }, _rstObj3);
                if (result && _rstObj3.Count != 0) {
                    try {
                        if (master_io.error_flag) {
                            // The system error is folded into bit 0 of the first diagnosis byte.
                            // Example: error_flag set and a first byte of 0x40 store 0x41.
                            master_io.diagnose_list.Add((byte)((byte)_rstObj3[0] | 0x01));
                        }
                        else if (!master_io.error_flag) {
                            master_io.diagnose_list.Add((byte)_rstObj3[0]);
                        }
                        else {
                        }
                        for (int i = 1; i < master_io.DiagnoseLength; i++) {
                            master_io.diagnose_list.Add((byte)_rstObj3[i]);
                        }
                        foreach (SlaveForTab2EvtaTro item in master_io.RegistedSlaveList_New) {
                            item.check_if_error(_rstObj3, master_io.MasterMaxSlaveNum);
                        }


                    }
                    catch (Exception e) {
                        // Unlike the Cmd1_08 block, a failure here sets result false, which stops
                        // the Cmd1_10 read below.
                        result = false;
                        GeLog._LogLog(e);
                    }
                }


                if (result) {

                    Cmd1_10 _cmd1_10 = new Cmd1_10();
                    List<object> _rstObj4 = new List<object>();
                    result = _cmd1_10._DoCmd(result, new List<object> { master_io.DiagnoseLength }, _rstObj4);
                    if (result) {
                        try {
                            for (int i = 0; i < master_io.DiagnoseLength; i++) {
                                master_io.diagnose_list.Add((byte)_rstObj4[i]);
                            }
                        }
                        catch (Exception e) {
                            GeLog._LogLog(e);
                        }
                    }


                }

            }
            return result;
        }

        /// <summary>
        /// Reads the "sys_input" or "sys_output" field with Cmd1_01All and joins the descriptor
        /// texts. It parses them and stores the count times 16 in sys_input or sys_output. A parse
        /// failure shows erroninputpts; a failed read shows the generic error message.
        /// </summary>
        private bool read_system_io(bool in_out, bool result, MasterForTab2EvtaTro master_io) {
            if (result) {
                Cmd1_01All _cmd1_01All = new Cmd1_01All();
                List<object> rstObj = new List<object>();
                if (in_out) {
                    rstObj.Add(new Prop_Text_RF("sys_input", 4, 6, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
                    rstObj.Add(new Prop_Text("sys_input"));
                }
                else {
                    rstObj.Add(new Prop_Text_RF("sys_output", 4, 7, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
                    rstObj.Add(new Prop_Text("sys_output"));
                }
                StringBuilder get_str = new StringBuilder();
                try {
                    result = _cmd1_01All._DoCmd(result, rstObj, rstObj);
                    if (result) {

                        foreach (object o in rstObj) {
                            if (o is Prop_Text_RF) {
                                Prop_Text_RF _text_OBJ = ((Prop_Text_RF)o);
                                get_str.Append(_text_OBJ.Text);
                            }
                        }
                        int _io_size = 0;
                        result = int.TryParse(get_str.ToString(), out _io_size);
                        if (!result) {
                            _Give_Message(MessageTypes.rstr_tab2_erroninputpts);
                        }
                        // Runs even after a failed parse, so 0 is stored in that case. Example:
                        // "2" stores 32.
                        _io_size *= 16;


                        if (in_out) {
                            master_io.sys_input = _io_size;
                        }
                        else {
                            master_io.sys_output = _io_size;
                        }
                    }
                    else {
                        _Give_Message(MessageTypes.rstr_tab2_error);
                    }
                }
                catch (Exception e) {
                    GeLog._LogLog(e);
                    result = false;
                }
                DebugKits._DummyMethod();
            }
            return result;
        }
        #endregion

        #region View
        /// <summary>
        /// Bound as the DataContext of list_test1 and list_test2. get_add_wsc uses a list's
        /// SelectedIndex as an index into these collections, so the rows must stay in the order the
        /// list shows them.
        /// </summary>
        public ObservableCollection<io_row> ObservableObj_in = new ObservableCollection<io_row>();
        public ObservableCollection<io_row> ObservableObj_out = new ObservableCollection<io_row>();

        /// <summary>
        /// Builds the output rows. First come the unit's own master_output_size bytes. Then, for a
        /// master, OutNum rows follow for every registered slave. ADD counts up from 0 across all
        /// rows, including N/A rows, so every row keeps the address check_exsitence expects. Values
        /// are shown in hex and binary, or as N/A while enforce mode is on.
        /// </summary>
        private void Make_Output_View(MasterForTab2EvtaTro master_io) {
            int add = 0;
            string use = "";
            if (master_io.if_master) {
                use = DisplayString.showstr.GetString("rstr_tab2_mout");
            }
            else {
                use = DisplayString.showstr.GetString("rstr_tab2_sout");
            }
            string _input = "";
            string _input_2 = "";
            string wsc = "--";
            // A non-master's WSC is zero-padded to three digits: 7 becomes "007", 42 becomes "042"
            // and 254 stays "254". A master keeps "--".
            if (!master_io.if_master) {
                if (master_io.wsc < 10) {
                    wsc = "00";
                    wsc = wsc.Insert(wsc.Length, master_io.wsc.ToString());
                }
                else if (master_io.wsc < 100) {
                    wsc = "0";
                    wsc = wsc.Insert(wsc.Length, master_io.wsc.ToString());
                }
                else {
                    wsc = master_io.wsc.ToString();
                }
            }
            try {
                // The count comes from the label, while output_data holds the reply plus padding.
                // An index past its end throws and is logged, which ends only this loop; slave
                // rows are still added.
                for (int j = 0; j < master_io.master_output_size; j++) {
                    // Both checks read the same flag, one negated, so exactly one branch runs for
                    // each row.
                    if (mEnforceManager._CheckIfEnforceOn()) {
                        _input = DisplayString.showstr.GetString("rstr_tab2_na");
                        _input_2 = DisplayString.showstr.GetString("rstr_tab2_na");
                    }
                    else if (mEnforceManager._CheckIfEnforceOff()) {
                        _input = Int_2_hex(master_io.output_data[j]);
                        _input_2 = Int_2_bin(master_io.output_data[j]);
                    }
                    else {
                    }

                    ObservableObj_out.Add(new io_row {
                        ADD = add,
                        WSC = wsc,
                        PID = master_io.UnitId,
                        DATA_BYTE = _input,
                        DATA_BIT = _input_2,
                        DS = use,
                    });
                    add++;
                }

            }
            catch (Exception e) {
                GeLog._LogLog(e);
            }
            if (master_io.if_master) {
                string use2;
                foreach (SlaveForTab2EvtaTro item in master_io.RegistedSlaveList_New) {
                    use2 = DisplayString.showstr.GetString("rstr_tab2_sout");
                    int point;
                    // A slave whose OutNum does not parse gets 0 points and no rows.
                    int.TryParse(item.TheSlave.OutNum, out point);
                    try {
                        for (int i = 0; i < point; i++) {
                            // online was set from the connection block in read_diag_detail. An
                            // offline slave gets an N/A row labelled reserved if it is a dummy, or
                            // labelled connection error if it is not.
                            if (item.online) {
                                if (mEnforceManager._CheckIfEnforceOn()) {
                                    _input = DisplayString.showstr.GetString("rstr_tab2_na");
                                    _input_2 = DisplayString.showstr.GetString("rstr_tab2_na");
                                }
                                else if (mEnforceManager._CheckIfEnforceOff()) {
                                    _input = Int_2_hex(item.output_data[i]);
                                    _input_2 = Int_2_bin(item.output_data[i]);
                                }
                                else {
                                }

                                ObservableObj_out.Add(new io_row {
                                    ADD = add,
                                    WSC = item.TheSlave.ChannelText,
                                    PID = item.TheSlave.UnitId,
                                    DATA_BYTE = _input,
                                    DATA_BIT = _input_2,
                                    DS = use2
                                });
                            }
                            else {
                                if (item.TheSlave.IsDummy) {
                                    ObservableObj_out.Add(new io_row {
                                        ADD = add,
                                        WSC = item.TheSlave.ChannelText,
                                        PID = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DS = DisplayString.showstr.GetString("rstr_tab2_resrout"),
                                    });
                                }
                                else {
                                    ObservableObj_out.Add(new io_row {
                                        ADD = add,
                                        WSC = item.TheSlave.ChannelText,
                                        PID = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DS = DisplayString.showstr.GetString("rstr_tab2_connerr"),
                                    });
                                }
                            }
                            add++;
                        }
                    }
                    catch (Exception e) {
                        GeLog._LogLog(e);
                    }
                }
            }

            // The enforce check box is enabled only after a successful rebuild of the output view.
            mEnforceManager._ChangeEnforceToEnable();
        }
        /// <summary>
        /// Builds the input rows. For a master in any diagnosis mode except None, the first
        /// sys_diagnose_size rows come from diagnose_list in four bands. Own input rows follow,
        /// then each slave's InNum rows. Example with DiagnoseLength 8 in Advance mode: rows 0-3
        /// are system data, 4-11 connection, 12-19 diagnosis, 20-27 registration, and own inputs
        /// start at 28, the base that check_exsitence subtracts.
        /// </summary>
        private void Make_Input_View(MasterForTab2EvtaTro master_io) {
            int add = 0;
            if (master_io.if_master) {
                if (master_io.MasterDiagMode != Master.MasterDiagModes.None) {
                    try {
                        for (; add < master_io.sys_diagnose_size; add++) {
                            if (add < 4) {
                                ObservableObj_in.Add(new io_row {
                                    ADD = add,
                                    WSC = "--",
                                    PID = master_io.UnitId,
                                    DATA_BYTE = Int_2_hex(master_io.diagnose_list[add]),
                                    DATA_BIT = Int_2_bin(master_io.diagnose_list[add]),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_sysdiagdata"),
                                });
                            }
                            else if (add < (4 + master_io.DiagnoseLength)) {
                                ObservableObj_in.Add(new io_row {
                                    ADD = add,
                                    WSC = "--",
                                    PID = master_io.UnitId,
                                    DATA_BYTE = Int_2_hex(master_io.diagnose_list[add]),
                                    DATA_BIT = Int_2_bin(master_io.diagnose_list[add]),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_slvconninfo"),
                                });
                            }
                            else if (add < (4 + (master_io.DiagnoseLength * 2))) {
                                ObservableObj_in.Add(new io_row {
                                    ADD = add,
                                    WSC = "--",
                                    PID = master_io.UnitId,
                                    DATA_BYTE = Int_2_hex(master_io.diagnose_list[add]),
                                    DATA_BIT = Int_2_bin(master_io.diagnose_list[add]),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_slvdiaginfo"),
                                });
                            }
                            else {
                                ObservableObj_in.Add(new io_row {
                                    ADD = add,
                                    WSC = "--",
                                    PID = master_io.UnitId,
                                    DATA_BYTE = Int_2_hex(master_io.diagnose_list[add]),
                                    DATA_BIT = Int_2_bin(master_io.diagnose_list[add]),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_slvregiinfo"),
                                });
                            }
                        }
                    }
                    catch (Exception e) {
                        GeLog._LogLog(e);
                    }
                }
            }

            string use = "";
            if (master_io.if_master) {
                use = DisplayString.showstr.GetString("rstr_tab2_min");
            }
            else {
                use = DisplayString.showstr.GetString("rstr_tab2_sin");
            }
            string wsc_text = "--";
            if (!master_io.if_master) {
                if (master_io.wsc < 10) {
                    wsc_text = "00";
                    wsc_text = wsc_text.Insert(wsc_text.Length, master_io.wsc.ToString());
                }
                else if (master_io.wsc < 100) {
                    wsc_text = "0";
                    wsc_text = wsc_text.Insert(wsc_text.Length, master_io.wsc.ToString());
                }
                else {
                    wsc_text = master_io.wsc.ToString();
                }
            }
            try {
                for (int j = 0; j < master_io.master_input_size; j++) {
                    ObservableObj_in.Add(new io_row {
                        ADD = add,
                        WSC = wsc_text,
                        PID = master_io.UnitId,
                        DATA_BYTE = Int_2_hex(master_io.input_data[j]),
                        DATA_BIT = Int_2_bin(master_io.input_data[j]),
                        DS = use,
                    });
                    add++;
                    mWindow.list_test1.DataContext = ObservableObj_in;
                }

            }
            catch (Exception e) {
                GeLog._LogLog(e);
            }
            if (master_io.if_master) {
                foreach (SlaveForTab2EvtaTro item in master_io.RegistedSlaveList_New) {
                    string use2 = DisplayString.showstr.GetString("rstr_tab2_sin");
                    int point;//point cnt
                    int.TryParse(item.TheSlave.InNum, out point);
                    try {
                        for (int i = 0; i < point; i++) {

                            if (item.online) {
                                ObservableObj_in.Add(new io_row {
                                    ADD = add,
                                    WSC = item.TheSlave.ChannelText,
                                    PID = item.TheSlave.UnitId,
                                    DATA_BYTE = Int_2_hex(item.input_data[i]),
                                    DATA_BIT = Int_2_bin(item.input_data[i]),
                                    DS = use2,
                                });
                            }
                            else {



                                if (item.TheSlave.IsDummy) {
                                    ObservableObj_in.Add(new io_row {
                                        ADD = add,
                                        WSC = item.TheSlave.ChannelText,
                                        PID = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DS = DisplayString.showstr.GetString("rstr_tab2_resrin"),
                                    });
                                }
                                else {
                                    ObservableObj_in.Add(new io_row {
                                        ADD = add,
                                        WSC = item.TheSlave.ChannelText,
                                        PID = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na"),
                                        DS = DisplayString.showstr.GetString("rstr_tab2_connerr"),
                                    });
                                }
                            }

                            add++;

                            mWindow.list_test1.DataContext = ObservableObj_in;
                        }
                    }
                    catch (Exception e) {
                        GeLog._LogLog(e);
                    }
                }

            }

        }
        #endregion

        //如果模組沒報錯，會有slave list 位置
        private void Select_Item_Check(ref bool result, ref int slave_count, ref int wsc, ref string select_id, MasterForTab2EvtaTro master_io) {
            // Resolves a row's WSC to a target. For a non-master, the row must carry the unit's
            // own wsc, which is then treated as 0; a mismatch shows tab2syserr. WSC 0 selects the
            // unit itself, and 254 goes into slave_count only as a marker, since the own-unit
            // branch of check_exsitence never indexes the slave list. A positive WSC becomes the
            // position of the slave whose ChannelIndex matches. Example: indexes [3,5,9] and WSC 5
            // give 1, while WSC 4 gives 3 and the errfindslv message.
            if (!master_io.if_master) {
                if (wsc == master_io.wsc) {
                    wsc = 0;
                    slave_count = 0;
                }
                else {
                    _Give_Message(MessageTypes.tab2syserr);
                    result = false;
                }
            }
            if (wsc == 0) {//Master
                select_id = master_io.UnitId;
                slave_count = 254;
            }
            else if (wsc > 0) {//Slave
                slave_count = 0;
                foreach (Slave item in master_io.RegistedSlaveList) {
                    if (wsc == item.ChannelIndex) {
                        select_id = item.UnitId;
                        break;
                    }
                    slave_count++;
                }
                // A position equal to Count means no slave matched. An empty list also fails,
                // because 0 > -1.
                if (slave_count > (master_io.RegistedSlaveList.Count - 1)) {
                    _Give_Message2(MessageTypes.rstr_tab2_errfindslv);
                    result = false;
                }
            }
        }

        /// <summary>
        /// Tab 0 picks the input store and tab 1 the output store. The store must have a UnitId
        /// from an earlier refresh, and that ID must still match the one read from the device.
        /// Otherwise the user is asked to refresh first, or to refresh again because the unit has
        /// changed. Both messages are latched.
        /// </summary>
        private MasterForTab2EvtaTro Select_Proper_Check(ref bool result, ref string uid, ref bool io) {
            MasterForTab2EvtaTro master_io;
            if (mWindow.io_tab_control.SelectedIndex == 0) {
                io = true;
                master_io = this.master_input;
            }
            else if (mWindow.io_tab_control.SelectedIndex == 1) {
                io = false;
                master_io = this.master_output;
            }
            else {
                // Any other tab index gets a fresh, empty store, and io keeps the caller's value.
                master_io = new MasterForTab2EvtaTro();//dummy_part
            }
            //檢查名稱
            if (master_io.UnitId == "") {
                _Give_Message2(MessageTypes.rstr_tab2_plzrfresh);
                result = false;
            }
            result = get_uid(result, ref uid);
            if (result & (master_io.UnitId != uid)) {
                _Give_Message2(MessageTypes.rstr_tab2_plzrfreshafterwirmchange);
                result = false;
            }
            return master_io;
        }

        /// <summary>
        /// Reads the "ids" field with Cmd1_01All through four Prop_Text_RF descriptors formatted as
        /// hex text. It joins their Text in list order into uid and also writes the result to the
        /// trailing Prop_Text. On failure or exception it returns false and leaves uid unchanged.
        /// </summary>
        private bool get_uid(bool result, ref string uid) {
            Cmd1_01All _cmd1_01All = new Cmd1_01All();

            //filter_0
            List<object> rstObj = new List<object>();
            for (int i = 0; i < 4; i++) {
                rstObj.Add(new Prop_Text_RF("ids", 1, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }

            rstObj.Add(new Prop_Text("ids"));

            StringBuilder tmpm_str = new StringBuilder();
            try {
                result = _cmd1_01All._DoCmd(result, rstObj, rstObj);

                if (result) {
                    foreach (object o in rstObj) {
                        if (o is Prop_Text_RF) {
                            Prop_Text_RF _text_OBJ = ((Prop_Text_RF)o);

                            tmpm_str.Append(_text_OBJ.Text);
                        }
                    }
                    // The cast needs the last item to implement BasicDef.IText. It does because
                    // the Prop_Text is added after the four descriptors, so that order must be
                    // kept.
                    BasicDef.IText tmp = (BasicDef.IText)rstObj[rstObj.Count - 1];
                    tmp.Text = tmpm_str.ToString();
                    uid = tmp.Text;
                    result = true;
                }
                else {
                    result = false;
                }
            }
            catch (Exception e) {
                GeLog._LogLog(e);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Checks that the selected address is a real byte. Input rows below sys_diagnose_size are
        /// diagnosis rows and are refused. For the unit itself, the byte position is the address
        /// minus sys_diagnose_size for inputs, or the address for outputs, checked against the
        /// count from Cmd1_28 or Cmd1_29. For a slave, the position is the address minus its
        /// offset, checked against Cmd2_08 or Cmd2_09. The position must fall between 0 and
        /// count-1. Example: base 28, address 30 and 4 bytes give position 2; address 33 fails.
        /// </summary>
        private bool check_exsitence(bool result, int address, int wsc, int slave_count, ref int position_in_byte, bool io, MasterForTab2EvtaTro master_io) {
            if (result) {
                if ((address < master_io.sys_diagnose_size) & io) {
                    _Give_Message2(MessageTypes.rstr_tab2_thisisdiag);
                    result = false;
                }
                else {
                    if (wsc == 0) {
                        byte NumberOfSlots = 0;
                        if (io) {
                            position_in_byte = address - master_io.sys_diagnose_size;
                            Cmd1_28 _cmd1_28 = new Cmd1_28();
                            List<object> _rstObj = new List<object>();
                            result = _cmd1_28._DoCmd(true, null, _rstObj);
                            if (result) {
                                NumberOfSlots = (byte)_rstObj[0];
                            }
                            else {
                                result = false;
                            }
                        }
                        else {
                            position_in_byte = address;
                            Cmd1_29 _cmd1_29 = new Cmd1_29();
                            List<object> _rstObj = new List<object>();
                            result = _cmd1_29._DoCmd(true, null, _rstObj);
                            if (result) {
                                NumberOfSlots = (byte)_rstObj[0];
                            }
                            else {
                                result = false;
                            }
                        }
                        if (result) {
                            if ((position_in_byte + 1) > NumberOfSlots) {
                                _Give_Message2(MessageTypes.rstr_tab2_norealslotat);
                                result = false;
                            }
                            else if (position_in_byte >= 0) {
                                result = true;
                            }
                            else {
                                _Give_Message2(MessageTypes.tab2syserr);
                                result = false;
                            }
                        }
                    }
                    else {
                        // slave_count comes from Select_Item_Check. When it failed, result is
                        // already false and this branch is not reached, so the index stays within
                        // the list.
                        if (master_io.RegistedSlaveList[slave_count].IsDummy) {
                            _Give_Message2(MessageTypes.rstr_tab2_itisdummy);
                            result = false;
                        }
                        else {
                            byte NumberOfSlots = 0;
                            if (io) {
                                position_in_byte = address - master_io.RegistedSlaveList[slave_count].OffsetInput;
                                Cmd2_08 _cmd2_08 = new Cmd2_08();
                                List<object> _rstObj = new List<object>();
                                result = _cmd2_08._DoCmd(true, new List<object> { wsc }, _rstObj);
                                if (result) {
                                    NumberOfSlots = (byte)_rstObj[0];
                                }
                                else {
                                    result = false;
                                }
                            }
                            else {
                                position_in_byte = address - master_io.RegistedSlaveList[slave_count].Offset_Output;
                                Cmd2_09 _cmd2_09 = new Cmd2_09();
                                List<object> _rstObj = new List<object>();
                                result = _cmd2_09._DoCmd(true, new List<object> { wsc }, _rstObj);
                                if (result) {
                                    NumberOfSlots = (byte)_rstObj[0];
                                }
                                else {
                                    result = false;
                                }
                            }
                            if (result) {
                                if ((position_in_byte + 1) > NumberOfSlots) {
                                    // Slave range failures use the unlatched _Give_Message, so
                                    // they show even after a latched message has been given.
                                    _Give_Message(MessageTypes.rstr_tab2_norealslotat);
                                    result = false;
                                }
                                else if (position_in_byte >= 0) {
                                    result = true;
                                }
                                else {
                                    _Give_Message(MessageTypes.tab2syserr);
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }
            else {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Accepts the selection only when uid equals a non-empty UnitId. It takes the selected
        /// index from list_test1 for inputs or list_test2 for outputs and reads that row's ADD and
        /// WSC back from the matching collection. "--" becomes WSC 0, and "007" becomes 7. For
        /// outputs it also records whether enforce mode is on. An empty UnitId asks for a refresh;
        /// a different one reports a different module.
        /// </summary>
        private bool get_add_wsc(bool result, string uid, ref int address, ref int wsc, ref bool io, ref bool enforce_mode, Master master_io) {
            if (result) {
                //判斷項目是否存在
                //取得監視項目的內容
                string _res_0 = "";
                int _res_1 = 0;
                // The non-short-circuit & evaluates both comparisons.
                if (uid == master_io.UnitId & master_io.UnitId != "") {
                    if (io) {
                        _res_0 = mWindow.list_test1.SelectedItem.ToString();
                        // This index is valid for the collection only while the list shows its
                        // rows in collection order.
                        _res_1 = mWindow.list_test1.SelectedIndex;
                    }
                    else if (!io) {
                        _res_0 = mWindow.list_test2.SelectedItem.ToString();
                        _res_1 = mWindow.list_test2.SelectedIndex;
                        if (mEnforceManager._CheckIfEnforceOn()) {
                            enforce_mode = true;
                        }
                        else {
                            enforce_mode = false;
                        }
                    }
                    if (io) {
                        address = ObservableObj_in[_res_1].ADD;
                        if (ObservableObj_in[_res_1].WSC == "--") {
                            wsc = 0;
                        }
                        else {
                            wsc = Convert.ToInt16(ObservableObj_in[_res_1].WSC);
                        }
                    }
                    else {
                        address = ObservableObj_out[_res_1].ADD;
                        if (ObservableObj_out[_res_1].WSC == "--") {
                            wsc = 0;
                        }
                        else {
                            wsc = Convert.ToInt16(ObservableObj_out[_res_1].WSC);
                        }
                    }
                    result = true;
                }
                else if (master_io.UnitId == "") {
                    _Give_Message2(MessageTypes.rstr_tab2_refreshfirst);
                    result = false;
                }
                else {
                    _Give_Message2(MessageTypes.rstr_tab2_diffmodule);
                    result = false;
                }
            }
            else {
                result = false;
            }
            return result;
        }

        #endregion
        /// <summary>
        /// 刷新鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _tab2_btn_clicked_refresh(object sender, RoutedEventArgs e) {
            // Shows a wait cursor and updates tab_com. The I/O read is skipped for the
            // CCLINKMASTER machine type. The arrow cursor is restored at the end.
            MouseWithTimeOut.SetCursor(Cursors.Wait);
            mWindow.tab_com._Update();
            if (TAB.machine_type != MachineTypeManager.MACHINE_TYPES.CCLINKMASTER) {
                _tab2updateDo();
            }
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
        }

        /// <summary>
        /// 本地輸入/輸出資料庫
        /// </summary>
        public MasterForTab2EvtaTro master_input = new MasterForTab2EvtaTro();
        /// <summary>
        /// Output store. Refreshes clear and refill it in place, and Dispose releases it together
        /// with master_input.
        /// </summary>
        public MasterForTab2EvtaTro master_output = new MasterForTab2EvtaTro();
        public void Dispose() {
            master_input.Dispose();
            master_output.Dispose();
        }
        /// <summary>
        /// Overload without cursor handling and without the machine type check. It always runs the
        /// I/O read.
        /// </summary>
        public void _tab2_btn_clicked_refresh() {
            mWindow.tab_com._Update();
            _tab2updateDo();
        }

        /// <summary>
        /// Probes the link first. When the link is up, it clears the store for the selected tab,
        /// reads everything into it, and rebuilds only that tab's collection. The no_power message
        /// appears only when the channel opened but the probe failed, because a channel that fails
        /// to open has already shown Not_Connected. The channel is closed at the end in every case.
        /// </summary>
        private void _tab2updateDo() {
            Cmd1_03 _cmd1_03 = new Cmd1_03();
            bool conn = check_if_online();
            if (conn) {
                //清除暫存區
                MasterForTab2EvtaTro master_io;
                bool in_out;
                if (mWindow.io_tab_control.SelectedIndex == 0) {
                    master_input.clear();
                    master_io = master_input;
                    in_out = true;
                }
                else if (mWindow.io_tab_control.SelectedIndex == 1) {
                    master_output.clear();
                    master_io = master_output;
                    in_out = false;
                }
                else {
                    in_out = false;
                    master_io = new MasterForTab2EvtaTro();//dummy_part

                }
                Get_IO_ALL(in_out, master_io);
                //畫面呈現
                if (in_out) {
                    ObservableObj_in.Clear();
                    this.Make_Input_View(master_io);
                    mWindow.list_test1.DataContext = ObservableObj_in; //畫面上為 ObservableObj_in
                }
                else {
                    ObservableObj_out.Clear();
                    this.Make_Output_View(master_io);
                    mWindow.list_test2.DataContext = ObservableObj_out; //畫面上為 ObservableObj_out
                }
            }
            else {
                if (connection_flag) {
                    _Give_Message(MessageTypes.no_power);
                }

            }
            _cmd1_03._CloseNFC();
        }

        /// <summary>
        /// The step order matters: Get_OffSet sets if_master, wsc and the mode that every later
        /// step reads. Each step receives the previous result, and slave data is read only for a
        /// master when everything before it succeeded. The final result is not returned, so the
        /// view is built from whatever was stored.
        /// </summary>
        private void Get_IO_ALL(bool in_out, MasterForTab2EvtaTro master_io) {
            bool result = true;
            bool system_error_flag = true;
            result = Get_OffSet(in_out, master_io, result);
            result = Get_IOSize(in_out, master_io, result, system_error_flag);
            if (in_out) {
                result = Get_Self_In(master_io, result);
            }
            else {
                result = Get_Self_Out(master_io, result);
            }
            if (result & master_io.if_master) {
                result = Get_Slave_IO(in_out, master_io, result);
            }
        }
        /// <summary>
        /// 檢查相線是否連線
        /// </summary>
        /// <returns></returns>
        public bool check_if_online() {
            bool result;
            result = open_connection();
            Cmd1_48 _cmd1_48 = new Cmd1_48();
            if (result) {
                connection_flag = true;
                result = _cmd1_48._DoCmd(result, null, null);//send command and return 0x06:ok or 0x15:false
                if (!result) {
                    mWindow.tab_com.If_Online = false;
                    ObservableObj_in.Clear();
                    ObservableObj_out.Clear();
                }
                else if (result) {
                    mWindow.tab_com.If_Online = true;
                }
            }
            else {
                connection_flag = false;
            }
            return result;
        }
        /// <summary>
        /// Set by check_if_online and read by _tab2updateDo to choose between the two link failure
        /// messages.
        /// </summary>
        bool connection_flag = false;
        private void close_connection() {
            Cmd1_01 _cmd1_01 = new Cmd1_01();
            _cmd1_01._CloseNFC();
        }

        /// <summary>
        /// Opens the channel with _MakeNfcReady and shows Not_Connected (code 2) when that fails.
        /// </summary>
        private bool open_connection() {
            bool result = false;
            Cmd1_01 _cmd1_01 = new Cmd1_01();
            result = _cmd1_01._MakeNfcReady();
            if (!result) {
                _Give_Message(MessageTypes.Not_Connected);
            }
            return result;
        }
        #region SPEC_ACT
        /// <summary>
        /// 雙按發生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void list_test1_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // Shared by both list views, since the sender is compared with each. It acts only when
            // the list that was double-clicked has a selection. The cast assumes the sender is a
            // ListView. If the machine has changed since the last read, the tab is cleared instead
            // of opening the editor.
            if ((((ListView)sender == mWindow.list_test1 && mWindow.list_test1.SelectedItem != null) || ((ListView)sender == mWindow.list_test2 && mWindow.list_test2.SelectedItem != null))) {
                mWindow.tab_com._Update();
                //模組變更時需要處理
                if (MachineStatus.IfMachineChanged) {
                    _clearTab2AllBecauseModulehavebeenReconnected();
                }
                else {
                    _doOpenNewWindow();
                }
            }
        }
        /// <summary>
        /// Runs the validation chain in order, passing result along: open the channel, check the
        /// store and unit ID, map the row to an address and WSC, and check for a reconnect. It then
        /// resolves the slave, checks the byte exists, reads the ID again, and opens
        /// Tab2EditPopWindow. The channel is closed at the end.
        /// </summary>
        private void _doOpenNewWindow() {
            bool result = false;
            bool out_of_listview = false;
            out_of_listview = check_mouse_position(out_of_listview);

            MouseWithTimeOut.SetCursor(Cursors.Wait);
            result = true;
            string uid = "";
            bool io = false;
            int add = 0;
            int wsc = 0;
            bool enforce_mode = false;
            int number_of_slave = 0;
            string selected_id = "";
            int position_in_byte = 0;



            Cmd1_01 _cmd1_01 = new Cmd1_01();
            result = _cmd1_01._MakeNfcReady();
            MasterForTab2EvtaTro master_io = Select_Proper_Check(ref result, ref uid, ref io);
            result = get_add_wsc(result, uid, ref add, ref wsc, ref io, ref enforce_mode, master_io);
            if (result) {//確認是否機台已經被更換
                ResetCheckModuleForTab2 _resetChk = new ResetCheckModuleForTab2();
                bool needToReset = false;
                // A reconnected module clears both views and shows NeedReset instead of opening
                // the editor.
                result = _resetChk._CheckNotReconnected(result, wsc, ref needToReset);
                if (result) {
                    if (needToReset) {
                        result = false;
                        this._clearTab2AllBecauseModulehavebeenReconnected();
                    }
                }
            }

            if (result) {
                Select_Item_Check(ref result, ref number_of_slave, ref wsc, ref selected_id, master_io);
                result = check_exsitence(result, add, wsc, number_of_slave, ref position_in_byte, io, master_io);
                string uid_tmp = "";
                result = get_uid(result, ref uid_tmp);
                if (result) {
                    Tab2EditPopWindow _tab2EditPopWindow = new Tab2EditPopWindow(add, wsc, position_in_byte, io, selected_id, master_io.wsc, uid_tmp);
                    // The editor is writable only in admin mode with the enforce check box ticked.
                    // Example: admin with enforce ticked gives read-only false. The input tab
                    // below always forces read-only.
                    _tab2EditPopWindow.checkboxIfReadOnly.IsChecked = !(
                        mWindow.admin.IfAdminMode
                        & mWindow.checkboxEnforceMode.IsChecked
                    );
                    _tab2EditPopWindow.checkboxIfReadOnly_inverse.IsChecked = !_tab2EditPopWindow.checkboxIfReadOnly.IsChecked;
                    if (mWindow.io_tab_control.SelectedIndex == 0) {
                        _tab2EditPopWindow.checkboxIfReadOnly.IsChecked = true;
                        _tab2EditPopWindow.checkboxIfReadOnly_inverse.IsChecked = !_tab2EditPopWindow.checkboxIfReadOnly.IsChecked;
                    }

                    // The editor reports whether its constructor succeeded, and a failure is shown
                    // as a lost slave.
                    if (_tab2EditPopWindow.ConstructorOk) {
                        _tab2EditPopWindow.ShowDialog();
                    }
                    else {
                        _Give_Message2(MessageTypes.rstr_message_tab2_slvlost);
                    }
                }
                else {
                    _Give_Message2(MessageTypes.rstr_message_tab2_slvlost);
                }
            }
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            _cmd1_01._CloseNFC();
        }

        /// <summary>
        /// Converts the screen cursor position into window coordinates. It sets the flag when x
        /// passes 753 while the current list has more than 14 items, or when y passes 499.
        /// </summary>
        private bool check_mouse_position(bool out_of_listview) {
            System.Drawing.Point p = new System.Drawing.Point();
            p = System.Windows.Forms.Cursor.Position;
            Point p2 = new Point();
            p2.X = p.X;
            p2.Y = p.Y;
            Point p3 = new Point();
            p3 = mWindow.PointFromScreen(p2);
            double posiX = p3.X;
            double posiY = p3.Y;
            int itemLeng = 0;
            if (mWindow.io_tab_control.SelectedIndex == 0) {
                itemLeng = mWindow.list_test1.Items.Count;
            }
            else {
                itemLeng = mWindow.list_test2.Items.Count;
            }
            if (posiX > 753 && itemLeng > 14) {
                out_of_listview = true;
            }
            if (posiY > 499) {
                out_of_listview = true;
            }
            return out_of_listview;
        }

        #endregion

        #region 建構函式

        /// <summary>
        /// The new EnforceManager starts with its flag clear. Until a refresh reads the real mode,
        /// the first enforce click therefore offers to enter enforce mode.
        /// </summary>
        public ModuleTab2(QUABELIX_MainWindow quabeLix_MainWindow) {
            mWindow = quabeLix_MainWindow;

            this.mEnforceManager = new EnforceManager(mWindow);
        }

        private EnforceManager mEnforceManager;

        #endregion

        #region 事件
        /// <summary>
        /// The enforce check box is hidden on the input tab (index 0) and visible on any other tab.
        /// </summary>
        public void io_tab_control_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (mWindow.io_tab_control.SelectedIndex == 0) {
                mEnforceManager._SetEnforceHidder();
            }
            else {
                mEnforceManager._SetEnforceVisible();
            }
        }

        #endregion

        #region tools
        /// <summary>
        /// Returns "0x" followed by uppercase hex, with a leading zero below 0x10. Examples: 10
        /// gives "0x0A", 171 gives "0xAB" and 300 gives "0x12C".
        /// </summary>
        private string Int_2_hex(int data) {
            string tmp_str = "0x";
            if (data < 0x10) {
                tmp_str = tmp_str.Insert(tmp_str.Length, "0");
                tmp_str = tmp_str.Insert(tmp_str.Length, Convert.ToString(data, 16).ToUpper());
            }
            else {
                tmp_str = tmp_str.Insert(tmp_str.Length, Convert.ToString(data, 16).ToUpper());
            }
            return tmp_str;
        }

        /// <summary>
        /// Builds exactly eight binary digits, taking remainders from the lowest bit up and
        /// inserting each at the front. Only the low 8 bits appear. Example: 5 gives "00000101",
        /// and 300 gives "00101100", the bits of 44.
        /// </summary>
        private string Int_2_bin(int data) {
            string str = "";
            int remaind;
            int accdtd = data;
            remaind = accdtd % 2;
            str = remaind.ToString();
            accdtd = data / 2;
            try {
                for (int i = 0; i < 7; i++) {
                    remaind = accdtd % 2;
                    str = str.Insert(0, remaind.ToString());
                    accdtd = accdtd / 2;
                }
            }
            catch (Exception e) {
                GeLog._LogLog(e);
            }
            return str;
        }




        /// <summary>
        /// Set to true by the button handler when a user who is not an admin asks for enforce mode,
        /// just before the admin mode radio button is checked.
        /// </summary>
        public bool NeedToChangeMode {
            get;
            set;
        }

        /// <summary>
        /// Overload with no admin check. After the change, enforce_checkBox is set back to the
        /// EnforceManager flag, so a cancelled or failed change leaves the box showing the mode the
        /// program holds rather than the user's click.
        /// </summary>
        public void buttonEnforceClicked() {
            this.Enforce_Mode_Change();
            GeLog._LogLog(System.DateTime.Now.ToString());
            GeLog._LogLog("-> Start Into checkedChanged ----");
            GeLog._LogLog("-> IsChecked:" + this.mWindow.enforce_checkBox.IsChecked.ToString());
            this.mWindow.enforce_checkBox.IsChecked = this.CheckedByProgram;
            GeLog._LogLog(System.DateTime.Now.ToString());
            GeLog._LogLog("-> IsChecked INTO:" + this.mWindow.enforce_checkBox.IsChecked.ToString());
            GeLog._LogLog("-> OVER ----");
        }

        /// <summary>
        /// Only admin mode may change the mode. Otherwise the user sees the noadmin_enforce message
        /// (code 3), NeedToChangeMode is set and the admin mode radio button is checked. In both
        /// cases the check box is reset to the held flag, as in the other overload.
        /// </summary>
        public void buttonEnforceClicked(object sender, RoutedEventArgs e) {
            if (mWindow.admin.IfAdminMode) {
                this.Enforce_Mode_Change();
            } else {
                _Give_Message(MessageTypes.noadmin_enforce);

                this.NeedToChangeMode = true;
                //ischecked by programs
                this.mWindow.rb_AdminMode.IsChecked = true;

            }

            GeLog._LogLog(System.DateTime.Now.ToString());
            GeLog._LogLog("-> Start Into checkedChanged ----");
            GeLog._LogLog("-> IsChecked:"+this.mWindow.enforce_checkBox.IsChecked.ToString());
            this.mWindow.enforce_checkBox.IsChecked = this.CheckedByProgram;
            GeLog._LogLog(System.DateTime.Now.ToString());
            GeLog._LogLog("-> IsChecked INTO:" + this.mWindow.enforce_checkBox.IsChecked.ToString());
            GeLog._LogLog("-> OVER ----");
        }

        /// <summary>
        /// Passes through the EnforceManager flag and logs each read.
        /// </summary>
        public bool CheckedByProgram {
            get {
                GeLog._LogLog(System.DateTime.Now.ToString());
                GeLog._LogLog("-> Get CheckedByProgram from ModuleTab2");
                return this.mEnforceManager.CheckedByProgram;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string prop) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// Holds one flag, the enforce state as this program last set it, either from the mode read
        /// back during a refresh or from a confirmed change. The On and Off text methods keep
        /// enforce_checkBox equal to that flag. Every read and write of the flag is logged.
        /// </summary>
        private class EnforceManager {
            private QUABELIX_MainWindow mWindow;

            public EnforceManager(QUABELIX_MainWindow mWindow) {
                this.mWindow = mWindow;
                CheckedByProgram = false;
            }

            private bool checkedByProgram = false;
            #region Internal Methods

            /// <summary>
            /// Called at the end of Make_Output_View, so the box becomes usable once an output view
            /// exists.
            /// </summary>
            internal void _ChangeEnforceToEnable() {
                mWindow.enforce_checkBox.IsEnabled = true;
            }

            /// <summary>
            /// The result is the negation of _CheckIfEnforceOn, which reads the same flag, so
            /// exactly one of the two is true.
            /// </summary>
            internal bool _CheckIfEnforceOff() {
                bool _ret = !CheckedByProgram;
                GeLog._LogLog(System.DateTime.Now.ToString());
                GeLog._LogLog("-> Check if enforce OFF from EnforceManager");
                GeLog._LogLog("-> Result: "+_ret.ToString());

                return _ret;
            }

            internal bool _CheckIfEnforceOn() {
                bool _ret = CheckedByProgram;
                GeLog._LogLog(System.DateTime.Now.ToString());
                GeLog._LogLog("-> Check if enforce ON from EnforceManager");
                GeLog._LogLog("-> Result: " + _ret.ToString());

                return _ret;
            }

            /// <summary>
            /// Sets the box before the flag. Both end false.
            /// </summary>
            internal void _makeEnforceTextOff() {
                mWindow.enforce_checkBox.IsChecked = false;
                CheckedByProgram = false;
                GeLog._LogLog(System.DateTime.Now.ToString());
                GeLog._LogLog("-> Make IsChecked OFF EnforceManager");

            }

            internal void _makeEnforceTextOn() {
                mWindow.enforce_checkBox.IsChecked = true;
                CheckedByProgram = true;
                GeLog._LogLog(System.DateTime.Now.ToString());
                GeLog._LogLog("-> Make IsChecked ON EnforceManager");

            }

            internal void _SetEnforceHidder() {
                mWindow.enforce_checkBox.Visibility = Visibility.Hidden;
            }

            internal void _SetEnforceVisible() {
                mWindow.enforce_checkBox.Visibility = Visibility.Visible;
            }

            /// <summary>
            /// The flag is backed by checkedByProgram and logs its value on every get and set.
            /// </summary>
            public bool CheckedByProgram {
                get {
                    GeLog._LogLog(System.DateTime.Now.ToString());
                    GeLog._LogLog("-> Get CheckedByProgram from EnforceManager");
                    GeLog._LogLog("-> >> Value: " + this.checkedByProgram.ToString());
                    return checkedByProgram;
                }

                set {
                    checkedByProgram = value;
                    GeLog._LogLog(System.DateTime.Now.ToString());
                    GeLog._LogLog("-> Set CheckedByProgram from EnforceManager");
                    GeLog._LogLog("-> >> Value: " + this.checkedByProgram.ToString());
                }
            }

            #endregion Internal Methods
        }
        /// <summary>
        /// Empties both views. NeedReset goes through the latch, so it stays silent if a latched
        /// message has already been shown.
        /// </summary>
        public void _clearTab2AllBecauseModulehavebeenReconnected() {
            this.ObservableObj_in.Clear();
            this.ObservableObj_out.Clear();
            this._Give_Message2(MessageTypes.NeedReset);
        }

        #endregion
    }
}
