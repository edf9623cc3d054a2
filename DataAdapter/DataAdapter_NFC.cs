/*
 * Sets up the modFelicaLib NFC reader and runs it through a connect, check and close cycle.
 * Construction loads that library's cipher and MAC keys and its trans_mode flag. _make_nfc_ready
 * then clears errors, connects and sends a request, stopping at the first step whose error flags
 * are raised. A failure is kept in Error_Status, an ErrorTypes value whose position matches a
 * localized message in Error_Infomation, until _Clear_Error resets it. An optional progress bar is
 * ticked after each ready step and on close, and a ManualResetEvent is signalled when an operation
 * is marked finished.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Threading;
using Quabelix.NoWire;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;
using static Quabelix.LanguageResource.DisplayString;

#endregion

namespace Quabelix.DataAdapter
{
    public class DataAdapter_NFC : IUseProgressBar, IDisposable
    {
        #region Undisposed

        /// <summary>
        /// The returned name is the prefix of every log line this class writes.
        /// </summary>
        public override string ToString()
        {
            return "Data Adapter NFC";
        }

        /// <summary>
        /// Releases the wait handle; after this, _clr_nfc_running would throw because it calls Set
        /// on the disposed event.
        /// </summary>
        public void Dispose()
        {
            t.Dispose();
        }

        #endregion

        #region Error Types & Error Information String

        /// <summary>
        /// Static, so it applies to every adapter created afterwards; each constructor reads it and
        /// rewrites the library's shared keys and mode.
        /// </summary>
        public static bool NFCSecurityMode = true;

        /// <summary>
        /// The member order must stay in step with Error_Infomation: both hold 25 entries, and a
        /// member's position is the index of its message.
        /// </summary>
        public enum ErrorTypes
        {
            ErrAllClear,
            ErrCantClearModule,
            ErrConnect,
            ErrReq,
            ErrReadRF,
            ErrWriteRF,
            ErrReReadCheck,
            ErrReadSlvNum,
            ErrReadSlvDataByBlock,
            ErrReadSlvDataRemain,
            ErrWriteSlvNum,
            ErrWriteSlvDataByBlock,
            ErrWriteSlvDataRemain,
            ErrWriteRegiOverFlag,
            ErrWaitRegiOverTimeOut,
            ErrRegiStatusReadFailed,
            ErrRegiStatusIdle,
            ErrRegiStatusTimeout,
            ErrRegiStatusOK,
            ErrRegiStatusMissingSignal,
            ErrReReadFailed,
            ErrReReadSlvNumWrong,
            ErrReReadNull,
            ErrReReadDataBroken,
            ErrReReadDataWrong,
        }

        /// <summary>
        /// Static fields initialize in textual order, so this must stay above Error_Infomation;
        /// moved below it, ta would still be null there and those messages would lose their retry
        /// line.
        /// </summary>
        private static string ta = Environment.NewLine + showstr.GetString("rstr_message_retry_tryagain");

        /// <summary>
        /// Each message is built once, when the class is first used, from the language resources
        /// active at that moment. An entry is the error text plus, for most entries, a retry hint
        /// on a new line. The first entry is just the enum name, since ErrAllClear is not an error.
        /// </summary>
        public static List<string> Error_Infomation = new List<string>
        {
            ErrorTypes.ErrAllClear.ToString(),
            showstr.GetString("rstr_message_err_cant_clear_module")+Environment.NewLine+showstr.GetString("rstr_message_retry_open_app_again"),
            showstr.GetString("rstr_message_err_connect")+Environment.NewLine+showstr.GetString("rstr_message_retry_nfc_reconnect"),
            showstr.GetString("rstr_message_err_req")+Environment.NewLine+showstr.GetString("rstr_message_retry_pc_connect"),
            showstr.GetString("rstr_message_err_read_RF")+ta,
            showstr.GetString("rstr_message_err_write_RF")+ta,
            showstr.GetString("rstr_message_err_reread_Check")+Environment.NewLine+showstr.GetString("rstr_message_retry_tryagain"),
            showstr.GetString("rstr_message_err_read_slv_Num")+Environment.NewLine+showstr.GetString("rstr_message_retry_24v"),
            showstr.GetString("rstr_message_err_read_slv_DataByBlock"),
            showstr.GetString("rstr_message_err_read_slv_DataRemain"),
	        showstr.GetString("rstr_message_err_write_slv_Num")+Environment.NewLine+showstr.GetString("rstr_message_retry_24v"),
            showstr.GetString("rstr_message_err_write_slv_DataByBlock")+ta,
            showstr.GetString("rstr_message_err_write_slv_DataRemain")+ta,
            showstr.GetString("rstr_message_err_write_regi_OverFlag")+Environment.NewLine+showstr.GetString("rstr_message_retry_regi_again"),
            showstr.GetString("rstr_message_err_waitregi_OverTimeOut"),
	        showstr.GetString("rstr_message_err_regi_status_read_Failed")+Environment.NewLine+showstr.GetString("rstr_message_retry_press_refresh"),
            showstr.GetString("rstr_message_err_regi_status_Idle")+Environment.NewLine+showstr.GetString("rstr_message_retry_press_refresh"),
            showstr.GetString("rstr_message_err_regi_status_Timeout")+Environment.NewLine+showstr.GetString("rstr_message_retry_press_refresh"),
            showstr.GetString("rstr_message_err_regi_status_OK"),
            showstr.GetString("rstr_message_err_regi_status_MissingSignal")+ta,
            showstr.GetString("rstr_message_err_reread_Failed")+ta,
            showstr.GetString("rstr_message_err_reread_slvNumWrong")+Environment.NewLine+showstr.GetString("rstr_message_retry_press_refresh"),
            showstr.GetString("rstr_message_err_reread_Null")+Environment.NewLine+showstr.GetString("rstr_message_retry_press_refresh"),
            showstr.GetString("rstr_message_err_reread_DataBroken")+Environment.NewLine+showstr.GetString("rstr_message_retry_press_refresh"),
            showstr.GetString("rstr_message_err_reread_DataWrong")+Environment.NewLine+showstr.GetString("rstr_message_retry_press_refresh")
        };

        #endregion

        #region Processing Data [etc.] and Time Out

        /// <summary>
        /// When false, _make_nfc_ready skips all three steps and returns its input, and
        /// _close_nfc_connection skips the disconnect, so an already open connection is reused.
        /// </summary>
        public bool If_Need_A_New_Connection = true;

        /// <summary>
        /// Created unsignalled and set by _clr_nfc_running; nothing in this class resets it, so
        /// once set it stays set until a Reset call.
        /// </summary>
        protected ManualResetEvent t = new ManualResetEvent(false);

        protected int timeout_update_maxtime = 10000;

        protected bool if_timeout = false;

        protected bool nfc_ok = false;

        protected bool nfc_running = false;
        #endregion

        #region Progress Bar
        /// <summary>
        /// Passed unchanged to the progress bar on every update; it is stored only together with a
        /// non-null bar.
        /// </summary>
        private String progresspassword;
        private Tool_ProgressBar progressbar;
        #endregion

        #region Status

        public ErrorTypes Error_Status = ErrorTypes.ErrAllClear;

        #endregion

        #region 创建数据通讯适配器

        /// <summary>
        /// Leaves If_Need_A_New_Connection at true, so this adapter opens and closes its own
        /// connection.
        /// </summary>
        public DataAdapter_NFC()
        {
            GeLog._LogLog(ToString() + " initializing a NFC Data Adapter.");
            _chooseNFCSecurityMode();
        }

        /// <summary>
        /// 创建一个新的数据通讯适配器
        /// </summary>
        /// <param name="neednewcon">是否需要初始化一个新的NFC连接</param>
        public DataAdapter_NFC(bool neednewcon)
        {
            If_Need_A_New_Connection = neednewcon;
            _chooseNFCSecurityMode();
            GeLog._LogLog(ToString() + " initializing a NFC Data Adapter.");
        }
        #endregion
        /// <summary>
        /// Turns two 32-character hex strings into 16-byte cipher and MAC keys for the library and
        /// clears trans_mode; with NFCSecurityMode off, it only sets trans_mode and leaves any
        /// earlier keys in place.
        /// </summary>
        private void _chooseNFCSecurityMode()
        {
            if (NFCSecurityMode)
            {
                String strc = "00000000000000000000000000000000";
                String strm = "00000000000000000000000000000000";
                char[] chrc = strc.ToCharArray();
                char[] chrm = strm.ToCharArray();
                List<byte> chryCipher = new List<byte>();
                List<byte> chryMac = new List<byte>();

                // i and j always move together, so the body runs only at odd i and joins chars i-1
                // and i into one byte; for example, 'A','7' gives 0xA << 4 | 0x7 = 0xA7. A
                // character that is not a hex digit makes Convert.ToByte throw.
                for (int i = 0, j = 0; i < chrc.Length; i++)
                {
                    if (j % 2 == 1)
                    {
                        int a = Convert.ToByte(chrc[i - 1].ToString(), 16) << 4 |
                                Convert.ToByte(chrc[i].ToString(), 16);
                        chryCipher.Add((byte)a);
                        int b = Convert.ToByte(chrm[i - 1].ToString(), 16) << 4 |
                                Convert.ToByte(chrm[i].ToString(), 16);
                        chryMac.Add((byte)b);
                    }
                    j++;
                }
                modFelicaLib.cipher_key = chryCipher.ToArray();
                modFelicaLib.mac_key = chryMac.ToArray();
                modFelicaLib.trans_mode = false;
            }
            else
            {
                modFelicaLib.trans_mode = true;
            }
        }

        /// <summary>
        /// 一些用来沟通的方法
        /// </summary>

        #region Common Methods

        // 使用进度条以提示部分等待过程
        protected void _updatepb()
        {
            // Without a bar set by _Init_Progress_Bar this does nothing, so the ready steps and
            // close also work with no UI.
            if (progressbar != null)
            {
                progressbar._Update_Progress(progresspassword);
            }
        }

        // 使用（什么操作）进度条
        public void _Init_Progress_Bar(Tool_ProgressBar tpb, String p)
        {
            // A null bar is ignored, so a bar set earlier keeps receiving updates.
            if (tpb != null)
            {
                progressbar = tpb;
                progresspassword = p;
            }
        }

        // 等待NFC响应
        protected void _wait(int p)
        {
            GeLog._LogLog(ToString() + " wait for NFC response.");
            // Blocks the calling thread for p milliseconds.
            Thread.Sleep(p);
        }

        // NFC正常停止
        protected void _clr_nfc_running()
        {
            // Clears the flag before signalling, so a thread woken by t already sees nfc_running
            // as false.
            nfc_running = false;
            t.Set();
        }

        // 授权NFC连接并开始等待块
        protected void _set_nfc_running()
        {
            // Resets nfc_ok so that a result left over from an earlier run is not read as success
            // for this one.
            nfc_ok = false;
            nfc_running = true;
        }
        #endregion

        #region 在这种情况下NFC进程应该是什么样子的？

        //显示超时信息
        protected void _show_timeout()
        {
            GeLog._LogLog(ToString() + " trying to give message when NFC timeout.");
            // With no progress bar set, progressbar is null; the catch then swallows the exception
            // and only logs.
            try
            {
                progressbar._Update_Title(showstr.GetString("rstr_message_err_readererr") +
                    Environment.NewLine +
                    showstr.GetString("rstr_message_retry_nfc_reconnect"),
                    Color.FromRgb(255, 0, 0));
            }
            catch
            {
                GeLog._LogLog(ToString() + " give message failed.");
            }
        }

        // 测试NFC连接是否正常
        public Boolean _TestNFC()
        {
            Boolean ret = false;
            // Errors are cleared first, so only a fault present right after clearing fails the
            // test; the name check runs only if no flag is raised.
            modFelicaLib.Nfc_ClrErr();
            ret = !_check_nfc_err_status();
            if (ret)
            {
                ret = modFelicaLib.Nfc_CheckName();
            }
            return ret;
        }

        //测试NFC Sony是否正常
        public Boolean _TestNFCSony()
        {
            Boolean ret = false;
            // Same sequence as _TestNFC, with the Sony check as the final test.
            modFelicaLib.Nfc_ClrErr();
            ret = !_check_nfc_err_status();
            if (ret)
            {
                ret = modFelicaLib.Nfc_CheckSony();
            }
            return ret;
        }

        // 为这条信息做准备
        public Boolean _MakeNfcReady()
        {
            Boolean ret = false;
            // Passing true makes the result depend only on the ready steps, or be true when no new
            // connection is needed.
            ret = _make_nfc_ready(true);
            return ret;
        }

        //关闭NFC
        public void _CloseNFC()
        {
            _close_nfc_connection();
        }
        #endregion

        #region Common NFC Funcs

        // 为NFC连接准备的程序
        protected Boolean _make_nfc_ready(Boolean ret)
        {
            GeLog._LogLog(ToString() + " make nfc ready.");
            // A false input is passed straight back, so a caller can chain this after an earlier
            // failed step without touching the reader.
            if (ret && If_Need_A_New_Connection)
            {
                ret = _make_nfc_ready_step1(ret);
            }
            else
            {
                GeLog._LogLog(ToString() + " no need to make nfc ready.", GeLog.LogLevels.MustBeRecordedIndentityLog);
            }
            return ret;
        }

        // 使用Nfc_ClrErr与Nfc_check_err_status
        private Boolean _make_nfc_ready_step1(Boolean ret)
        {
            GeLog._LogLog(ToString() + " start to make nfc ready 1/3.", GeLog.LogLevels.MustBeRecordedIndentityLog);
            // Clears the library's error flags so the check below reports only new faults, not
            // ones left from earlier calls.
            modFelicaLib.Nfc_ClrErr();
            ret = !_check_nfc_err_status();
            _updatepb();
            if (!ret)
            {
                Error_Status = ErrorTypes.ErrCantClearModule;
                GeLog._LogLog(@"NFC ERR: Cant clear module. ", GeLog.LogLevels.PredefinedError);
            }
            else
            {
                // Steps run in a chain, each only after the one before succeeded, so Error_Status
                // names the first step that failed and the bar moves once per step that ran.
                ret = _make_nfc_ready_step2(ret);
            }
            return ret;
        }

        // 使用Nfc_connect与Nfc_check_err_status
        private Boolean _make_nfc_ready_step2(Boolean ret)
        {
            GeLog._LogLog(ToString() + " start to make nfc ready 2/3.", GeLog.LogLevels.MustBeRecordedIndentityLog);
            // Any error flag raised by the connect attempt marks the whole sequence as failed.
            modFelicaLib.Nfc_connect();
            ret = !_check_nfc_err_status();
            _updatepb();
            if (!ret)
            {
                Error_Status = ErrorTypes.ErrConnect;
                GeLog._LogLog(@"NFC ERR: Connect Error. ", GeLog.LogLevels.PredefinedError);
            }
            else
            {
                ret = _make_nfc_ready_step3(ret);
            }
            return ret;
        }

        // 使用Nfc_req与Nfc_check_err_status
        private Boolean _make_nfc_ready_step3(Boolean ret)
        {
            GeLog._LogLog(ToString() + " start to make nfc ready 3/3.", GeLog.LogLevels.MustBeRecordedIndentityLog);
            // This last step only records a failure; on success the sequence returns true and
            // Error_Status keeps whatever value it had.
            modFelicaLib.Nfc_req();
            ret = !_check_nfc_err_status();
            _updatepb();
            if (!ret)
            {
                Error_Status = ErrorTypes.ErrReq;
                GeLog._LogLog(@"NFC ERR: Req Error. ", GeLog.LogLevels.PredefinedError);
            }
            return ret;
        }

        // 检查NFC通讯过程中是否出现问题
        protected virtual Boolean _check_nfc_err_status()
        {
            GeLog._LogLog(ToString() + " checking nfc error status.");
            Boolean ret = false;
            // Returns true if any flag is set; an empty ErrorStatus collection means no error. The
            // method is virtual, so a derived adapter can replace the test.
            foreach (bool status in modFelicaLib.ErrorStatus)
            {
                if (status)
                {
                    ret = true;
                }
            }
            return ret;
        }

        // 在一条信息之后关闭NFC连接
        protected void _close_nfc_connection()
        {
            GeLog._LogLog(ToString() + " closing nfc connection.", GeLog.LogLevels.KeyDebugLog);
            // Only an adapter that opened its own connection disconnects; the progress bar ticks
            // either way.
            if (If_Need_A_New_Connection)
            {
                modFelicaLib.Nfc_disconnect();
            }
            _updatepb();
        }

        // 清除错误状态
        public void _Clear_Error()
        {
            GeLog._LogLog(ToString() + " clearing error status.");
            // Error_Status is never reset by a successful run, so this must be called before a new
            // operation if an old failure should not be reported again.
            Error_Status = ErrorTypes.ErrAllClear;
        }
        #endregion
    }
}
