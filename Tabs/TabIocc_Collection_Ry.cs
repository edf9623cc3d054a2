/*
 * Reads the output (RY) bytes of a master unit and of its registered slaves over an NFC link and
 * shows them as rows of an observable list. _UpdateTunnel drives _update_ry_list. That method
 * opens the link and reads the unit id, the output point count, the diagnose length and the
 * station offsets into the shared mastr object. It then fetches the master's own output bytes and
 * the slaves' bytes, builds display_list, and copies it into RyList on the window's dispatcher
 * thread. Each step fills mastr, mst_output_data or display_list for the next one, so the steps
 * must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Quabelix.DataCollections;
using Quabelix.AddCommand;
using Quabelix.MasterSlave;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;
using Quabelix.BasicDef;
using Quabelix.Props;
using Quabelix.DataAdapter;

namespace Quabelix.Tabs
{
    /// <summary>
    /// RY输出数据的读取与显示
    /// </summary>
    public class TabIocc_Collection_Ry : DataAdapter.DataAdapter_NFC, INeedToKnowSourceWindow
    {
        /// <summary>
        /// 错误类型定义
        /// 0：从站通道错误
        /// 1：添加添加不了
        /// 2：通道值错误
        /// </summary>
        public enum MessageTypes 
        {
            /// <summary>
            /// 0：StrTable.StrTab2ErrChnl
            /// </summary>
            rstr_tab2_erronchnl, 
            /// <summary>
            /// 1：StrTable.StrTab2NewMstErr
            /// </summary>
            newmsterr, 
            /// <summary>
            /// 2：StrTable.StrTab2ErrInPtss
            /// </summary>
            erroninptss
        };
        /// <summary>
        /// 声明与update刷新消息的执行代理
        /// </summary>
        private delegate  void Updata_Wirelessloglist_Handler();
        
        /// <summary>
        /// 声明用于显示列表的变量
        /// </summary>
        public ObservableCollection<RxRyRw> RyList
            = new ObservableCollection<RxRyRw>();
        /// <summary>
        /// 声明依赖window
        /// </summary>
        private Window windowSource;
        /// <summary>
        /// 声明主站总计输出点数数组
        /// 主站输出点+从站具有输出的点数
        /// </summary>
        public int master_output_size;
        /// <summary>
        /// 声明作为主站对象
        /// </summary>
        private TabIoccMaster mastr=new TabIoccMaster ();
        /// <summary>
        /// 声明是否为主站
        /// </summary>
        public bool if_master;
        /// <summary>
        /// 声明主站输出点
        /// </summary>
        private int mst_out_pts = 0;
        /// <summary>
        /// 声明主站输出数据
        /// </summary>
        public List<byte> mst_output_data = new List<byte>();
        /// <summary>
        /// 声明WSC占用
        /// </summary>
        public int wsc;
        /// <summary>
        /// 声明用于显示输入数据的数组
        /// </summary>
        public List<RxRyRw> display_list = new List<RxRyRw>();
        /// <summary>
        /// 声明构造函数
        /// </summary>
        public TabIocc_Collection_Ry()
        {
            // Only logs construction; RyList, display_list, mst_output_data and mastr are already
            // allocated by their field initializers.
            GeLog._LogLog(ToString() + " initialazing Base Function.");
        }
        /// <summary>
        /// 获取窗口内容
        /// </summary>
        /// <param name="winin">窗口</param>
        public void _TransWindowSource(Window winin)
        {
            // Must be set before _UpdateTunnel runs, because _refresh_rylist dispatches the list
            // copy through this window's Dispatcher, and a null window throws there.
            windowSource = winin;
        }
        /// <summary>
        /// TabIocc_Collection_RIABasic获取文件时,ry没有任何实质,仅为ry_list
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            // Saving has nothing to write for the RY view, so the flag passed in is ignored and
            // success is reported.
            return true;
        }
        /// <summary>
        /// 消化来自CCLinkDiag的界面刷新信息,将info显示出来
        /// </summary>
        /// <param name="ret">来自CCLinkDiag的Raddle信息</param>
        /// <returns>重发错误程序包,是否继续该功能包</returns>
        public bool _Update(bool ret)
        {
            // Passes the flag straight through; the actual reading happens in _UpdateTunnel.
            return ret;
        }
        /// <summary>
        /// 重置工作文件,须在功能块之前调用_Cear()
        /// </summary>
        internal void _Cear()
        {
            //主站配置文件不需要重置
            mastr.InfoForTDI.Clear();
            // Resets sizes, flags, the diagnose list, output bytes, the diagnose mode and the
            // registered slaves so a new read does not mix with values from an earlier one;
            // display_list and RyList are not touched here and are rebuilt by _update_ry_list.
            master_output_size = 0;
            mastr.sys_diagnose_size = 0;
            wsc = 0;
            mastr.error_flag = false;
            if_master = false;
            mastr.diagnose_list.Clear();
            mastr.output_data.Clear();
            mastr.MasterDiagMode = Master.MasterDiagModes.None;
            mastr.RegistedSlaveList.Clear();
        }
        public bool _UpdateTunnel(bool ret)
        {
            // When called with false, _update_ry_list does nothing and returns false.
            ret = _update_ry_list(ret);
            return ret;
        }
        #region 按钮事件
        /// <summary>
        /// 经测试研究可知
        /// 0xE0 PID 仅在93系列上的cclinc卡才有
        /// 0x21 输出点数,仅远程IO卡才有
        /// 命令中的Org字段,输出顺序，01，0x21 =0x11 ,0x42,0x43 =0x11 ，针对RX列表
        /// _check_power 在txfunction中来检测的,具体见TxFunction
        /// 修改1.09.2b1迭代方式为通道号迭代，每个通道号下再分曹位迭代
        /// </summary>
        /// <param name="ret">功能判定条件</param>
        private bool _update_ry_list(bool ret)
        {
            // A false flag skips everything, including opening and closing the NFC link.
            if (ret)
            {
                Cmd1_01All ar01 = new Cmd1_01All();
                // If the link cannot be made ready, no reads are attempted.
                ret = ar01._MakeNfcReady();
                if (ret)
                {
                    // Each step receives the previous result; get_offset and get_slave_io do
                    // nothing when it is false, so a failed read stops the later exchanges.
                    // _updatepb advances the progress bar between the steps.
                    ret = get_pid(ret, mastr);
                    _updatepb();
                    // Fills mastr with the doubled output point count, MasterMaxSlaveNum,
                    // DiagnoseLength and the output offset of each registered slave, which
                    // get_slave_io and check_slv_online rely on later.
                    ret = get_offset(ret, mastr);
                    _updatepb();
                    TabIoccMaster master_tiocc = mastr;
                    // The wrapper list is rebuilt on every run, so it holds exactly one
                    // TabIoccSlave for each slave in the current RegistedSlaveList.
                    master_tiocc.registedSlaveList_New.Clear();
                    foreach (Slave sla_tunnel in mastr.RegistedSlaveList)
                    {
                        master_tiocc.registedSlaveList_New.Add(new TabIoccSlave(sla_tunnel));
                    }
                    // Reads the master's own output bytes into mst_output_data, sized by the point
                    // count that get_offset stored in InfoForTDI.OutNum.
                    ret = get_self_out(ret);
                    _updatepb();
                    ret = get_slave_io(ret, mastr);
                    _updatepb();
                    // display_list is the staging list built off the UI thread; it is cleared here
                    // so rows from an earlier run are not kept.
                    display_list.Clear();
                    // Rows are built even when an earlier step failed, but they are copied to
                    // RyList only if ret is still true.
                    _update_rylist_data();
                    _updatepb();
                    if (ret)
                    {
                        _refresh_rylist(mastr, windowSource);
                    }
                }
                // The link opened above is closed whether the reads returned true or false.
                ar01._CloseNFC();
            }
            return ret;
        }

        private bool get_pid(bool ret, TabIoccMaster mastr)
        {
            // Four single-part id fields are followed by one plain text holder; the same list is
            // passed as request and as reply, so the command fills these objects in place.
            Cmd1_01All ar01 = new Cmd1_01All();
            List<object> cml_input_lst = new List<object>();
            try
            {
                for (int i = 0; i < 4; i++)
                {
                    cml_input_lst.Add(new Prop_Text_RF("ids", 1, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
                }
                cml_input_lst.Add(new Prop_Text("ids"));
                StringBuilder temp_str_impt = new StringBuilder();
                ret = ar01._DoCmd(ret, cml_input_lst, cml_input_lst);
                if (ret)
                {
                    // The parts are joined in list order, i = 0 to 3. The result goes both into
                    // the trailing text item and into mastr.UnitId, which later fills the PID
                    // column of every master row.
                    foreach (object i in cml_input_lst)
                    {
                        if (i is Prop_Text_RF)
                        {
                            Prop_Text_RF j = (Prop_Text_RF)i;
                            temp_str_impt.Append(j.Text);
                        }
                    }
                    IText oText = (IText)cml_input_lst[cml_input_lst.Count - 1];
                    oText.Text = temp_str_impt.ToString();
                    mastr.UnitId = oText.Text;
                }
                else
                {
                    ret = false;
                }
            }
            catch (System.Exception ae)
            {
                // Any exception in the exchange is logged and reported as a false result rather
                // than thrown to the caller.
                GeLog._LogLog(ae);
                ret = false;
            }
            DebugKits._DummyMethod();
            return ret;
        }

        private bool get_offset(bool ret, TabIoccMaster mastr)
        {
            // The master's tunnel data must refresh before the point count and the diagnose length
            // are read; &= keeps a failure passed in from get_pid.
            ret &= mastr.UpdateTunnelData(true);
            if (ret)
            {
                Cmd1_01All ar01 = new Cmd1_01All();
                ar01._MakeNfcReady();
                // _get_out_points overwrites ret, so its result alone decides whether
                // _get_diagnoselength runs.
                ret = _get_out_points(ref mst_out_pts);
                ret = _get_diagnoselength(ret, mastr);
                // As in the input list: each station's output offset follows the previous one,
                // and get_io_data takes its bytes from the shared reply by these offsets.
                if (ret)
                {
                    // The master's point count, already doubled by _get_out_points, seeds the
                    // offset chain; each slave then receives the value returned for the station
                    // before it.
                    int off_set = mastr.CalcOutputOffset((int)this.mastr.InfoForTDI.OutNum.Content);
                    foreach (Slave slave in mastr.RegistedSlaveList)
                    {
                        off_set = slave._CalcOffset_Output(off_set);
                    }
                }
            }
            return ret;
        }

        private bool get_self_out(bool ret)
        {
            // OutNum.Content holds the doubled count written by _get_out_points. A value that does
            // not parse leaves master_output_size at 0 and hands false on to Cmd1_29.
            ret = int.TryParse(mastr.InfoForTDI.OutNum.Content.ToString(), out master_output_size);
            Cmd1_29 cmd1_29 = new Cmd1_29();
            List<object> tunnelData = new List<object>();
            ret = cmd1_29._DoCmd(ret, null, tunnelData);
            if (ret)
            {
                // The first byte of the Cmd1_29 reply is passed unchanged as the only parameter of
                // Cmd1_12, whose reply is the list of master output bytes.
                int org_comm = (byte)tunnelData[0];
                Cmd1_12 cmd1_12 = new Cmd1_12();
                List<object> tunnelData_out = new List<object>();
                ret = cmd1_12._DoCmd(true, new List<object>() { org_comm }, tunnelData_out);
                // Channel 0 means the master itself; getByteOrder returns true when the byte-order
                // bit asks for the slot data to be reordered.
                bool insert = getByteOrder(ret, 0);
                List<object> data_new = new List<object>();
                if (insert)
                {
                    makeDataByOrderOut(tunnelData_out, ref data_new, 0);
                }
                else
                {
                    // Without reordering, the raw reply list is used as it is.
                    data_new = tunnelData_out;
                }

                if (ret)
                {
                    try
                    {
                        // Each element is converted to a byte. A value outside 0..255, or one that
                        // cannot be converted, throws; the exception is only logged, which leaves
                        // mst_output_data partly filled while ret stays true.
                        mst_output_data.Clear();
                        for (int i = 0; i < data_new.Count; i++)
                        {
                            mst_output_data.Add(Convert.ToByte(data_new[i]));
                        }

                        // Zeros pad the list up to master_output_size, counting from the raw reply
                        // length. For example, a size of 32 with a 20-element reply adds 12 zeros,
                        // so master rows past the reply show 0x00.
                        for (int j = tunnelData_out.Count; j < master_output_size; j++)
                        {
                            mst_output_data.Add(0);
                        }
                    }
                    catch (System.Exception e)
                    {
                        GeLog._LogLog(e);
                    }
                }
                else
                {
                    DebugKits._DummyMethod();
                }
            }
            return ret;
        }

        private bool get_slave_io(bool ret, TabIoccMaster mastr)
        {
            if (ret)
            {
                List<object> tunnelData_out = new List<object>();
                // The request size is the sum of every registered slave's OutNum, so one Cmd1_14
                // reply carries all slave outputs; each slave takes its part by the offsets set in
                // get_offset.
                int output_size = 0;
                foreach (Slave slv in mastr.RegistedSlaveList)
                {
                    output_size += Convert.ToInt16(slv.OutNum);
                }
                ret = new Cmd1_14()._DoCmd(true, new List<object>() { output_size }, tunnelData_out);

                if (ret)
                {
                    // RegistedSlaveList_Tabiocc[0] is evaluated only inside the loop body, so an
                    // empty list never reaches that index.
                    foreach (TabIoccSlave slv in mastr.RegistedSlaveList_Tabiocc)
                    {
                        slv.get_io_data(tunnelData_out, mastr.MasterMaxSlaveNum, false, mastr.RegistedSlaveList_Tabiocc[0].TheSlave);
                    }
                }
            }
            return ret;
        }
        #endregion


        #region 界面更新类函数



        /// <summary>
        /// 用于针对update显示在LogList的更新
        /// </summary>
        private void _refresh_rylist(TabIoccMaster mastr, Window wd)
        {
            GeLog._LogLog(ToString() + "TabIocc try to update  display after NFC success.");
            // Invoke blocks until the copy has run on the window's UI thread; an
            // ObservableCollection raises its change notifications on the thread that changes it,
            // and WPF views only accept them on their own thread.
            wd.Dispatcher.Invoke(new Updata_Wirelessloglist_Handler(_update_rylist_invoker));
        }

        /// <summary>
        /// 用于针对refresh的跨线程调用
        /// </summary>
        private void _update_rylist_invoker()
        {
            try
            {
                // RyList is refilled from display_list; an exception part way through is logged
                // and leaves RyList partly filled.
                this.RyList.Clear();
                foreach (RxRyRw DisplayTableRow in display_list)
                {
                    this.RyList.Add(DisplayTableRow);
                }
            }
            catch (System.Exception ae)
            {
                GeLog._LogLog(ae);
            }
        }
        /// <summary>
        /// RIA模式，用于在get数据完成后更新RYList的数据
        /// 不再更新RIABASIC中的表头数据
        /// </summary>
        private void _update_rylist_data()
        {
            // The branch is chosen by whether wsc was read and parsed, not by if_master. Any
            // successful read lists master and slave rows, and a failed read takes the else
            // branch, which adds no rows.
            bool ret = check_if_master(true);
            string dataSource_ = "";
            string add_ = "--";
            // address_ is a running bit address shared by master and slave rows. It grows by 8 for
            // each byte row, so slave rows continue where the master rows end.
            int address_ = 0;

            if (ret)
            {
                ///更新主站
                dataSource_ = DisplayString.showstr.GetString("rstr_tab2_mout");
                for (int i = 0; i < master_output_size; i++)
                {
                    string address_prefix = "";
                    string current_address = "";
                    if (ret)
                    {
                        // Addresses are padded to three hex digits: 0 gives 0x000, 8 gives 0x008
                        // and 0x40 gives 0x040.
                        if (address_ < 0x9)
                        {
                            address_prefix = "00";
                            current_address = address_.ToString("x");

                            address_prefix = address_prefix.Insert(address_prefix.Length, current_address);
                        }
                        else if (address_ < 0x99)
                        {
                            address_prefix = "0";
                            current_address = address_.ToString("x");
                            address_prefix = address_prefix.Insert(address_prefix.Length, address_.ToString("x"));
                        }
                        else
                        {
                            address_prefix = address_.ToString("x");
                        }
                    }
                    // get_self_out pads mst_output_data to master_output_size. If it is still
                    // shorter, the missing rows are skipped and address_ does not advance for
                    // them.
                    if (i < mst_output_data.Count)
                    {
                        display_list.Add(new RxRyRw()
                        {
                            ADD = "0x" + address_prefix,
                            WSCH = add_,
                            PID = mastr.UnitId,
                            DATA_BYTE = int_2_hex(mst_output_data[i]),
                            DATA_BIT = int_2_bin(mst_output_data[i]),
                            DS = dataSource_
                        });
                        address_ += 0x8; ;//每一个字节数据地址定位加8
                    }
                }
                // Slaves are listed in registration order, and each adds one row per output byte.
                // An OutNum that does not parse gives 0 rows for that slave.
                foreach (TabIoccSlave slvrgstd in mastr.RegistedSlaveList_Tabiocc)
                {
                    dataSource_ = DisplayString.showstr.GetString("rstr_tab2_sout");
                    int temp_slave_out_num = 0;
                    int.TryParse(slvrgstd.TheSlave.OutNum, out temp_slave_out_num);
                    try
                    {
                        ///更新从站
                        for (int i = 0; i < temp_slave_out_num; i++)
                        {
                            string address_prefix = "";
                            string current_address = "";
                            if (ret)
                            {
                                // The same three-digit padding applies below 0xFF, so 0xF8 gives
                                // 0x0f8. From 0xFF up, the second and lowest bytes of address_
                                // (little-endian host) are printed, the low one with two digits,
                                // so 0x108 gives 0x108.
                                if (address_ < 0x9)
                                {
                                    address_prefix = "00";
                                    current_address = address_.ToString("x");
                                    address_prefix = address_prefix.Insert(address_prefix.Length, current_address);
                                }
                                else if (address_ < 0xFF)
                                {
                                    address_prefix = "0";
                                    current_address = address_.ToString("x");
                                    address_prefix = address_prefix.Insert(address_prefix.Length, address_.ToString("x"));
                                }
                                else
                                {
                                    byte[] tp = BitConverter.GetBytes(address_);
                                    address_prefix = tp[1].ToString("x") + tp[0].ToString("x2");
                                }
                            }
                            // The online check sends its own Cmd1_08 request for every byte row,
                            // not once per slave. An online slave shows its byte and PID; rows
                            // past its output_data are skipped without advancing address_.
                            if (check_slv_online(slvrgstd, mastr.MasterMaxSlaveNum))
                            {
                                if (i < slvrgstd.output_data.Count)
                                {
                                    display_list.Add(new RxRyRw()
                                    {
                                        ADD = "0x" + address_prefix,
                                        WSCH = slvrgstd.TheSlave.ChannelText,
                                        PID = slvrgstd.TheSlave.UnitId,
                                        DATA_BYTE = int_2_hex(slvrgstd.output_data[i]),
                                        DATA_BIT = int_2_bin(slvrgstd.output_data[i]),
                                        DS = dataSource_
                                    });
                                    address_ += 0x8;
                                }
                            }
                            else if (slvrgstd.TheSlave.IsDummy)
                            {
                                // A slave that is not online but marked IsDummy is listed as
                                // reserved, with N/A values. A dummy slave that reports online
                                // takes the branch above and shows data.
                                display_list.Add(new RxRyRw()
                                {
                                    ADD = "0x" + address_prefix,
                                    WSCH = slvrgstd.TheSlave.ChannelText,
                                    PID = DisplayString.showstr.GetString("rstr_tab2_na"),
                                    DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na"),
                                    DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na"),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_resrout")
                                });
                                address_ += 0x8; ;
                            }
                            else if (!check_slv_online(slvrgstd, mastr.MasterMaxSlaveNum))
                            {
                                // An offline slave still gets one row per output byte, marked with
                                // the connection-error source, so the address numbering stays
                                // continuous.
                                display_list.Add(new RxRyRw()
                                {
                                    ADD = "0x" + address_prefix,
                                    WSCH = slvrgstd.TheSlave.ChannelText,
                                    PID = DisplayString.showstr.GetString("rstr_tab2_na"),
                                    DATA_BYTE = DisplayString.showstr.GetString("rstr_tab2_na"),
                                    DATA_BIT = DisplayString.showstr.GetString("rstr_tab2_na"),
                                    DS = DisplayString.showstr.GetString("rstr_tab2_connerr")
                                });
                                address_ += 0x8; ;
                            }
                            else
                            {
                                address_ += 0x8; ;
                            }
                            _updatepb();
                        }
                    }
                    catch (System.Exception e)
                    {
                        // An exception in one slave is logged, and the loop goes on with the next
                        // slave.
                        GeLog._LogLog(e);
                    }
                    _updatepb();
                }
            }
            else
            {
                // No rows are added here, so display_list stays empty. mastr.wsc is padded to
                // three decimal digits: 7 gives 007 and 42 gives 042.
                dataSource_ = DisplayString.showstr.GetString("rstr_tab2_sout");
                if (mastr.wsc < 10)
                {
                    add_ = "00";
                    add_ = add_.Insert(add_.Length, mastr.wsc.ToString());
                }
                else if (mastr.wsc < 100)
                {
                    add_ = "0";
                    add_ = add_.Insert(add_.Length, mastr.wsc.ToString());
                }
                else
                {
                    add_ = mastr.wsc.ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// 更新主站(1站 32或16)远程xy互换32和16
        /// 核心更新者
        /// 主站输出点数为输出点+从站输出点
        /// </summary>
        /// <param name="mst_out_pts">输出点</param>
        /// <returns>是否执行完毕</returns>
        private bool _get_out_points(ref int mst_out_pts)
        {
            // Reads the output point field as decimal text through a Cmd1_01All exchange that
            // fills the request list in place.
            bool result = true;
            Cmd1_01All ar01 = new Cmd1_01All();
            List<object> cml_input_lst = new List<object>();
            cml_input_lst.Add(new Prop_Text_RF("out", 4, 2, 0, 7, 
                PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            cml_input_lst.Add(new Prop_Text("out"));
            StringBuilder temp_str_impt = new StringBuilder();
            try
            {
                result = ar01._DoCmd(result, cml_input_lst, cml_input_lst);
                if (result)
                {
                    /// <summary>
                    /// 可能导致选择EX2-16oE点 16位操作16点 
                    /// 输出正常为远程RX16点，实际输入应该为RX16点
                    /// 选择16 16 可能导致存在RX32的操作。导致读取RX错误
                    /// </summary>
                    foreach (object i in cml_input_lst)
                    {
                        if (i is Prop_Text_RF)
                        {
                            Prop_Text_RF j = (Prop_Text_RF)i;
                            temp_str_impt.Append(j.Text);
                        }
                    }
                    // The parsed count is doubled before it is stored, so 16 becomes 32. This
                    // doubled value in InfoForTDI.OutNum is what get_self_out and CalcOutputOffset
                    // read, and the ref field mst_out_pts holds it too.
                    result = int.TryParse(temp_str_impt.ToString(), out  mst_out_pts);
                    if (!result)
                    {
                        // Non-numeric text shows the input-points message and returns false; a
                        // failed command shows the new-master message.
                        _Give_Message(MessageTypes.erroninptss);
                    }
                    else {
                        mst_out_pts *= 2;
                        this.mastr.InfoForTDI.OutNum.Content = mst_out_pts;
                    }
                }
                else
                {
                    _Give_Message(MessageTypes.newmsterr);
                    result = false;
                }
            }
            catch (System.Exception e)
            {
                GeLog._LogLog(e);
                result = false;
            }
            DebugKits._DummyMethod();
            return result;
        }
        private bool _get_diagnoselength(bool ret, TabIoccMaster mastr)
        {
            if (ret)
            {
                Cmd1_01 ar01 = new Cmd1_01();
                Prop_ComboBox_RF prop_cb = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7);
                prop_cb.Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() { "0", "15", "31", "63", "127", "4" } };
                ret = ar01._DoCmd(ret, new List<object>() { prop_cb }, new List<object>() { prop_cb });
                if (ret)
                {
                    int diagnose_size;
                    // Prop_Value 1 to 4 gives 16, 32, 64 or 128 through the doubling loop. That
                    // makes MasterMaxSlaveNum 15, 31, 63 or 127, matching the option texts 1 to 4,
                    // and DiagnoseLength 2, 4, 8 or 16 bytes.
                    if (prop_cb.Prop_Value == 0)
                    {
                        // With 0 the size stays 0, which gives MasterMaxSlaveNum -1 and
                        // DiagnoseLength 0, so check_slv_online reports every slave with a
                        // non-negative ChannelIndex as offline.
                        diagnose_size = 0;
                    }
                    else
                    {
                        diagnose_size = 16;
                    }
                    try
                    {
                        for (int i = 1; i < prop_cb.Prop_Value; i++)
                        {
                            diagnose_size = diagnose_size * 2;
                        }
                    }
                    catch (System.Exception e)
                    {
                        GeLog._LogLog(e);
                    }
                    ///得到MASTER最大从站号
                    mastr.MasterMaxSlaveNum = diagnose_size - 1;
                    ///如果最后的选择是4站最大从站号是3 对诊断数据作出限制，1.40.0.0b时修改
                    ///使用新的计算可以使用5(4站)选项
                    mastr.DiagnoseLength = (mastr.MasterMaxSlaveNum + 1) / 8;
                    // Value 5, the option shown as 4, would reach 256 through the loop; it is
                    // replaced here by fixed values.
                    if (prop_cb.Prop_Value == 5)
                    {
                        mastr.MasterMaxSlaveNum = 4;
                        mastr.DiagnoseLength = 2;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// 检测是否发现master.
        /// </summary>
        /// <param name="result">是否继续执行的条件</param>
        /// <returns>获取的result</returns>
        private bool check_if_master(bool result)
        {
            if (result)
            {
                // Reads the wsc field as decimal text in the same in-place request and reply style
                // as _get_out_points.
                Cmd1_01All ar = new Cmd1_01All();
                List<object> cml_input_lst = new List<object>();
                cml_input_lst.Add(new Prop_Text_RF("wsc", 2, 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
                cml_input_lst.Add(new Prop_Text("wsc"));
                StringBuilder temp_str_impt = new StringBuilder();
                try
                {
                    result = ar._DoCmd(result, cml_input_lst, cml_input_lst);
                    if (result)
                    {
                        temp_str_impt = new StringBuilder();
                        foreach (object i in cml_input_lst)
                        {
                            if (i is Prop_Text_RF)
                            {
                                Prop_Text_RF j = (Prop_Text_RF)i;
                                temp_str_impt.Append(j.Text);
                            }
                        }
                        // The parsed number goes into the wsc field. 0xFE (254) sets if_master,
                        // any other number clears it, and non-numeric text shows the channel-error
                        // message and returns false.
                        result = int.TryParse(temp_str_impt.ToString(), out wsc);
                        if (!result)
                        {
                            _Give_Message(MessageTypes.rstr_tab2_erronchnl);
                        }
                        else
                        {
                            if (wsc == 0xFE)
                            {
                                if_master = true;
                            }
                            else
                            {
                                if_master = false;
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // An exception is logged and turned into false, which sends
                    // _update_rylist_data down its no-rows branch.
                    GeLog._LogLog(e);
                    result = false;
                }
            }
            return result;
        }

        internal bool check_slv_online(TabIoccSlave slavemember, int max_slave)
        {
            bool result = true;
            bool ret_do = false;
            List<object> lstback = new List<object>();
            // The reply is a bitmap of DiagnoseLength bytes with one bit per channel, least
            // significant bit first. A failed command or a short reply counts as offline.
            result = new Cmd1_08()._DoCmd(result, new List<object>() { this.mastr.DiagnoseLength }, lstback);
            if (slavemember != null)
            {
                // A null slave, or one whose ChannelIndex is above max_slave, also counts as
                // offline.
                if (slavemember.TheSlave.ChannelIndex > max_slave || !result || slavemember.TheSlave.ChannelIndex / 8 >= lstback.Count)
                {
                    ret_do = false;
                }
                else
                {
                    // For example, ChannelIndex 10 reads byte 10 / 8 = 1 and tests the mask 1 <<
                    // (10 % 8) = 0x04.
                    byte temp = (byte)lstback[slavemember.TheSlave.ChannelIndex / 8];
                    if ((temp & (1 << slavemember.TheSlave.ChannelIndex % 8)) != 0)
                    {
                        ret_do = true;
                    }
                }
            }
            return ret_do;
        }

        #region 消息发生器
        /// <summary>
        /// 用于产生消息
        /// </summary>
        /// <param name="mt">信息的类型</param>
        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }

        /// <summary>
        /// 用于产生消息
        /// </summary>
        /// <param name="sn">信息的序号</param>
        public void _GiveMessage(int sn)
        {
            // The cursor is reset to the arrow before the modal box. A number other than 0, 1 or 2
            // only logs and resets the cursor.
            GeLog._LogLog(ToString() + "  _Give_Message ");
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            switch (sn)
            {
                case 0:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erronchnl"));
                    break;
                case 1:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_newmsterr"));
                    break;
                case 2:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_erroninptss"));
                    break;
            }
        }
        #endregion
        /// <summary>
        /// 获取高低byte顺序
        /// </summary>
        private bool getByteOrder(bool ret,int channelIndex) {
            bool flag = false;
            bool insert = false;
            List<object> tunnelData_out=new List<object> ();
            // Channel 0 asks the master through Cmd1_72; any other channel asks through Cmd2_43
            // with that channel number.
            if (channelIndex == 0)
            {
                ret = new Cmd1_72()._DoCmd(ret, new List<object>() { 0 }, tunnelData_out);
            }
            else {
                ret = new Cmd2_43()._DoCmd(ret, new List<object>() { channelIndex, 0 }, tunnelData_out);
            }
            if (tunnelData_out.Count>0)
            {
                // Bit 4 of the second reply element picks the order. With 0x13 the bit is set and
                // the result is false (keep order); with 0x03 it is clear and the result is true
                // (reorder). An empty reply also gives false.
                int temp_byte_order = ((byte)tunnelData_out[1] & 0x10) >> 4;
                if (temp_byte_order == 1)
                {
                    insert = false;
                }
                else
                {
                    insert = true;
                }

            }
            return insert;
        }


        /// <summary>
        /// 根据字节序调整一下输出数据顺序 低字节向前还是高字节向前
        /// 低字节在前，高字节在前；
        /// </summary>
        private void makeDataByOrderOut(List<object> data,ref List<object> data_new,int channel) {
            int slot_nums = 0; //插槽号
            // If GetSlotNum fails, slot_nums stays 0 and data_new is left empty.
            bool ret = GetSlotNum(ref slot_nums, channel);
            if (slot_nums != 0)
            {
                int position = 0;
                for (int i = 0; i < slot_nums; i++)
                {//循环插槽数
                    List<object> tunnelData_out = new List<object>();
                    _GetIoSize(channel, i, tunnelData_out);
                    int io_len = 0;
                    // Each slot's reply gives its type in element 0 and its byte count in the low
                    // nibble of element 1, so 0x24 gives 4. A reply with fewer than two elements
                    // ends the walk, and later slots are not copied.
                    if (tunnelData_out.Count >1)
                    {
                        io_len = (int)tunnelData_out[1] & 0x0F;
                    }
                    else {
                        break;
                    }

                    if (io_len > 0)
                    {
                        int temp_type = (int)tunnelData_out[0];
                        // Types 0x20 to 0x25 have each byte pair swapped: with io_len 4 and bytes
                        // a b c d at position, the output is b a d c. The extra ++j makes j step
                        // by two.
                        if (temp_type >= 0x20 && temp_type <= 0x25)
                        {
                            for (int j = position; j < position + io_len; j++)
                            {
                                data_new.Add(data[j + 1]);
                                data_new.Add(data[j]);
                                ++j;
                            }
                        }
                        else {
                            // Other slot types are copied in their original order.
                            for (int j = position; j < position + io_len; j++)
                            {
                                data_new.Add(data[j]);
                            }
                        }
                        // position is the running index into the raw reply, so the slots must be
                        // walked in slot order.
                        position += io_len;
                    }
                }
            }
        }

        /// <summary>
        /// 获取插槽数
        /// </summary>
        /// <param name="slot_nums">插槽数</param>
        /// <param name="chl">通道号</param>
        private bool GetSlotNum(ref int slot_nums, int chl) {
            bool result;
            List<object> mst_nms = new List<object>();
            AddCmd cmd;
            // Channel 0 is answered by Cmd1_22 and other channels by Cmd2_04; both receive the
            // channel number.
            if (chl == 0)
            {
                cmd = new Cmd1_22();
            }
            else {
                cmd = new Cmd2_04();
            }
            result = cmd._DoCmd(true, new List<object>() { chl }, mst_nms);
            if (result) {
                try
                {
                    // An empty reply, or a first element that does not parse, throws inside the
                    // try. It is logged as a predefined error, returns false and leaves slot_nums
                    // unchanged.
                    slot_nums = int.Parse(mst_nms[0].ToString());
                }
                catch (System.Exception ae)
                {
                    GeLog._LogLog(ae.ToString() + this.ToString() + " no slots num", GeLog.LogLevels.PredefinedError);
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取输入输出size
        /// </summary>
        /// <param name="chnlin">0=啥主站，1=cpu</param>
        /// <param name="slotindex">插槽号</param>
        private void _GetIoSize(int chnlin, int slotindex,List<object>receiveData)
        {
            // The command result is dropped; callers judge success only by how many elements
            // arrive in receiveData.
            if (chnlin == 0)
            {
                Cmd1_23 i = new Cmd1_23();
                i._DoCmd(true,new List<object>() { slotindex},receiveData);
            }
            else {
                Cmd2_05 j = new Cmd2_05();
                j._DoCmd(true, new List<object>() { chnlin,slotindex }, receiveData);
            }
        }
        /// <summary>
        /// int转换成hex,用于字节和地址的转换
        /// </summary>
        /// <param name="data">字节或者地址</param>
        /// <returns>带前缀0x的字符串</returns>
        private string int_2_hex(int data) {
            string data_hex = "0x";
            //使小于16的数字表示出来都是xx构成
            if (data < 0x10)
            {
                data_hex = data_hex.Insert(data_hex.Length, "0");
                data_hex = data_hex.Insert(data_hex.Length, Convert.ToString(data, 16).ToUpper());
            }
            else
            {
                data_hex = data_hex.Insert(data_hex.Length, Convert.ToString(data, 16).ToUpper());
            }
            return data_hex;
        }
        /// <summary>
        /// 整型数据转换成8位的2进制数
        /// </summary>
        /// <param name="data">整型数据</param>
        /// <returns>8位二进制字符串</returns>
        private string int_2_bin(int data)
        {
            string str;
            int src;
            // The lowest bit is taken first and each further bit is inserted in front, eight bits
            // in all, so 5 gives 00000101. Higher bits are dropped, so 300 gives 00101100.
            int i = data % 2;
            str = i.ToString();
            src = data / 2;
            try
            {
                for (i = 0; i < 7; i++)
                {
                    str = str.Insert(0, (src % 2).ToString());
                    src = src / 2;
                }
            }
            catch (System.Exception w)
            {
                GeLog._LogLog(w);
            }
            return str;
        }
        
    }
}
