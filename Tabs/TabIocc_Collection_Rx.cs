/*
 * Reads a device's master and slave input bytes over NFC through numbered command objects and
 * turns them into display rows in RxList. _UpdateTunnel opens NFC and then runs a chain of reads:
 * unit id, input point count and connection-point setting, master input bytes, then the combined
 * slave input block. It then rebuilds RxList on the window's UI thread and closes NFC. Each step
 * takes the previous step's bool result, so a failure passes false down the chain. Most results
 * are kept in fields and in the shared mastr object, and the display step reads them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.DataAdapter;
using Quabelix.LanguageResource;
using Quabelix.MasterSlave;
using Quabelix.Props;
using Quabelix.ToolKits;


namespace Quabelix.Tabs
{
    /// <summary>
    /// Adapter for the input-collection tab: it pulls input data from the device and exposes it as
    /// rows of address, channel, id and byte/bit values.
    /// </summary>
    public class TabIocc_Collection_Rx : DataAdapter_NFC, INeedToKnowSourceWindow
    {
        #region 私有成员变量
        /// <summary>
        /// Window whose Dispatcher builds RxList. It must be set through _TransWindowSource before
        /// _UpdateTunnel gets as far as the refresh, because it is dereferenced there without a
        /// check.
        /// </summary>
        private Window windowSource;
        //关键的数据结构之一，其产生必须依赖底层通讯
        public ObservableCollection<RxRyRw> RxList = new ObservableCollection<RxRyRw>() ;
        //用作偏移量，转义时才有用
        private int off_set = 0 ;
        //在nfc后要用到的变量，用作判断
        private int mst_in_pts = 0;
        /// <summary>
        /// Master input bytes, reordered by slot type when needed, then zero-padded; one RxList row
        /// is made per byte.
        /// </summary>
        public List<byte> mst_input_data = new List<byte>();
        /// <summary>
        /// Channel value read by check_if_master; 254 marks the device as master and drives
        /// if_master.
        /// </summary>
        public int wsc = 0 ;
        /// <summary>
        /// Written by _get_mastermaxslavenum: 15, 31, 63 or 127 for combo indexes 1–4, -1 for index
        /// 0, and 4 for index 5.
        /// </summary>
        public int MasterMaxSlaveNum = 0 ;//在rx模式下才有效
        /// <summary>
        /// Set true only when the channel read in check_if_master gives 254.
        /// </summary>
        public bool if_master = false ;
        /// <summary>
        /// Set by _get_system_io to sixteen times the decimal count read from the device.
        /// </summary>
        public int sys_input = 0 ;//系统输入，在rx模式下才有效
        /// <summary>
        /// Copied in get_self_in from the doubled point count; it is the number of master rows to
        /// list and the length padding aims for.
        /// </summary>
        public int master_input_size = 0;//master自身的数据大小，在rx模式下才有效
        //resister list
        private TabIoccMaster mastr = new TabIoccMaster() ;
        #endregion
        /// <summary>
        /// Only logs; no device access happens until _UpdateTunnel is called.
        /// </summary>
        public TabIocc_Collection_Rx()
        {
            // Logs the type name so later log lines can be matched to this instance.
            GeLog._LogLog(this.ToString() + " initialazing Base Function.");//log control
        }
        #region tunnel mode
        //透传
        public void _TransWindowSource(Window winin)
        {
            // Stores the window used later to marshal RxList updates onto its UI thread.
            this.windowSource = winin;
        }
        //every different module will add different defferent in/out pts,数据采集器 没有slave,数据控制器有slave;
        public int DiagnoseLength { get; set; } //in rx mode, need this data which can confirm slave connect online or not
        /// <summary>
        /// Returns true whatever ret is passed in; nothing is written to the device here.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            bool btn_ret = true;
            return btn_ret;

        }
        /// <summary>
        /// Passes ret straight through.
        /// </summary>
        public bool _Update(bool ret)
        {
            return ret;
        }
        /// <summary>
        /// Resets the master's cached info (tree info replaced by a new instance), diagnostics,
        /// registered slaves and the size and channel fields. RxList, mst_input_data, off_set and
        /// DiagnoseLength are left as they are.
        /// </summary>
        internal void _Cear()
        {
            mastr.InfoForTDI.Clear();
            mastr.InfoForTDI = new Quabelix.TreeDetailItems.TDIInfos();
            master_input_size = 0;
            sys_input = 0;
            wsc = 0;
            mastr.error_flag = false;
            if_master = false;
            mastr.diagnose_list.Clear();
            mastr.input_data.Clear();
            mastr.MasterDiagMode = Master.MasterDiagModes.None;
            MasterMaxSlaveNum = 0;
            mastr.RegistedSlaveList.Clear();
        }
        /// <summary>
        /// Entry point for a refresh: ret false skips all device access and returns false.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            ret = _update_rx_list(ret);
            return ret;
        }
        #endregion tunnel mode
        #region private control group
        /// <summary>
        /// Opens NFC, runs the read chain in a fixed order, refreshes the display only if every
        /// step so far succeeded, and closes NFC whenever opening was attempted. The order matters:
        /// get_offset fills the slave list and point counts that get_self_in, get_slave_io and the
        /// display rely on.
        /// </summary>
        private bool _update_rx_list(bool ret)
        {
            if (ret)
            {
                Cmd1_01All c1_01a = new Cmd1_01All();
                // If NFC cannot be made ready, the read chain is skipped, but _CloseNFC below
                // still runs.
                ret = c1_01a._MakeNfcReady();
                if (ret)
                {
                    _updatepb();
                    ret = get_pid(ret, mastr);
                    for (int i = 0; i < 10; i++)
                    {
                        _updatepb();
                    }
                    ret = get_offset(ret, mastr);
                    _updatepb();
                    // Rebuilds the wrapper list from scratch so slaves from an earlier refresh are
                    // not kept.
                    this.mastr.registedSlaveList_New.Clear();
                    foreach (Slave slavePointInfo in mastr.RegistedSlaveList)
                    {
                        this.mastr.registedSlaveList_New.Add(new TabIoccSlave(slavePointInfo));
                    }
                    ret = get_self_in(ret);
                    _updatepb();
                    ret = get_slave_io(ret, mastr);
                    _updatepb();
                    if (ret)
                    {
                        // Runs only when every read succeeded, so a partial read never replaces
                        // the displayed rows.
                        _refresh_rxlist(this.windowSource);
                    }
                    _updatepb();
                }
                c1_01a._CloseNFC();
            }
            return ret;
        }

        #region 与底层打交道的部分function
        /// <summary>
        /// Reads four hex fields into four Prop_Text_RF items in the same list used for request and
        /// reply, then joins their texts in list order into mastr.UnitId. A command failure or
        /// exception gives false and leaves UnitId unchanged.
        /// </summary>
        private bool get_pid(bool ret, TabIoccMaster mastr)
        {
            Cmd1_01All c1_01a = new Cmd1_01All();
            List<object> lstr = new List<object>();
            try
            {
                for (int i = 0; i < 4; i++)
                {
                    lstr.Add(new Prop_Text_RF("ids", 1, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
                }
                lstr.Add(new Prop_Text("ids"));
                StringBuilder ids = new StringBuilder();
                ret = c1_01a._DoCmd(ret, lstr, lstr);
                if (ret)
                {
                    foreach (object lo in lstr)
                    {
                        if (lo is Prop_Text_RF)
                        {
                            Prop_Text_RF lf = (Prop_Text_RF)lo;
                            ids.Append(lf.Text);
                        }
                    }
                    // The last list item is the plain Prop_Text; it receives the joined id text as
                    // well.
                    IText iids = (IText)lstr[lstr.Count - 1];
                    iids.Text = ids.ToString();
                    mastr.UnitId = iids.Text;
                }
                else
                {
                    ret = false;
                }

            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret = false;
            }
            DebugKits._DummyMethod();
            return ret;
        }
        /// <summary>
        /// Refreshes the master's tunnel data, then reads the input point count and the
        /// connection-point setting. It then chains the input offset through the master and every
        /// registered slave in order.
        /// </summary>
        private bool get_offset(bool ret, TabIoccMaster mastr)
        {
            // The &= still calls UpdateTunnelData even when ret is already false; only the result
            // is combined.
            ret &= mastr.UpdateTunnelData(true);
            if (ret)
            {
                Cmd1_01All c1_01a = new Cmd1_01All();
                c1_01a._MakeNfcReady();
                // The ref argument writes straight into the mst_in_pts field, and ret is replaced
                // here, so an earlier false is not carried past this line.
                ret = this._get_in_points(ref this.mst_in_pts);
                ret = _get_diagnoselength(ret, mastr);//确认master下方有多少个可连接的点，在rx模式下有效 //经测试必须NFC后才可获得setting
                // The master's offset is computed from the doubled point count, and each slave
                // then adds its own share on top of the running value.
                off_set = mastr.CalcInputOffset((int)this.mastr.InfoForTDI.InNum.Content);
                foreach (Slave slave in mastr.RegistedSlaveList)
                {
                    off_set = slave._CalcOffset_Input(off_set);
                }
            }
            return ret;
        }
        /// <summary>
        /// Thin guard: reads system I/O only when ret is true.
        /// </summary>
        private bool get_iosize(bool ret)
        {
            if (ret)
            {
                ret = this._get_system_io(ret);//获取系统总输出/输入点，rx模式下使用
            }
            return ret;
        }
        /// <summary>
        /// Reads the master's own input bytes. Cmd1_28 returns the length to read, Cmd1_11 reads
        /// that many, and the bytes are reordered per slot if getByteOrder asks for it. The result
        /// is then padded with zeros toward master_input_size.
        /// </summary>
        private bool get_self_in(bool ret)
        {
            // Copies the doubled input point count into master_input_size through a string
            // round-trip.
            ret &= int.TryParse(this.mst_in_pts.ToString(), out this.master_input_size);
            Cmd1_28 c1_28 = new Cmd1_28();
            List<object> send_data = new List<object>();
            ret = c1_28._DoCmd(ret, null, send_data);
            if (ret)
            {
                // The first reply item is unboxed as a byte, so the read length is at most 255.
                int readLength = (byte)send_data[0];
                Cmd1_11 c1_11 = new Cmd1_11();
                List<object> lstData = new List<object>();
                ret = c1_11._DoCmd(ret, new List<object>() { readLength }, lstData);

                List<object> newDataRead = new List<object>();
                // Channel 0 means the master itself, so the byte-order query uses Cmd1_72.
                if (getByteOrder(ret, 0))
                {
                    makeDataByOrderIn(lstData, ref newDataRead, 0);
                }
                else
                {
                    newDataRead = lstData;
                }

                if (ret)
                {
                    try
                    {
                        mst_input_data.Clear();
                        for (int i = 0; i < newDataRead.Count; i++)
                        {
                            mst_input_data.Add(Convert.ToByte(newDataRead[i]));
                        }
                        // Padding counts from the raw read length, not the reordered one. For
                        // example, 6 bytes read with master_input_size 8 adds 2 zeros.
                        for (int i = lstData.Count; i < this.master_input_size; i++)
                        {
                            mst_input_data.Add(0);
                        }
                    }
                    catch (Exception exc)
                    {
                        GeLog._LogLog(exc);
                    }

                }
                else
                {
                    DebugKits._DummyMethod();
                    _Give_Message(MessageTypes.rstr_tab2_erronread);
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Adds up InNum over all registered slaves, reads that many bytes in one Cmd1_13 call, and
        /// lets each TabIoccSlave take its share. Every call receives the master's max slave number
        /// and the first wrapped slave's Slave as reference.
        /// </summary>
        private bool get_slave_io(bool ret, TabIoccMaster mastr)
        {
            if (ret)
            {
                List<object> lstData = new List<object>();
                int slv_io_len = 0;
                Cmd1_13 c113 = new Cmd1_13();
                foreach (Slave temp in mastr.RegistedSlaveList)
                {
                    // InNum is converted with Convert.ToInt16, so a value that is not numeric
                    // throws here; this method does not catch it.
                    slv_io_len += Convert.ToInt16(temp.InNum);
                }

                // true is passed rather than ret; the ret check just above already guarantees it.
                ret = c113._DoCmd(true, new List<object>() { slv_io_len }, lstData);
                if (ret)
                {
                    for (int i = 0; i < mastr.RegistedSlaveList_Tabiocc.Count; i++)
                    {
                        TabIoccSlave theSlave_tabiocc = mastr.RegistedSlaveList_Tabiocc[i];
                        theSlave_tabiocc.get_io_data(lstData, mastr.MasterMaxSlaveNum, true, mastr.RegistedSlaveList_Tabiocc[0].TheSlave);
                    }
                }
            }
            return ret;
        }




        /*以下是实际上更新控件的部分函数*/
        private void _refresh_rxlist(Window wd)
        {
            GeLog._LogLog(this.ToString() + "TabIocc try to update  display after NFC success.");
            // Invoke is synchronous, so the read chain waits until the rows are rebuilt on the UI
            // thread.
            wd.Dispatcher.Invoke(new Updata_Wirelessloglist_Handler(this._update_rxlist_invoker), new object[0]);
        }
        /// <summary>
        /// Rebuilds RxList: master rows first, then each slave's rows, with a shared bit address
        /// that advances by 8 for every row added. If the channel read fails, only the channel text
        /// is formatted and no rows are added. Any exception is logged and leaves RxList partly
        /// filled.
        /// </summary>
        private void _update_rxlist_invoker()
        {
            try
            {
                RxList.Clear();
                // btemp is whether the channel read and parse succeeded, not the master flag;
                // if_master is set separately inside check_if_master.
                bool btemp = check_if_master(true);
                    string mst_name = "";
                    string slv_num = "--";
                    int add_counter = 0;
                    string add_str = "";
                    string add_str_temp = "";

                    if (btemp)//我设置的必须是master
                    {
                        mst_name = DisplayString.showstr.GetString("rstr_tab2_min");
                        for (int i = 0; i < this.master_input_size; i++)
                        {
                            if (btemp)
                            {
                                // Builds a 3-digit hex address. Counters below 15 get "00" in
                                // front (8 gives "008"), counters up to 255 get "0" (16 gives
                                // "010"), and larger ones take the high byte's hex plus the low
                                // byte as two digits (264 = 0x108 gives "108").
                                if (add_counter < 15)
                                {
                                    add_str = "00";
                                    add_str_temp = add_counter.ToString("x");
                                    add_str = add_str.Insert(add_str.Length, add_str_temp);
                                }
                                else if (add_counter <= 255)
                                {
                                    add_str = "0";
                                    add_str_temp = add_counter.ToString("x");
                                    add_str = add_str.Insert(add_str.Length, add_counter.ToString("x"));
                                }
                                else
                                {
                                    byte[] temp = BitConverter.GetBytes(add_counter);
                                    add_str =  temp[1].ToString("x") + temp[0].ToString("x2");
                                }
                            }

                            // A row is added, and the address advanced, only for bytes actually
                            // read; padding beyond mst_input_data.Count gives no row.
                            if (i < this.mst_input_data.Count)
                            {
                                RxList.Add(new RxRyRw() { ADD = "0x" + add_str, WSCH = slv_num, PID = mastr.UnitId, DATA_BYTE = int_2_hex(mst_input_data[i]), DATA_BIT = int_2_bin(mst_input_data[i]), DS = mst_name });
                                add_counter += 8;
                            }
                        }

                        bool bonline = false;
                        foreach (var slave in this.mastr.RegistedSlaveList_Tabiocc)
                        {
                            string slv_name = Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tab2_sin");
                            int slv_in_size;
                            // A slave with a non-numeric InNum parses to 0 and gets no rows.
                            int.TryParse(slave.TheSlave.InNum, out slv_in_size);
                            // Sends a fresh Cmd1_08 diagnose read for every slave.
                            bonline = check_slv_online(slave, this.mastr.MasterMaxSlaveNum);
                            for (int i = 0; i < slv_in_size; i++)
                            {
                                if (btemp)
                                {
                                    if (add_counter < 15)
                                    {
                                        add_str = "00";
                                        add_str_temp = add_counter.ToString("x");
                                        add_str = add_str.Insert(add_str.Length, add_str_temp);
                                    }
                                    else if (add_counter <= 255)
                                    {
                                        add_str = "0";
                                        add_str_temp = add_counter.ToString("x");
                                        add_str = add_str.Insert(add_str.Length, add_counter.ToString("x"));
                                    }
                                    else
                                    {
                                        byte[] temp = BitConverter.GetBytes(add_counter);
                                        add_str =  temp[1].ToString("x") + temp[0].ToString("x2");
                                    }
                                }
                                // Online slaves list their real bytes. Offline slaves still get
                                // one placeholder row per input byte: "reserved" for dummy slaves
                                // and "connection error" for the rest. This keeps the addresses of
                                // later slaves the same.
                                if (bonline)
                                {
                                    if (i < slave.input_data.Count)
                                    {
                                        RxList.Add(new RxRyRw() { ADD = "0x" + add_str, WSCH = slave.TheSlave.ChannelText, PID = slave.TheSlave.UnitId, DATA_BYTE = this.int_2_hex(slave.input_data[i]), DATA_BIT = this.int_2_bin(slave.input_data[i]), DS = slv_name });
                                        add_counter += 8;
                                    }
                                }
                                else
                                {
                                    if (slave.TheSlave.IsDummy)
                                    {
                                        RxList.Add(new RxRyRw() { ADD = "0x" + add_str, WSCH = slave.TheSlave.ChannelText, PID = DisplayString.showstr.GetString("rstr_tab2_na"), DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na"), DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na"), DS = DisplayString.showstr.GetString("rstr_tab2_resrin") });
                                        add_counter += 8;
                                    }
                                    else
                                        if (!bonline)
                                        {
                                            RxList.Add(new RxRyRw() { ADD = "0x" + add_str, WSCH = slave.TheSlave.ChannelText, PID = DisplayString.showstr.GetString("rstr_tab2_na"), DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na"), DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na"), DS = DisplayString.showstr.GetString("rstr_tab2_connerr") });
                                            add_counter += 8;
                                        }
                                        else
                                        {
                                            add_counter += 8;
                                        }
                                }
                                this._updatepb();
                            }
                        }
                        this._updatepb();
                    }
                    else
                    {
                        mst_name = Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tab2_sin");
                        // Pads the channel number to three digits, for example 7 gives "007" and
                        // 42 gives "042".
                        if (this.wsc < 10)
                        {
                            slv_num = "00";
                            slv_num = slv_num.Insert(slv_num.Length, this.wsc.ToString());
                        }
                        else if (this.wsc < 100)
                        {
                            slv_num = "0";
                            slv_num = slv_num.Insert(slv_num.Length, this.wsc.ToString());
                        }
                        else
                        {
                            slv_num = this.wsc.ToString();
                        }

                    }

            }
            catch (Exception exc)
            {
                GeLog._LogLog(exc);
            }
        }
        /// <summary>
        /// Reads the input point field as decimal text, parses it, doubles it and stores it in both
        /// the ref argument and mastr.InfoForTDI.InNum. For example, a reading of 16 gives 32. A
        /// parse failure leaves 0 in the ref argument and shows a message.
        /// </summary>
        private bool _get_in_points(ref int mst_in_pts)
        {
            bool ret = true;
            Cmd1_01All cmd1_01a = new Cmd1_01All();
            List<object> inputList = new List<object>();
            inputList.Add(new Prop_Text_RF("in", 4, 1, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            inputList.Add(new Prop_Text("in"));
            StringBuilder st = new StringBuilder();
            try
            {
                ret = cmd1_01a._DoCmd(ret, inputList, inputList);
                if (ret)
                {
                    foreach (object li in inputList)
                    {
                        if (li is Prop_Text_RF)
                        {
                            Prop_Text_RF inputItem = (Prop_Text_RF)li;
                            st.Append(inputItem.Text);
                        }
                    }
                    ret = int.TryParse(st.ToString(), out mst_in_pts);
                    if (!ret)
                    {
                        _Give_Message(MessageTypes.erroninptss);
                    }
                    else
                    {//如果长度正确，则设定
                        mst_in_pts *= 2;
                        this.mastr.InfoForTDI.InNum.Content = mst_in_pts;
                    }
                }
                else
                {
                    // The command itself failed, which is reported separately from a parse
                    // failure.
                    _Give_Message(MessageTypes.newmsterr);
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret = false;
            }
            DebugKits._DummyMethod();
            return ret;
        }
        /// <summary>
        /// Reads the diagnose-mode combo and maps indexes 0, 1 and 2 to None, Simple and Advance;
        /// index 3 or any other value leaves MasterDiagMode unchanged.
        /// </summary>
        private bool _get_masterdiagmode(bool ret, TabIoccMaster mastr)
        {
            if (ret)
            {
                Prop_ComboBox_RF cmb_rf = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_diagnose"), 4, 3, 4, 5);
                cmb_rf.Prop_Content = new PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>()
                {
                    DisplayString.showstr.GetString("rstr_combo_no_diagnose"),
                    DisplayString.showstr.GetString("rstr_combo_simple_diagnose"),
                    DisplayString.showstr.GetString("rstr_combo_advance_diagnose")
                }
                };
                Cmd1_01 c1_01 = new Cmd1_01();
                ret = c1_01._DoCmd(ret, new List<object>() { cmb_rf }, new List<object>() { cmb_rf });
                if (ret)
                {
                    switch (cmb_rf.Prop_Value)
                    {
                        case 0:
                            mastr.MasterDiagMode = Quabelix.MasterSlave.Master.MasterDiagModes.None; break;
                        case 1:
                            mastr.MasterDiagMode = Quabelix.MasterSlave.Master.MasterDiagModes.Simple; break;
                        case 2:
                            mastr.MasterDiagMode = Quabelix.MasterSlave.Master.MasterDiagModes.Advance; break;
                        case 3:
                        default: break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Maps the connection-point combo index to a slave limit on mastr. Index 0 gives count 0;
        /// any other index starts at 16 and doubles once per step above 1. So index 1 gives 16, 2
        /// gives 32, 3 gives 64 and 4 gives 128.
        /// </summary>
        private bool _get_diagnoselength(bool ret, TabIoccMaster mastr)
        {
            if (ret)
            {
                Cmd1_01 c1_01 = new Cmd1_01();
                Prop_ComboBox_RF cmb1_rf = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7);
                cmb1_rf.Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() { "0", "15", "31", "63", "127", "4" } };
                //------------------------------------
                // following combobox is also very important
                //-------------------------------------
                ret = c1_01._DoCmd(ret, new List<object>() { cmb1_rf }, new List<object>() { cmb1_rf });//确定diagnose length
                if (ret)
                {
                    int count = 0;
                    if (cmb1_rf.Prop_Value == 0)
                    {
                        count = 0;
                    }
                    else
                    {
                        count = 16;
                    }
                    try
                    {
                        for (int i = 1; i < cmb1_rf.Prop_Value; i++)
                        {
                            count *= 2;
                        }
                    }
                    catch (Exception exc)
                    {
                        GeLog._LogLog(exc);
                    }

                    // Limit is count-1 and the diagnose length is one byte per 8 points. For
                    // example, index 4 gives 127 and 16 bytes, while index 0 gives -1 and 0 bytes.
                    mastr.MasterMaxSlaveNum = count - 1;
                    mastr.DiagnoseLength = (mastr.MasterMaxSlaveNum + 1) / 8;
                    // Index 5 ("4" in the options) is special-cased to 4 slaves and a 2-byte
                    // diagnose block.
                    if (cmb1_rf.Prop_Value == 5)
                    {
                        mastr.MasterMaxSlaveNum = 4;
                        mastr.DiagnoseLength = 2;
                    }
                }

            }
            return ret;
        }

        /// <summary>
        /// Reads the system input field as decimal text and stores sixteen times its value in
        /// sys_input. A parse failure stores 0 and returns false; a command failure shows a message
        /// and returns the command's result.
        /// </summary>
        private bool _get_system_io(bool ret)
        {
            Cmd1_01All cmd1_01all = new Cmd1_01All();
            List<object> lst_obj = new List<object>();
            lst_obj.Add(new Prop_Text_RF("sys_input", 4, 6, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            lst_obj.Add(new Prop_Text("sys_input"));
            StringBuilder st_tmp = new StringBuilder();
            try
            {
                ret = cmd1_01all._DoCmd(ret, lst_obj, lst_obj);
                if (ret)
                {
                    foreach (object li in lst_obj)
                    {
                        if (li is Prop_Text_RF)
                        {
                            Prop_Text_RF RF = li as Prop_Text_RF;
                            st_tmp.Append(RF.Text);
                        }
                    }
                    int get_pts = 0;
                    ret = int.TryParse(st_tmp.ToString(), out get_pts);
                    if (!ret)
                    {
                        _Give_Message(MessageTypes.rstr_tab2_erroninputpts);
                    }
                    get_pts = get_pts * 16;
                    this.sys_input = get_pts;
                }
                else
                {
                    _Give_Message(MessageTypes.rstr_tab2_error);
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret = false;
            }
            DebugKits._DummyMethod();
            return ret;
        }
        /// <summary>
        /// Same mapping as _get_diagnoselength but writes this object's MasterMaxSlaveNum and
        /// DiagnoseLength. ret is handed to the command without being checked first.
        /// </summary>
        internal bool _get_mastermaxslavenum(bool ret, TabIoccMaster mastr)
        {
            Cmd1_01 c1_01 = new Cmd1_01();
            Prop_ComboBox_RF cmb1_rf = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7);
            cmb1_rf.Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() { "0", "15", "31", "63", "127", "4" } };
            //------------------------------------
            // following combobox is also very important
            //-------------------------------------
            ret = c1_01._DoCmd(ret, new List<object>() { cmb1_rf }, new List<object>() { cmb1_rf });//确定have number of points
            if (ret)
            {
                int count = 0;
                if (cmb1_rf.Prop_Value == 0)
                {
                    count = 0;
                }
                else
                {
                    count = 16;
                }
                try
                {
                    for (int i = 1; i < cmb1_rf.Prop_Value; i++)
                    {
                        count *= 2;
                    }
                }
                catch (Exception exc)
                {
                    GeLog._LogLog(exc);
                }

                this.MasterMaxSlaveNum = count - 1;
                this.DiagnoseLength = (this.MasterMaxSlaveNum + 1) / 8;
                if (cmb1_rf.Prop_Value == 5)
                {
                    this.MasterMaxSlaveNum = 4;
                    this.DiagnoseLength = 2;
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads the diagnose bitmap and returns the bit for the slave's channel: byte
        /// ChannelIndex/8, bit ChannelIndex%8. For example, channel 10 checks mask 0x04 in byte 1.
        /// A null slave, a channel above max_slave, a failed read or a missing byte all give false.
        /// </summary>
        internal bool check_slv_online(TabIoccSlave slavemember, int max_slave)
        {
            bool back = true;
            bool online = false;
            List<object> diagnose_data = new List<object>();
            Cmd1_08 c1_8 = new Cmd1_08();
            // The length sent comes from mastr.DiagnoseLength, not from max_slave.
            back = c1_8._DoCmd(back, new List<object>() { this.mastr.DiagnoseLength }, diagnose_data);
            if (slavemember != null)
            {
                if (slavemember.TheSlave.ChannelIndex > max_slave || !back || slavemember.TheSlave.ChannelIndex / 8 >= diagnose_data.Count)
                {
                    online = false;
                }
                else
                {
                    byte tempb = (byte)diagnose_data[slavemember.TheSlave.ChannelIndex / 8];
                    if ((tempb & (1 << (slavemember.TheSlave.ChannelIndex % 8))) != 0)
                    {
                        online = true;
                    }
                }
            }
            return online;
        }
        /// <summary>
        /// Reads the channel field and sets wsc and if_master. The return value is only whether the
        /// read and parse succeeded.
        /// </summary>
        private bool check_if_master(bool result)
        {
            if (result)
            {
                Cmd1_01All cmd1_01a = new Cmd1_01All();
                List<object> wsc_obj = new List<object>();
                wsc_obj.Add(new Prop_Text_RF("wsc", 2, 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
                wsc_obj.Add(new Prop_Text("wsc"));
                StringBuilder st_tmp = new StringBuilder();
                try
                {
                    result = cmd1_01a._DoCmd(result, wsc_obj, wsc_obj);
                    if (result)
                    {
                        foreach (object li in wsc_obj)
                        {
                            if (li is Prop_Text_RF)
                            {
                                Prop_Text_RF RF = li as Prop_Text_RF;
                                st_tmp.Append(RF.Text);
                            }
                        }
                        result = int.TryParse(st_tmp.ToString(), out this.wsc);
                        if (!result)
                        {
                            _Give_Message(MessageTypes.rstr_tab2_erronchnl);
                        }
                        else
                        {
                            if (wsc == 254)
                            {
                                this.if_master = true;
                            }
                            else
                            {
                                this.if_master = false;
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    GeLog._LogLog(ex);
                    result = false;
                }
            }
            return result;
        }
        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }
        /// <summary>
        /// Restores the arrow cursor before the modal box and maps each code to the resource string
        /// of matching name. Unknown codes only log.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            GeLog._LogLog(this.ToString() + "  _Give_Message ");
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            switch (sn)
            {
                case (int)MessageTypes.rstr_tab2_erronchnl: MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tab2_erronchnl")); break;
                case (int)MessageTypes.newmsterr: MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tab2_newmsterr")); break;
                case (int)MessageTypes.erroninptss: MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tab2_erroninptss")); break;
                case (int)MessageTypes.rstr_tab2_erroninputpts: MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tab2_erroninputpts")); break;
                case (int)MessageTypes.rstr_tab2_error: MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tab2_error")); break;
                case (int)MessageTypes.rstr_tab2_erronread: MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tab2_erronread")); break;
                default: break;
            }
        }
        /// <summary>
        /// Queries slot format for a channel: Cmd1_72 for channel 0, Cmd2_43 otherwise. It returns
        /// true only when bit 4 (0x10) of the second reply byte is clear. An empty reply returns
        /// false, and the command result itself is not used.
        /// </summary>
        private bool getByteOrder(bool ret, int channelIndex)
        {
            bool retV = false;
            bool isWordMode = false;
            List<object> lst_receive = new List<object>();
            if (channelIndex == 0)
            {
                Cmd1_72 c1_72 = new Cmd1_72();
                retV = c1_72._DoCmd(ret, new List<object>() { 0 }, lst_receive);
            }
            else
            {
                Cmd2_43 c2_43 = new Cmd2_43();
                retV = c2_43._DoCmd(ret, new List<object>() { channelIndex, 0 }, lst_receive);
            }
            if (lst_receive.Count > 0)
            {
                int isWord = ((byte)lst_receive[1] & 0x10) >> 4;
                if (isWord == 1)
                    isWordMode = false; //16位  转换
                else
                    isWordMode = true; //8位 ；
            }
            return isWordMode;
        }
        /// <summary>
        /// Walks the channel's slots in order. For each slot it reads a type byte and a size (the
        /// upper nibble of the second reply byte) and copies that many bytes from data. Bytes are
        /// swapped in pairs when the type is 0x20–0x25; otherwise they are copied as they are. For
        /// example, size 4 over a,b,c,d gives b,a,d,c. It stops at the first slot whose size reply
        /// has fewer than two items.
        /// </summary>
        private void makeDataByOrderIn(List<object> data, ref List<object> data_new, int channel)
        {
            int slot_nums = 0;
            bool bRetV = GetSlotNum(ref slot_nums, channel);
            if (slot_nums != 0)
            {
                int counter = 0;
                for (int i = 0; i < slot_nums; i++)
                {
                    List<object> lstIosize = new List<object>();
                    _GetIoSize(channel, i, lstIosize);
                    int iosize = 0;
                    if (lstIosize.Count > 1)
                        iosize = (int)lstIosize[1] >> 4;
                    else
                        break;

                    if (iosize > 0)
                    {
                        int type = (int)lstIosize[0];
                        if (type >= 0x20 && type <= 0x25) //word mode
                        {
                            for (int j = counter; j < counter + iosize; j++)
                            {
                                data_new.Add(data[j + 1]);
                                data_new.Add(data[j]);
                                // Together with the loop's own increment, this moves j forward by
                                // two, so each pair is handled once.
                                j++;
                            }
                        }
                        else
                        {
                            for (int j = counter; j < counter + iosize; j++)
                            {
                                data_new.Add(data[j]);
                            }
                        }
                        counter += iosize;
                    }
                }
            }
        }
        /// <summary>
        /// Gets the slot count: Cmd1_22 for channel 0, Cmd2_04 otherwise. A first reply item that
        /// cannot be parsed is logged as an error, returns false and leaves slot_nums as it was.
        /// </summary>
        private bool GetSlotNum(ref int slot_nums, int chl)
        {
            AddCmd addcmd;
            if (chl == 0)
                addcmd = new Cmd1_22();
            else
                addcmd = new Cmd2_04();

            List<object> readCount = new List<object>();
            bool result = addcmd._DoCmd(true, new List<object>() { chl }, readCount);

            if (result)
            {
                try
                {
                    slot_nums = int.Parse(readCount[0].ToString());
                }
                catch (Exception ex)
                {
                    GeLog._LogLog(ex.ToString() + this.ToString() + " no slots num", GeLog.LogLevels.PredefinedError);
                    result = false;
                }
            }

            return result;
        }
        /// <summary>
        /// Fills receiveData with a slot's type and size reply; the command result is discarded, so
        /// callers check the reply count instead.
        /// </summary>
        private void _GetIoSize(int chnlin, int slotindex, List<object> receiveData)
        {
            if (chnlin == 0)
            {
                Cmd1_23 c1_23 = new Cmd1_23();
                c1_23._DoCmd(true, new List<object>() { slotindex }, receiveData);
            }
            else
            {
                Cmd2_05 c2_05 = new Cmd2_05();
                c2_05._DoCmd(true, new List<object>() { chnlin, slotindex }, receiveData);
            }
        }

        /// <summary>
        /// Uppercase hex with "0x" prefix, padded to two digits below 16: 10 gives "0x0A" and 200
        /// gives "0xC8".
        /// </summary>
        private string int_2_hex(int data)
        {
            string ret = "0x";
            if (data < 16)
            {
                ret = ret.Insert(ret.Length, "0");
                ret = ret.Insert(ret.Length, Convert.ToString(data, 16).ToUpper());
            }
            else
            {
                ret = ret.Insert(ret.Length, Convert.ToString(data, 16).ToUpper());
            }
            return ret;
        }
        /// <summary>
        /// Builds the low 8 bits, most significant first, by repeated division by 2. For example, 5
        /// gives "00000101" and 256 gives "00000000".
        /// </summary>
        private string int_2_bin(int data)
        {
            string ret;
            int temp = data % 2;
            ret = temp.ToString();
            int temp_d = data / 2;
            try
            {
                for (int i = 0; i < 7; i++)
                {
                    temp = temp_d % 2;
                    ret = ret.Insert(0, temp.ToString());
                    temp_d = temp_d / 2;
                }
            }
            catch (Exception exc)
            {
                GeLog._LogLog(exc);
            }
            return ret;
        }

        #endregion

        #endregion
        #region enum&delegate

        /// <summary>
        /// Each value selects one localized error text in _GiveMessage; the names mostly match the
        /// resource keys.
        /// </summary>
        public enum MessageTypes
        {
            rstr_tab2_erronchnl,
            newmsterr,
            erroninptss,
            rstr_tab2_erroninputpts,
            rstr_tab2_error,
            rstr_tab2_erronread
        }
        /// <summary>
        /// Signature used to marshal _update_rxlist_invoker onto the window's Dispatcher.
        /// </summary>
        private delegate void Updata_Wirelessloglist_Handler();
        #endregion
    }
}
