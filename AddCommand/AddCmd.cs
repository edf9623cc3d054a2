/*
 * Sends a command as a byte frame through the NFC tunnel adapter and checks the reply against an
 * expected 8-byte header. _DoCmd runs five stages in order: _GetDataForSending fills Data or
 * fields from the caller's objects, _SendCmd builds and sends the frame, _TryToFetchReply reads
 * header plus data bytes into RecvFrame, _CheckReplay compares the header and copies the data
 * bytes into RecvDataDumped, and _GiveDataOrganized returns them to the caller. Each stage takes
 * and returns a success flag and does nothing once it is false. Subclasses give the header bytes
 * through a constructor and override the protected hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;


using System.Threading;
using System.Windows.Threading;

using Quabelix.ToolKits;
using Quabelix.Windows;
using Quabelix.DataCollections;
using Quabelix.Converter;
using Quabelix.BasicDef;
using Quabelix.TreeDefinition;
using Quabelix.Props;
using Quabelix.DataAdapter;
using Quabelix.MasterSlave;
using Quabelix.AnalogModule;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// Fields persist between runs of _DoCmd: NumOfReplyChars keeps any value the byte check wrote
    /// into it, and RecvFrame and RecvDataDumped are only replaced when their own stage succeeds.
    /// </summary>
    public abstract class AddCmd:IAddCmd
    {

        /// <summary>
        /// Shared by every command; Cmd1_13 and Cmd1_14 read it in their constructors to choose
        /// Destination, so it has to be set before those commands are created.
        /// </summary>
        public static MachineTypeManager.MACHINE_TYPES machine_type_add = MachineTypeManager.MACHINE_TYPES.NONE;

        /// <summary>First and end I/O number of the upper half (8-15) of a 16-point unit.</summary>
        public const int IO8 = 8, IO16 = 16;

        private string progresspassword;
        private Tool_ProgressBar progressbar;

        /// <summary>
        /// The _DoCmd failure logs start with this text and the byte check logs end with it, so
        /// commands built without a comment log no name.
        /// </summary>
        public override string ToString()
        {
            return Comment;
        }
        /// <summary>
        /// A null bar is ignored, leaving any bar and string set earlier in place.
        /// </summary>
        public void _Init_Progress_Bar(Quabelix.ToolKits.Tool_ProgressBar tpb, string p)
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
        
        private string Comment = "";
        /// <summary>
        /// Header bytes, copied in this order into SendFrame and into the expected reply header,
        /// with the count byte placed between Reserved2 and SlotNumber.
        /// </summary>
        protected byte ChannelNumber;
        protected byte Destination;
        /// <summary>
        /// Only the ten-argument constructor sets the reserved bytes; the others leave them 0.
        /// </summary>
        protected byte Reserved1 = 0x00;
        protected byte Reserved2=0x00;
        /// <summary>
        /// Added to Data.Count by _make_frame to give the count byte, e.g. 0x03 plus two Data bytes
        /// sends 5; the sum is cast to byte and wraps past 255.
        /// </summary>
        protected byte NumOfDataToSendFixed;
        protected byte NumOfDataToSend;
        protected byte SlotNumber;
        protected byte CMD1;
        protected byte CMD2;
        protected List<byte> Data = new List<byte>();
        /// <summary>
        /// Expected count byte of the reply; the data bytes read after the header number this minus
        /// 3. In variable mode the byte check overwrites it with the count the device sent.
        /// </summary>
        protected byte NumOfReplyChars;
        /// <summary>
        /// SendFrame is rebuilt on each send, RecvFrame holds the last full reply read, and
        /// RecvDataDumped holds only the data bytes after the header.
        /// </summary>
        protected List<byte> SendFrame = new List<byte>();
        protected List<byte> RecvFrame = new List<byte>();
        protected List<byte> RecvDataDumped = new List<byte>();

        /// <summary>
        /// True when the constructor got no reply count or 0; the reply's count byte may then be
        /// any value up to NumOfReplyChars instead of equal to it.
        /// </summary>
        private bool VareableReplay = false;
        protected bool errorstatus = false;

        /// <summary>
        /// Set to 4 by _make_frame; the byte check applies the variable-count rule only at this
        /// position.
        /// </summary>
        private int indexReplayNum = 0;

        /// <summary>
        /// Retries after the first reply read fails; the 1500 ms read budget is split evenly among
        /// them.
        /// </summary>
        private int retrytimes_for_checkreplay = 5;


        public AddCmd()
        {
            Data = new List<byte>();
        }
        /// <summary>
        /// A reply count of 0 selects variable mode and leaves NumOfReplyChars 0; any other value
        /// must be echoed exactly.
        /// </summary>
        public AddCmd(byte chnlin, byte destin, byte rbyte1, byte rbyte2, byte numofdatain,
            byte slotnoin, byte cmd1in, byte cmd2in, String commentin, byte numofreplaychrs)
        {
            this.ChannelNumber = chnlin;
            this.Destination = destin;
            this.Reserved1 = rbyte1;
            this.Reserved2 = rbyte2;
            this.NumOfDataToSendFixed = numofdatain;
            this.SlotNumber = slotnoin;
            this.CMD1 = cmd1in;
            this.CMD2 = cmd2in;
            Data = new List<byte>();
            if (numofreplaychrs == 0x00)
            {
                VareableReplay = true;
            }
            else
            {
                this.NumOfReplyChars = numofreplaychrs;
            }
            this.Comment = commentin;
        }
        public AddCmd(byte chnlin, byte destin, byte numofdatain,
            byte slotnoin, byte cmd1in, byte cmd2in, String commentin, byte NumOfReplyChars)
        {
            this.ChannelNumber = chnlin;
            this.Destination = destin;
            this.NumOfDataToSendFixed = numofdatain;
            this.SlotNumber = slotnoin;
            this.CMD1 = cmd1in;
            this.CMD2 = cmd2in;
            Data = new List<byte>();
            if (NumOfReplyChars == 0x00)
            {
                VareableReplay = true;
            }
            else
            {
                this.NumOfReplyChars = NumOfReplyChars;
            }
            this.Comment = commentin;
        }
        public AddCmd(byte chnlin, byte destin, byte numofdatain,byte slotnoin, byte cmd1in, byte cmd2in, byte numofreplaychrs)
        {
            this.ChannelNumber = chnlin;
            this.Destination = destin;
            this.NumOfDataToSendFixed = numofdatain;
            this.SlotNumber = slotnoin;
            this.CMD1 = cmd1in;
            this.CMD2 = cmd2in;
            Data = new List<byte>();
            if (numofreplaychrs == 0x00)
            {
                VareableReplay = true;
            }
            else
            {
                this.NumOfReplyChars = numofreplaychrs;
            }
        }
        /// <summary>
        /// Always variable mode with NumOfReplyChars 0, so unless a subclass raises it only the
        /// 8-byte header is read and its count byte must be 0.
        /// </summary>
        public AddCmd(byte chnlin, byte destin, byte numofdatain,
            byte slotnoin, byte cmd1in, byte cmd2in, String commentin)
        {
            Data = new List<byte>();
            this.ChannelNumber = chnlin;
            this.Destination = destin;
            this.NumOfDataToSendFixed = numofdatain;
            this.SlotNumber = slotnoin;
            this.CMD1 = cmd1in;
            this.CMD2 = cmd2in;
            this.Comment = commentin;
            VareableReplay = true;
        }
        public AddCmd(byte chnlin, byte destin, byte numofdatain,
            byte slotnoin, byte cmd1in, byte cmd2in)
        {
            this.ChannelNumber = chnlin;
            this.Destination = destin;
            this.NumOfDataToSendFixed = numofdatain;
            this.SlotNumber = slotnoin;
            this.CMD1 = cmd1in;
            this.CMD2 = cmd2in;
            Data = new List<byte>();
            VareableReplay = true;
        }
        /// <summary>
        /// Data bytes expected after the header: NumOfReplyChars minus 3, or 0 when it is below 3.
        /// E.g. 0x04 gives 1, 0x12 gives 15, 2 gives 0.
        /// </summary>
        protected byte NumOfReplyCharsUseful
        {
            get
            {
                byte pp = 0;
                if (NumOfReplyChars >= 3)
                {
                    pp = (byte)(NumOfReplyChars-3);
                }
                return pp;
            }
        }
        /// <summary>
        /// Expected 8-byte reply header, rebuilt from the current fields on each access. It mirrors
        /// the send header, except that the count byte holds NumOfReplyChars instead of the sent
        /// count, and the CMD1 position holds CMD1 only for Destination 0 or 1 and 0 for any other.
        /// </summary>
        protected virtual List<byte> RespondsModel_For_Checking
        {
            get
            {
                byte cmd1 = 0;
                if (Destination == 0x00)
                {
                    cmd1 = CMD1;
                }
                else if (Destination == 0x01)
                {
                    cmd1 = CMD1;
                }
                else
                {

                }



                List<byte> list = new List<byte>();//回复数据
                list.Add(ChannelNumber);//返回频道 改为软件频道，硬件返回6下有效， 2/4时 有效
                list.Add(Destination);
                list.Add(Reserved1);
                list.Add(Reserved2);
                list.Add(NumOfReplyChars);
                list.Add(SlotNumber);
                list.Add(cmd1);
                list.Add(CMD2);

                return list;
            }
        }
        /// <summary>
        /// ret must be true on entry or no stage runs. ret2 marks that a failure was logged, so
        /// only the first failing stage writes an entry while later stages just pass false on. The
        /// result is true only when all five stages succeed.
        /// </summary>
        public bool _DoCmd(bool ret,List<object> objlist_send, List<object> objlist_recv)
        {
            bool ret2 = false;
            ret = _GetDataForSending(ret, objlist_send);
            if (ret == false && ret2 == false)
            {
                GeLog._LogLog(ToString() + Environment.NewLine + 
                    "FAILED at get data for sending", GeLog.LogLevels.PredefinedError);
                ret2 = true;
            }
            ret = _SendCmd(ret);
            if (ret == false && ret2 == false)
            {
                // From the send stage on, failures log all four byte lists in hex, showing how far
                // the exchange got.
                GeLog._LogLog(ToString() +
                    Environment.NewLine + "FAILED at send" + 
                    Environment.NewLine + "Send frame:     " + LogForDataStream(SendFrame)+
                    Environment.NewLine + "Recv frame:     " + LogForDataStream(RecvFrame) +
                    Environment.NewLine + "Recv model:     " + LogForDataStream(RespondsModel_For_Checking) +
                    Environment.NewLine + "Recv dumped data:     " + LogForDataStream(RecvDataDumped),
                    GeLog.LogLevels.PredefinedError);
                ret2 = true;
            }
            ret = _TryToFetchReply(ret);
            if (ret == false && ret2 == false)
            {
                GeLog._LogLog(ToString() +
                    Environment.NewLine + "FAILED at reply" +
                    Environment.NewLine + "Send frame:     " + LogForDataStream(SendFrame)+
                    Environment.NewLine + "Recv frame:     " + LogForDataStream(RecvFrame) +
                    Environment.NewLine + "Recv model:     " + LogForDataStream(RespondsModel_For_Checking) +
                    Environment.NewLine + "Recv dumped data:     " + LogForDataStream(RecvDataDumped),
                    GeLog.LogLevels.PredefinedError);
                ret2 = true;
            }
            ret = _CheckReplay(ret);
            if (ret == false && ret2 == false)
            {
                GeLog._LogLog(ToString() +
                    Environment.NewLine + "FAILED at check" +
                    Environment.NewLine + "Send frame:     " + LogForDataStream(SendFrame) +
                    Environment.NewLine + "Recv frame:     " + LogForDataStream(RecvFrame) +
                    Environment.NewLine + "Recv model:     " + LogForDataStream(RespondsModel_For_Checking) +
                    Environment.NewLine + "Recv dumped data:     " + LogForDataStream(RecvDataDumped),
                    GeLog.LogLevels.PredefinedError);
                ret2 = true;
            }
            ret = _GiveDataOrganized(ret, objlist_recv);
            if (ret == false && ret2 == false)
            {
                GeLog._LogLog(ToString() +
                    Environment.NewLine + "FAILED at givedata" +
                    Environment.NewLine + "Send frame:     " + LogForDataStream(SendFrame) +
                    Environment.NewLine + "Recv frame:     " + LogForDataStream(RecvFrame) +
                    Environment.NewLine + "Recv model:     " + LogForDataStream(RespondsModel_For_Checking) +
                    Environment.NewLine + "Recv dumped data:     " + LogForDataStream(RecvDataDumped),
                    GeLog.LogLevels.PredefinedError);
                ret2 = true;
            }

            return ret;
        }
        /// <summary>
        /// Builds the frame once and sends it through a new adapter object. A failure with adapter
        /// status "busy" waits 150 ms and resends, at most 3 times, so up to 4 attempts; any other
        /// failure returns false at once.
        /// </summary>
        public virtual bool _SendCmd(bool ret)
        {
            if (ret == true)
            {
                DataAdapter.DataAdapter_NFC_Tunnel_AddCmd dadua = new DataAdapter_NFC_Tunnel_AddCmd();
                _make_frame();
                int timesoftry_for_newman_busy = 0;
                // The condition itself does each send, so a retry resends the same SendFrame
                // without rebuilding it.
                while (dadua._Send_Add_Command(this.SendFrame) == false)//发送命令失败
                {
                    if (dadua.LastStatus == "busy" && timesoftry_for_newman_busy < 3)
                    {
                        _wait(150);
                        timesoftry_for_newman_busy++;
                    }
                    else
                    {
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Defaults to 5, giving 1500/5 = 300 ms between reads. At 0 the reply is read once, with
        /// no retry and no division.
        /// </summary>
        public int RetryTimes_for_CheckReply
        {
            get
            {
                return this.retrytimes_for_checkreplay;
            }
            set
            {
                this.retrytimes_for_checkreplay = value;
            }
        }
        /// <summary>
        /// Data bytes are copied only after the header check passes, so after a failed check
        /// RecvDataDumped still holds the previous reply's data.
        /// </summary>
        public virtual bool _CheckReplay(bool ret)
        {
            ret = _check_respond_do(ret);
            if (ret == true)
            {
                ret = _dump_recv_data(ret);
            }
            return ret;
        }
        /// <summary>
        /// Skips the header positions in RecvFrame, keeps the next NumOfReplyCharsUseful bytes and
        /// stops. Example: NumOfReplyChars 6 and an 11-byte frame keep indices 8, 9 and 10. It uses
        /// the count as updated by the byte check, so a smaller count from the device shortens the
        /// data.
        /// </summary>
        private bool _dump_recv_data(bool ret)
        {
            if (ret == true)
            {
                RecvDataDumped.Clear();
                int rfrmcinndx = 0;
                try
                {
                    foreach (var b in this.RecvFrame)
                    {
                        if (rfrmcinndx >= this.RespondsModel_For_Checking.Count)
                        {
                            if (rfrmcinndx < this.RespondsModel_For_Checking.Count
                                + NumOfReplyCharsUseful)
                            {
                                RecvDataDumped.Add(b);//接收正确的数据添加带dumpdata里
                            }
                            else
                            {
                                break;
                            }
                        }
                        rfrmcinndx++;
                    }
                }
                catch (Exception ed)
                {
                    GeLog._LogLog(ed);

                    ret = false;
                }
            }
            return ret;
        }
        private bool _check_respond_do(bool ret)
        {
            if (ret == true)
            {
                ret = this._verifyReplied();
            }
            return ret;
        }
        /// <summary>
        /// Reads header length plus NumOfReplyCharsUseful bytes. After a 50 ms pause it reads once
        /// and retries up to retrytimes_for_checkreplay times, sleeping 1500/retries ms before each
        /// retry; with the default 5 that is up to 6 reads and 1550 ms of waiting. On success the
        /// adapter's LastReplyData replaces RecvFrame; on failure RecvFrame keeps the previous
        /// reply.
        /// </summary>
        public virtual bool _TryToFetchReply(bool ret)
        {
            if (ret == true)
            {
                // Virtual hook run before the read length is computed, so an override can set
                // NumOfReplyChars here.
                _recount_num_of_replay_chrs();
                DataAdapter.DataAdapter_NFC_Tunnel_AddCmd dadua = new DataAdapter_NFC_Tunnel_AddCmd();
                int timeoutms = 1500;
                int tryntimes_reply = 0;
                _wait(50); //amc3对命令响应较慢
                while (dadua._ReadAddCommandResults(this.RespondsModel_For_Checking.Count + this.NumOfReplyCharsUseful) == false)
                {
                    if (tryntimes_reply < this.retrytimes_for_checkreplay)
                    {
                        _wait(timeoutms / this.retrytimes_for_checkreplay);
                        tryntimes_reply++;
                    }
                    else
                    {
                        ret = false;
                        break;
                    }
                }
                if (ret == true)
                {
                    //填写数据回复
                    RecvFrame.Clear();
                    foreach (var b in dadua.LastReplyData)
                    {
                        RecvFrame.Add(b);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// The public wrappers pass a false flag straight through; the protected hooks below do the
        /// work.
        /// </summary>
        public bool _GetDataForSending(bool ret,List<object> objlist)
        {
            if (ret == true)
            {
                ret = _getDataForSending(objlist);
            }
            return ret;
        }
        protected virtual bool _getDataForSending(List<object> objlist)
        {
            return true;
        }
        public bool _GiveDataOrganized(bool ret,List<object> objlist)
        {
            if (ret == true)
            {
                ret = _giveDataOrganized(objlist);
            }
            return ret;
        }
        /// <summary>
        /// Default copies the data bytes into a cleared objlist; a null objlist is skipped and the
        /// call still succeeds.
        /// </summary>
        protected virtual bool _giveDataOrganized(List<object> objlist)
        {
            bool ret = true;
            try
            {
                if (objlist != null)
                {
                    objlist.Clear();
                    foreach (byte b in this.RecvDataDumped)
                    {
                        objlist.Add(b);
                    }
                }
            }
            catch (Exception ed)
            {
                _DealATriedFailedCase(ref ret,ed);
            }
            return ret;
        }
        private void _wait(int p)
        {
            System.Threading.Thread.Sleep(p);
        }
        /// <summary>
        /// Frame layout: channel, destination, two reserved bytes, count, slot, CMD1, CMD2, then
        /// Data. Example: Cmd1_76, with fixed count 0x04 and one Data byte, sends count 5 in a
        /// 9-byte frame.
        /// </summary>
        protected virtual void _make_frame()
        {
            SendFrame = new List<byte>();
            SendFrame.Add(ChannelNumber);//主命令频道
            SendFrame.Add(Destination);
            SendFrame.Add(Reserved1);
            SendFrame.Add(Reserved2);
            NumOfDataToSend = (byte)(NumOfDataToSendFixed + this.Data.Count);
            indexReplayNum = SendFrame.Count;//replay指令位置
            SendFrame.Add(NumOfDataToSend);
            SendFrame.Add(SlotNumber);
            SendFrame.Add(CMD1);
            SendFrame.Add(CMD2);
            foreach (byte b in Data)
            {
                SendFrame.Add(b);
            }
        }
        /// <summary>
        /// The reply must be exactly header length plus NumOfReplyCharsUseful before any byte is
        /// compared; this length uses NumOfReplyChars as it stood before the check.
        /// </summary>
        private bool _verifyReplied()
        {
            bool ret = true;
            if (this.RecvFrame.Count == this.RespondsModel_For_Checking.Count + this.NumOfReplyCharsUseful)
            {
                ret = _start_each_byte_check();
            }
            else
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Compares each byte with the expected header, taken once when the loop starts. At the
        /// count position in variable mode, the device's count may be anything up to the expected
        /// one and then replaces NumOfReplyChars, which stays changed for later runs unless a
        /// subclass sets it again. Every other byte, and the count in fixed mode, must match
        /// exactly. Example: expected 13, device sends 9, so the check passes and 6 data bytes are
        /// kept.
        /// </summary>
        private bool _start_each_byte_check()
        {
            int index = 0;
            bool ret = true;
            foreach (byte b in this.RespondsModel_For_Checking)
            {
                try
                {
                    if (index == indexReplayNum && VareableReplay == true)
                    {
                        if (RecvFrame[index] > b)
                        {
                            ret = false;
                            GeLog._LogLog("eachbytecheck error" + this.ToString(), GeLog.LogLevels.PredefinedError);
                            break;
                        }
                        else
                        {
                            NumOfReplyChars = RecvFrame[index];//更新reply的数量
                        }
                    }
                    else if (b != RecvFrame[index])
                    {
                        ret = false;
                        GeLog._LogLog("eachbytecheck error" + this.ToString(), GeLog.LogLevels.PredefinedError);
                        break;
                    }
                }
                catch (Exception ed)
                {
                    GeLog._LogLog(ed);
                    ret = false;
                    break;
                }
                index++;
            }
            return ret;
        }
        protected virtual void _recount_num_of_replay_chrs()
        {
            if (NumOfReplyChars == 0)
            {
            }
            else
            {

            }
        }
        public bool ErrorStatus
        {
            get { return errorstatus; }
            set { errorstatus = value; }
        }
        /// <summary>
        /// Failure path used by the _to helpers and the hooks: it logs the exception and turns the
        /// flag false, so an override changes how all of them fail.
        /// </summary>
        protected virtual void _DealATriedFailedCase(ref bool ret,Exception e)
        {
            GeLog._LogLog(e);
            ret = false;
        }
        /// <summary>
        /// Each of these NFC calls uses a new adapter object for that one call.
        /// </summary>
        public bool _MakeNfcReady()
        {
            DataAdapter.DataAdapter_NFC_Tunnel_AddCmd dadua = new DataAdapter_NFC_Tunnel_AddCmd();
            return dadua._MakeNfcReady();
        }
        public void _CloseNFC()
        {
            DataAdapter.DataAdapter_NFC_Tunnel_AddCmd dadua = new DataAdapter_NFC_Tunnel_AddCmd();
            dadua._CloseNFC();
        }

        /// <summary>
        /// Hex dump for logs: uppercase, no zero padding, each byte followed by ", ". Example:
        /// {0x0A, 0x01} gives "A, 1, "; an empty list gives "NULL".
        /// </summary>
        private string LogForDataStream(List<byte> lb)
        {
            StringBuilder sb = new StringBuilder();
            string str = "NULL";
            if (lb.Count > 0)
            {
                foreach (var b in lb)
                {
                    sb.Append(Convert.ToString(b,16).ToUpper());
                    sb.Append(", ");
                }
                str = sb.ToString();
            }
            return str;
        }

        /// <summary>
        /// obj[0] must be a boxed Int32; any other boxed type fails the unboxing cast and the call
        /// returns false. Only the low byte is kept, e.g. 300 becomes 44.
        /// </summary>
        protected bool _toSlot(List<object> obj)
        {
            bool ret = true;
            try
            {
                int iSlotNum = (Int32)(obj[0]);
                SlotNumber = (byte)iSlotNum;
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
        /// <summary>
        /// Clears Data first, so calling it twice on the same instance still sends one target byte.
        /// </summary>
        protected bool _toSlotTargetBit(List<object> obj)
        {
            bool ret = true;
            try
            {
                int iSlotNum =  (Int32)(obj[0]);
                this.SlotNumber = (byte)iSlotNum;
                int iTarget = (Int32)(obj[1]);
                this.Data.Clear();
                this.Data.Add((byte)iTarget);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;

        }
        /// <summary>
        /// Expects channel in obj[0] and slot in obj[1], with the same casting rules as _toSlot.
        /// </summary>
        protected bool _toChanelSlot(List<object> obj)
        {
            bool ret = true;
            try
            {
                int iChanelNum = (Int32)(obj[0]);
                ChannelNumber = (byte)iChanelNum;
                int iSlotNum = (Int32)(obj[1]);
                SlotNumber = (byte)iSlotNum;
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
        /// <summary>
        /// Order is channel, slot, target; the target replaces Data with a single byte.
        /// </summary>
        protected bool _toChanelSlotTargetBit(List<object> obj)
        {
            bool ret = true;
            try
            {
                int iChanelNum = (Int32)(obj[0]);
                ChannelNumber = (byte)iChanelNum;
                int iSlotNum = (Int32)(obj[1]);
                SlotNumber = (byte)iSlotNum;
                int iTarget = (Int32)(obj[2]);
                Data.Clear();
                Data.Add((byte)iTarget);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
        /// <summary>
        /// Asks a new adapter to clear its error status; nothing is read back.
        /// </summary>
        public void _ClearNFCErrStatusNoReply()
        {
            DataAdapter.DataAdapter_NFC_Tunnel_AddCmd dadua = new DataAdapter_NFC_Tunnel_AddCmd();
            dadua._Clear_ERR_Status();
        }
    }
}
