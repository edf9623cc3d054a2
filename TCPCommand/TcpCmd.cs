using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quabelix.ToolKits;
using Quabelix.DataAdapter;

namespace Quabelix.TCPCommand
{
    using Quabelix.ToolKits;

    /// <summary>
    /// base object for Quabelix TCP Comands
    /// </summary>
    public abstract class TcpCmd : ITcpCmd
    {

        private string comment = "";
        #region properties

        /// <summary>
        /// used for debug
        /// </summary>
        /// <returns>info on the object</returns>
        public override string ToString()
        {
            return comment;
        }


        private string progresspassword;
        private Quabelix.ToolKits.Tool_ProgressBar progressbar;

        /// <summary>
        /// Init progress bar
        /// </summary>
        /// <param name="tpb">progress bar control </param>
        /// <param name="p">progress bar ID </param>
        public void _Init_Progress_Bar(Quabelix.ToolKits.Tool_ProgressBar tpb, string p)
        {
            if (tpb != null)
            {
                progressbar = tpb;
                progresspassword = p;
            }
        }
        /// <summary>
        /// update progress bar
        /// </summary>
        protected void _updatepb()
        {
            if (progressbar != null)
            {
                progressbar._Update_Progress(progresspassword);
            }
        }
        /// <summary>
        /// get useful number of chars
        /// </summary>
        protected byte NumOfReplyCharsUseful
        {
            get
            {
                byte n = 0;
                // Command 0x0002 is the read command, whose reply carries a return code, a
                // data-length field and the data; other commands reply with the return code only.
                if (this.cmd == 0x0002)
                {
                    // Example: replylen 0x51 gives 81 + 4 + 2 = 87 bytes after the echoed header.
                    n = (byte)(NumOfReplyChars + RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN);
                }
                else
                {
                    n = RSP_RETURN_CODE_LEN;
                }

                return n;
            }
        }

        #endregion

        #region data used 
        /// <summary>
        /// total length
        /// </summary>
        protected byte[] TotalLen;
        /// <summary>
        /// number of layers
        /// </summary>
        protected byte NumOfLayer;
        /// <summary>
        /// layer size
        /// </summary>
        protected byte LayerSize;
        /// <summary>
        /// address data
        /// </summary>
        protected byte[] AddrData;
        /// <summary>
        /// commad array
        /// </summary>
        protected byte[] Command;
        /// <summary>
        /// Kept unreversed so NumOfReplyCharsUseful can compare it with 0x0002 directly; Command
        /// holds the big-endian bytes.
        /// </summary>
        private ushort cmd;
        /// <summary>
        /// argType
        /// </summary>
        protected byte ArgType;
        /// <summary>
        /// argument block id
        /// </summary>
        protected byte[] ArgBlockID;
        /// <summary>
        /// index
        /// </summary>
        protected byte[] Index;
        /// <summary>
        /// sub index
        /// </summary>
        protected byte SubIndex;
        /// <summary>
        /// length
        /// </summary>
        protected byte[] Length;
        /// <summary>
        /// number of data bytes input
        /// </summary>
        protected byte NumOfReplyChars;
        /// <summary>
        /// data to be written
        /// </summary>
        protected List<byte> Data = new List<byte>();

        /// <summary>
        /// With VareableReplay false this index is never consulted, so every header byte must match
        /// exactly.
        /// </summary>
        private int indexReplayNum = 0;

        #endregion

        // list of frames
        /// <summary>
        /// list of data used for send 
        /// </summary>
        protected List<byte> SendFrame = new List<byte>();
        /// <summary>
        /// replay frame from drivers
        /// </summary>
        protected List<byte> RecvFrame = new List<byte>();
        /// <summary>
        /// dumped data from recv frame according to the command
        /// </summary>
        protected List<byte> RecvDataDumped = new List<byte>();

        #region Constants
        private byte RSP_RETURN_CODE_LEN = 4;
        private byte RSP_RETURN_DATA_LEN = 2;
        private bool VareableReplay = false;
        private byte COMMAND_R_H = 0x00;
        private byte COMMAND_R_L = 0x02;
        private byte COMMAND_W_H = 0x00;
        private byte COMMAND_W_L = 0x01;
        #endregion

        /// <summary>
        /// check time out for each command. 
        /// </summary>
        private int retrytimes_for_checkreplay = 5;

        /// <summary>
        /// constructor for subindex and so on
        /// </summary>
        /// <param name="command">commad byte array</param>
        /// <param name="addr">address</param>
        /// <param name="index">index data</param>
        /// <param name="subindex">sub index data</param>
        /// <param name="comment">comment content</param>
        /// <param name="replylen">length of the replay char</param>
        public TcpCmd(UInt16 command, byte addr, UInt16 index, byte subindex, string comment, byte replylen)
        {
            // Base length counts the 2-byte total length, the layer count and the layer size; each
            // later field adds its own size.
            UInt16 totalframelen = 2 + 1 + 1;
            NumOfLayer = 1;
            LayerSize = 1;
            UInt16 Naddrdata = (UInt16)(NumOfLayer * LayerSize);
            AddrData = new byte[Naddrdata];
            // With one layer of size one, this is index 0.
            AddrData[Naddrdata - LayerSize] = addr;
            totalframelen += Naddrdata;
            // ReverseByte yields big-endian order, so 0x0002 is sent as 00 02.
            Command = ReverseByte(command);
            totalframelen += (UInt16)Command.Length;
            ArgType = 0x01;
            totalframelen += 0x01;
            ArgBlockID = ReverseByte(0x07);
            totalframelen += 0x02;
            Index = ReverseByte(index);
            totalframelen += (UInt16)Index.Length;
            SubIndex = subindex;
            totalframelen += 0x01;
            
            // For a one-byte address with no data this totals 4 + 1 + 2 + 1 + 2 + 2 + 1 = 13
            // (0x000D).
            TotalLen = ReverseByte(totalframelen);
            this.comment = comment;
            this.NumOfReplyChars = replylen;
            this.cmd = command;
        }

        /// <summary>
        /// constructor for subindex and so on
        /// </summary>
        /// <param name="command">commad byte array</param>
        /// <param name="addr">address</param>
        /// <param name="index">index data</param>
        /// <param name="subindex">sub index data</param>
        /// <param name="comment">comment content</param>
        /// <param name="replylen">length of the replay char</param>
        public TcpCmd(UInt16 command, byte[] addr, UInt16 index, byte subindex, string comment, byte replylen)
        {
            UInt16 totalframelen = 2 + 1 + 1;
            // Each address byte counts as one layer; a null array throws here.
            NumOfLayer = (byte)addr.Length;
            LayerSize = 1;
            AddrData = addr;
            // The byte cast wraps, so an address longer than 255 bytes would give a wrong total
            // length.
            totalframelen += (byte)AddrData.Length;
            Command = ReverseByte(command);
            totalframelen += (UInt16)Command.Length;
            ArgType = 0x01;
            totalframelen += 0x01;
            ArgBlockID = ReverseByte(0x07);
            totalframelen += 0x02;
            Index = ReverseByte(index);
            totalframelen += (UInt16)Index.Length;
            SubIndex = subindex;
            totalframelen += 0x01;

            TotalLen = ReverseByte(totalframelen);
            this.comment = comment;
            this.NumOfReplyChars = replylen;
            this.cmd = command;
        }

        /// <summary>
        /// constructor for subindex and so on
        /// </summary>
        /// <param name="command">commad byte array</param>
        /// <param name="addr">address of the device </param>
        /// <param name="index">index in the registration table</param>
        /// <param name="subindex">sub index </param>
        /// <param name="writelen">length of data written in the buffer</param>
        /// <param name="comment">comments about the routine</param>
        public TcpCmd(UInt16 command, byte addr, UInt16 index,
            byte subindex, UInt16 writelen, string comment)
        {
            UInt16 totalframelen = 2 + 1 + 1;
            NumOfLayer = 1;
            LayerSize = 1;
            UInt16 Naddrdata = (UInt16)(NumOfLayer * LayerSize);
            AddrData = new byte[Naddrdata];
            AddrData[Naddrdata - LayerSize] = addr;
            totalframelen += Naddrdata;
            Command = ReverseByte(command);
            totalframelen += (UInt16)Command.Length;
            ArgType = 0x01;
            totalframelen += 0x01;
            ArgBlockID = ReverseByte(0x07);
            totalframelen += 0x02;
            Index = ReverseByte(index);
            totalframelen += (UInt16)Index.Length;
            SubIndex = subindex;
            totalframelen += 0x01;
            Length = ReverseByte(writelen);
            totalframelen += (UInt16)Length.Length;
            // The total already includes the payload length, so Data must end up holding exactly
            // writelen bytes, or the frame will not match its header.
            totalframelen += writelen;
            TotalLen = ReverseByte(totalframelen);

            this.comment = comment;
            this.cmd = command;
        }
        /// <summary>
        /// constructor for subindex and so on
        /// </summary>
        /// <param name="command">commad byte array</param>
        /// <param name="addr">address</param>
        /// <param name="index">index data</param>
        /// <param name="subindex">sub index data</param>
        /// <param name="writelen">length of data written in the buffer</param>
        /// <param name="comment">comment content</param>
        public TcpCmd(UInt16 command, byte[] addr, UInt16 index,
            byte subindex, UInt16 writelen, string comment)
        {
            UInt16 totalframelen = 2 + 1 + 1;
            NumOfLayer = (byte)addr.Length;
            LayerSize = 1;
            AddrData = addr;
            totalframelen += (byte)AddrData.Length;

            Command = ReverseByte(command);
            totalframelen += (UInt16)Command.Length;
            ArgType = 0x01;
            totalframelen += 0x01;
            ArgBlockID = ReverseByte(0x07);
            totalframelen += 0x02;
            Index = ReverseByte(index);
            totalframelen += (UInt16)Index.Length;
            SubIndex = subindex;
            totalframelen += 0x01;
            Length = ReverseByte(writelen);
            totalframelen += (UInt16)Length.Length;
            totalframelen += writelen;
            TotalLen = ReverseByte(totalframelen);

            this.comment = comment;
            this.cmd = command;
        }
        #region check the reply

        /// <summary>
        /// fixed replies' model
        /// </summary>
        protected virtual List<byte> RespondsModel_For_Checking
        {
            get
            {
                List<byte> frame = new List<byte>();
                // Rebuilds the number from the big-endian bytes, e.g. 00 0D gives 13.
                ushort totallen = (ushort)((TotalLen[0] << 8) + TotalLen[1]);
                if (Command.Length == 2)
                {
                    if (COMMAND_R_H == Command[0] && COMMAND_R_L == Command[1])
                    {
                        totallen += (ushort)(RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN + NumOfReplyChars);
                    }
                    else if (COMMAND_W_H == Command[0] && COMMAND_W_L == Command[1])
                    {
                        // A write reply echoes the header without the length field and data and
                        // adds only the return code, e.g. 13+2+writelen-2-writelen+4 = 17 when
                        // Data holds writelen bytes.
                        totallen = (ushort)(totallen - Length.Length - Data.Count + RSP_RETURN_CODE_LEN);
                    }
                    else
                    {
                        totallen += (ushort)(RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN + NumOfReplyChars);
                    }
                }
                else
                {
                    totallen += (ushort)(RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN + NumOfReplyChars);
                }

                byte[] revtotallen = ReverseByte(totallen);
                foreach (byte r in revtotallen)
                {
                    frame.Add(r);
                }
                frame.Add(NumOfLayer);
                frame.Add(LayerSize);
                foreach (byte r in AddrData)
                {
                    frame.Add(r);
                }
                // The reply echoes the command with its high byte replaced by 0x80, so the model
                // cannot reuse Command[0].
                frame.Add(0x80);
                frame.Add(Command[1]);
                frame.Add(ArgType);
                foreach (byte r in ArgBlockID)
                {
                    frame.Add(r);
                }
                foreach (byte r in Index)
                {
                    frame.Add(r);
                }
                frame.Add(SubIndex);

                return frame;
            }
        }
        #endregion

        #region do quabelix command
        /// <summary>
        /// Do Quabelix command swich
        /// </summary>
        /// <param name="ret">return bytes</param>
        /// <param name="objlist_send">object to be send in</param>
        /// <param name="objlist_recv">rtn recv packed objs</param>
        /// <returns>result of operation,fail or succeed</returns>
        public bool _DoCmd(bool ret, List<object> objlist_send,
            List<object> objlist_recv)
        {
            bool reacted = false;

            // Each step takes the previous result and does nothing once it is false, so one
            // failure skips sending, reading and parsing.
            ret = _GetDataForSending(ret, objlist_send);
            if (ret == false)
            {
                if (reacted == false)
                {
                    GeLog._LogLog(this.ToString()
                        + Environment.NewLine
                        + "FAILED at get data for sending", GeLog.LogLevels.PredefinedError);
                    reacted = true;
                }
            }

            ret = _SendCmd(ret);

            ret = _TryToFetchReply(ret);

            ret = _CheckReplay(ret);

            ret = _GiveDataOrganized(ret, objlist_recv);

            return ret;
        }
        /// <summary>
        /// Send command
        /// </summary>
        /// <param name="ret">last result or just a true</param>
        /// <returns>the result up to now</returns>
        public virtual bool _SendCmd(bool ret)
        {
            if (ret == true)
            {
                //send it
                DataAdapter_NFC_Tunnel_TcpCmd dacmd = new DataAdapter_NFC_Tunnel_TcpCmd();
                // The frame is rebuilt on every send so that a SubIndex or Data set after
                // construction is included.
                _make_frame();

                int i = 0;
                while (dacmd._Send_Tcp_Command(this.SendFrame) == false)
                {
                    // Only a busy tunnel is retried: three more tries 150 ms apart. Any other
                    // status fails at once.
                    if (dacmd.LastStatus == "busy")
                    {
                        if (i < 3)
                        {
                            _wait(150);
                            i++;
                        }
                        else
                        {
                            ret = false;
                            break;
                        }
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
        /// try to fetch a reply
        /// </summary>
        /// <param name="ret">previous result</param>
        /// <returns>result at this step</returns>
        public virtual bool _TryToFetchReply(bool ret)
        {
            if (ret == true)
            {
                //read recv
                DataAdapter_NFC_Tunnel_TcpCmd dacmd =
                    new DataAdapter_NFC_Tunnel_TcpCmd();

                int timeout = 1500;
                int i = 0;

                // A short pause before the first poll gives the device time to answer.
                _wait(50);
                // The expected size is the echoed header plus the return code, length field and
                // data, so a partial reply keeps polling.
                while (dacmd._ReadTcpCommandResults(this.RespondsModel_For_Checking.Count
                    + this.NumOfReplyCharsUseful) == false)
                {
                    if (i < RetryTimes_for_CheckReply)
                    {
                        // With the default 5 retries the 1500 ms budget is split into 300 ms
                        // waits; the retry count must stay above zero or this divides by zero.
                        _wait(timeout / RetryTimes_for_CheckReply);
                        i++;
                    }
                    else
                    {
                        ret = false;
                        break;
                    }
                }

                if (ret == true)
                {
                    this.RecvFrame.Clear();
                    foreach (byte b in dacmd.LastReplyData)
                    {
                        this.RecvFrame.Add(b);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// number of retries while waiting for a reply
        /// </summary>
        public int RetryTimes_for_CheckReply
        {
            get
            {
                return retrytimes_for_checkreplay;
            }
            set
            {
                retrytimes_for_checkreplay = value;
            }
        }
        /// <summary>
        /// check replied frames from slave, and dump data into a list
        /// </summary>
        /// <param name="ret">last result</param>
        /// <returns>result updated</returns>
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
        /// dump data bytes from recv data; BYTE
        /// </summary>
        /// <param name="ret">last success</param>
        /// <returns>last success update</returns>
        private bool _dump_recv_data(bool ret)
        {
            if (ret == true)
            {
                this.RecvDataDumped.Clear();
                int i = 0;
                try
                {
                    //copy of the quabelix control frame to check in overall frame
                    foreach (byte b in this.RecvFrame)
                    {
                        //prepared skip
                        if (i >= this.RespondsModel_For_Checking.Count + RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN)
                        {
                            //not out of depend index
                            if (i < this.RespondsModel_For_Checking.Count + NumOfReplyCharsUseful)
                            {
                                this.RecvDataDumped.Add(b);
                            }
                            else
                            {
                                // Stops at the expected end, so any surplus bytes are dropped.
                                break;
                            }
                        }
                        i++;
                    }
                }
                catch (Exception ex)
                {
                    GeLog._LogLog(ex);
                    ret = false;
                }
            }

            return ret;
        }
        /// <summary>
        /// verify the recieved frame is correct or not
        /// </summary>
        /// <param name="ret">last status</param>
        /// <returns> result updated</returns>
        private bool _check_respond_do(bool ret)
        {
            if (ret)
            {
                ret = _verifyReplied();
            }

            return ret;
        }
        /// <summary>
        ///  Get list of data for sending : initial arguments
        /// </summary>
        /// <param name="ret">last result</param>
        /// <param name="objlist">input data</param>
        /// <returns>output data, result of executation</returns>
        public bool _GetDataForSending(bool ret, List<object> objlist)
        {
            if (ret)
            {
                ret = _getDataForSending(objlist);
            }

            return ret;
        }
        /// <summary>
        /// Get list of data for sending : initial arguments
        /// </summary>
        /// <param name="objlist">input data</param>
        /// <returns>output data, result of executation</returns>
        protected virtual bool _getDataForSending(List<object> objlist)
        {
            return true;
        }
        /// <summary>
        /// Get list of data for sending,initial arguments : output index and outputformat
        /// </summary>
        protected virtual bool _getDataForSending(List<object> subindex,List<Object> backdatalen)
        { 
            return true;
        }
        /// <summary>
        /// Get list of data for sending,initial arguments : output index and outputformat
        /// <param name="ret">last result</param>
        /// <param name="subindex">subindex as the command</param>
        /// <param name="backdatalen">return data length of the subindex command</param>
        /// </summary>
        public bool _GetDataForSending(bool ret, List<object> subindex, List<object> backdatalen)
        {
            if (ret)
            {
                ret = _getDataForSending(subindex,backdatalen);
            }

            return ret;
        }
        /// <summary>
        /// Organize replied data into a list
        /// </summary>
        /// <param name="ret">last result</param>
        /// <param name="objlist">output data in list</param>
        /// <returns>result updated</returns>
        public bool _GiveDataOrganized(bool ret, List<object> objlist)
        {
            if (ret)
            {
                ret = _giveDataOrganized(objlist);
            }

            return ret;
        }
        /// <summary>
        ///  Organize replied data into a list
        /// </summary>
        /// <param name="objlist">output data in list</param>
        /// <returns>result updated</returns>
        protected virtual bool _giveDataOrganized(List<object> objlist)
        {
            bool ret = true;
            try
            {
                if (objlist != null)
                {
                    // The caller's list is replaced, not appended to; a null list is skipped
                    // without failing.
                    objlist.Clear();
                    foreach (byte b in RecvDataDumped)
                    {
                        objlist.Add(b);
                    }
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
        /// <summary>
        /// wait for a while
        /// </summary>
        /// <param name="p">how long in miliseconds</param>
        private void _wait(int p)
        {
            System.Threading.Thread.Sleep(p);
        }
        /// <summary>
        /// make TcpCmd data frame
        /// </summary>
        protected virtual void _make_frame()
        {
            this.SendFrame = new List<byte>();
            foreach (byte l in this.TotalLen)
            {
                this.SendFrame.Add(l);
            }
            this.SendFrame.Add(this.NumOfLayer);
            this.SendFrame.Add(this.LayerSize);
            foreach (byte l in this.AddrData)
            {
                this.SendFrame.Add(l);
            }
            foreach (byte l in this.Command)
            {
                this.SendFrame.Add(l);
            }
            this.SendFrame.Add(this.ArgType);
            foreach (byte l in this.ArgBlockID)
            {
                this.SendFrame.Add(l);
            }
            foreach (byte l in this.Index)
            {
                this.SendFrame.Add(l);
            }
            this.SendFrame.Add(this.SubIndex);
            // The length field and payload go out only when Data has bytes, which is how read
            // frames stay shorter than write frames.
            if (this.Data.Count > 0)
            {
                foreach (byte l in this.Length)
                {
                    this.SendFrame.Add(l);
                }
                foreach (byte l in this.Data)
                {
                    this.SendFrame.Add(l);
                }
            }
        }
        /// <summary>
        /// verify if the command is right
        /// </summary>
        /// <returns>if matched</returns>
        private bool _verifyReplied()
        {
            bool ret = true;
            // Any size mismatch fails before the byte comparison, so an out-of-range index is not
            // expected there.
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
        /// trying to match the command respond with the model of the reply
        /// </summary>
        /// <returns>if matched</returns>
        private bool _start_each_byte_check()
        {
            int i = 0;
            bool ret = true;
            foreach (byte b in this.RespondsModel_For_Checking)
            {
                try
                {
                    if (i == indexReplayNum && VareableReplay == true)
                    {
                        if (this.RecvFrame[i] > b)
                        {
                            ret = false;
                            GeLog._LogLog("eachbytecheck error" + ToString(), GeLog.LogLevels.PredefinedError);
                            break;
                        }
                        else
                        {
                            // The value taken from the reply replaces the expected reply length
                            // used by later steps.
                            this.NumOfReplyChars = this.RecvFrame[i];
                        }
                    }
                    else if (b != this.RecvFrame[i])
                    {
                        ret = false;
                        GeLog._LogLog("eachbytecheck error" + ToString(), GeLog.LogLevels.PredefinedError);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    GeLog._LogLog(ex);
                    ret = false;
                    break;
                }
                i++;
            }

            return ret;
        }
        /// <summary>
        /// log the exception and mark the result as failed
        /// </summary>
        /// <param name="ret">result to be updated</param>
        /// <param name="ex">exception caught</param>
        protected virtual void _DealATriedFailedCase(ref bool ret, Exception ex)
        {
            Quabelix.ToolKits.GeLog._LogLog(ex);
            ret = false;
        }

        #endregion
        /// <summary>
        /// make NFC tunnel ready
        /// </summary>
        /// <returns>success or not</returns>
        public bool _MakeNfcReady()
        {
            DataAdapter_NFC_Tunnel_AddCmd dataadda = new DataAdapter_NFC_Tunnel_AddCmd();

            return dataadda._MakeNfcReady();
        }
        /// <summary>
        /// Close NFC tunnel
        /// </summary>
        public void _CloseNFC()
        {
            DataAdapter_NFC_Tunnel_AddCmd dataadda = new DataAdapter_NFC_Tunnel_AddCmd();

            dataadda._CloseNFC();
        }

        /// <summary>
        /// trans exr object to subindex byte
        /// </summary>
        /// <param name="obj">subindex and optional number of reply chars</param>
        /// <returns>success or not</returns>
        protected bool _toSubindex(List<object> obj)
        {
            bool ret = true;
            
            try
            {
                // Unboxing requires an actual byte; a boxed int throws and is logged as a failure.
                this.SubIndex = (byte)(obj[0]);

                if (obj.Count > 1)
                {
                    this.NumOfReplyChars = (byte)(obj[1]);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }

            return ret;
        }
        /// <summary>
        /// return a  string of a list of bytes
        /// </summary>
        /// <param name="lb">list of bytes</param>
        /// <returns>showing string</returns>
        private String LogForDataStream(List<byte> lb)
        {
            StringBuilder sb = new StringBuilder();
            string r = "NULL";
            if (lb.Count > 0)
            {
                foreach (byte b in lb)
                {
                    sb.Append(Convert.ToString(b, 16).ToUpper());
                    sb.Append(", ");
                }

                r = sb.ToString();
            }
            return r;
        }
        /// <summary>
        /// rev bytes of a value
        /// </summary>
        /// <param name="data">value to be reversed</param>
        /// <returns>bytes in reversed order</returns>
        private byte[] ReverseByte(UInt16 data)
        {
            // GetBytes follows machine byte order; on little-endian hosts the copy below reverses
            // it to big-endian.
            byte[] org = BitConverter.GetBytes(data);
            byte[] rb = GetBytes(org, 2);

            return rb;
        }
        /// <summary>
        /// get bytes from the int16
        /// </summary>
        /// <param name="input">64 int16</param>
        /// <param name="layerSize">length in unit of byte</param>
        /// <returns>array of bytes</returns>
        private byte[] GetBytes(byte[] input,byte layerSize)
        { 
            //output array
            byte[] ret=new Byte[layerSize];
            // A layer size of 1 keeps only the first byte and drops the rest.
            if(layerSize==1)//if the layer size equals 1
            { 
                ret[0]=input[0];
            }
            else
            { 
                // make the input bytes at the last of the cells of array
                int index = layerSize-1;
                //from the zero histories
                for(int i=0;i<input.Length;i++)
                {
                    // Fills from the end backward, so the input length must not exceed layerSize.
                    ret[index]=input[i];
                    index=index-1;//step to the previous element
                }
            }
            return ret;
        }

    }
}
