/*
 * Builds, sends and checks byte frames for parameter reads and writes through the NFC tunnel
 * adapter, using a single-parameter layout when Indexs is null and a multi-entry layout when it is
 * set. A constructor fixes the header fields and TotalLen, and a subclass hook may then change
 * fields before _make_frame assembles SendFrame. _DoCmd runs the stages in order. Each stage gets
 * the previous result and does nothing once it is false. The reply is sized and checked against
 * RespondsModel_For_Checking plus NumOfReplyCharsUseful, and its data bytes are cut into
 * RecvDataDumped and copied into the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Quabelix.ToolKits;
using Quabelix.BasicDef;

namespace Quabelix.TCPParameterComand
{
    /// <summary>
    /// Subclasses choose one of the three constructors and may override _getDataForSending to set
    /// SubIndex, Indexs, Data and similar fields before the frame is built. The send, read and
    /// check stages are virtual as well.
    /// </summary>
    public abstract class TcpParaCmd:ITcpParaCmd
    {
        #region member
        /// <summary>
        /// Request frame length, counting these two bytes too, stored by ReverseByte with the high
        /// byte first on a little-endian machine. It is computed in the constructor, and nothing in
        /// this class recomputes it.
        /// </summary>
        protected byte[] TotalLen;

        /// <summary>
        /// NumOfLayer and LayerSize are set to 1 by every constructor, and both are sent in the
        /// request and expected back in the reply.
        /// </summary>
        protected byte NumOfLayer;

        protected byte LayerSize;

        /// <summary>
        /// A single byte in every constructor (1 * 1), holding the addr argument. The fixed 10-byte
        /// reply prefix used in multi-entry parsing depends on this size.
        /// </summary>
        protected byte[] AddrData;

        protected byte[] Command;
        /// <summary>
        /// Raw command value kept alongside the byte form. NumOfReplyCharsUseful branches on it: 2
        /// and 6 have their own sums, and any other value counts as a 4-byte return code only.
        /// </summary>
        ushort cmd;

        /// <summary>
        /// ArgType is 0x01 and ArgBlockID is the two bytes made from 0x107 in every constructor.
        /// </summary>
        protected byte ArgType;

        protected byte[] ArgBlockID;

        /// <summary>
        /// Parameter index for the single-parameter layout. It is set by the two single-parameter
        /// constructors and left null by the multi-entry one.
        /// </summary>
        protected byte[] Index;

        protected byte SubIndex;

        /// <summary>
        /// ParaNo and Kind come from the ex1 and ex2 arguments and follow SubIndex in both the
        /// request and the expected reply.
        /// </summary>
        protected byte ParaNo;

        protected byte Kind;

        /// <summary>
        /// Two-byte write length, set only by the write constructor. _make_frame sends it only when
        /// Data has bytes.
        /// </summary>
        protected byte[] Length;

        /// <summary>
        /// Expected data byte count for a single-parameter read. The write constructor leaves it at
        /// 0.
        /// </summary>
        protected byte NumOfReplyChars;

        /// <summary>
        /// Two bytes per entry, sent after each entry's sub-index in the multi-entry layout.
        /// </summary>
        protected byte[] Exs;

        /// <summary>
        /// Expected data length for each multi-entry item, one byte per entry. These lengths are
        /// summed into the reply size.
        /// </summary>
        protected byte[] NumOfReplyCharsBytes;

        /// <summary>
        /// Two bytes per entry in the multi-entry layout. Whether it is null picks the layout in
        /// _make_frame, in the reply model and in reply parsing.
        /// </summary>
        protected byte[] Indexs;

        /// <summary>
        /// One byte per entry, read at i / 2 while Indexs and Exs are read at i and i + 1.
        /// </summary>
        protected byte[] SubIndexs;

        int indexReplayNum = 0;
        #endregion
        #region const
        private string Comment = "";

        /// <summary>
        /// Write payload. _make_frame appends it only when it is non-empty, and the write reply
        /// model subtracts its count.
        /// </summary>
        protected List<byte> Data = new List<byte>();


        /// <summary>
        /// Each reply entry carries a 4-byte return code, then a 2-byte data length with the high
        /// byte first, then the data.
        /// </summary>
        byte RSP_RETURN_CODE_LEN = 4;
        byte RSP_RETURN_DATA_LEN = 2;
        #endregion

        /// <summary>
        /// Replaced with a new list on every _make_frame call.
        /// </summary>
        protected List<byte> SendFrame = new List<byte>();

        /// <summary>
        /// Filled from the adapter's LastReplyData only after a read of the expected size succeeds.
        /// </summary>
        protected List<byte> RecvFrame = new List<byte>();

        /// <summary>
        /// Data bytes cut from RecvFrame by _dump_recv_data; it is cleared at the start of each
        /// dump.
        /// </summary>
        protected List<byte> RecvDataDumped = new List<byte>();

        /// <summary>
        /// command code
        /// </summary>
        byte COMMAND_R_H = 0x00;
        /// <summary>
        /// Byte pairs compared with Command to pick the reply model: 00 02 adds reply data, 00 01
        /// removes Length and Data, and 00 06 adds per-entry codes and lengths.
        /// </summary>
        byte COMMAND_R_L = 0x02;
        byte COMMAND_W_H = 0x00;
        byte COMMAND_W_L = 0x01;
        byte COMMAND_MR_H = 0x00;
        byte COMMAND_MR_L = 0x06;

        /// <summary>
        /// Read retries after the first attempt in _TryToFetchReply. The 1500 ms budget is split by
        /// this count into 300 ms waits.
        /// </summary>
        int retrytimes_for_checkreplay = 5;
        
        bool VareableReplay=false;

        #region function interface
        /// <summary>
        /// Multi-entry constructor. totalhead starts at 2 to count TotalLen itself, then adds each
        /// header field and the three arrays. For TcpParaFE_R's 4 Indexs bytes, 2 SubIndexs bytes
        /// and 4 Exs bytes that is 2+1+1+1+2+1+2+4+2+4 = 20, which matches the 20 bytes _make_frame
        /// sends.
        /// </summary>
        public TcpParaCmd(ushort command, byte addr, byte[] indexs, byte[] subindexs,
            byte[] exs, string comment,byte[] replylen)
        {
            ushort totalhead = 2;
            NumOfLayer = 1;
            totalhead++;
            LayerSize = 1;
            totalhead++;
            // Always 1 * 1 = 1, so AddrData has one byte and the addr goes to index 0.
            ushort sendcmdlen = (ushort)(NumOfLayer * LayerSize);
            AddrData = new byte[sendcmdlen];
            AddrData[sendcmdlen - LayerSize] = addr;
            totalhead += sendcmdlen;
            // Two bytes from ReverseByte; 0x0006 becomes 00 06 on a little-endian machine.
            Command = ReverseByte(command);
            totalhead += (ushort)Command.Length;
            ArgType = 0x01;
            totalhead++;
            ArgBlockID = ReverseByte(0x107);
            totalhead += 2;
            Indexs = indexs;
            totalhead += (ushort)Indexs.Length;
            SubIndexs = subindexs;
            totalhead += (ushort)SubIndexs.Length;
            Exs = exs;
            totalhead += (ushort)Exs.Length;
            TotalLen = ReverseByte(totalhead);
            Comment = comment;
            // Only this constructor sets NumOfReplyCharsBytes; the other two leave it null.
            // NumOfReplyCharsUseful and the reply model enumerate it whenever the command is 6.
            NumOfReplyCharsBytes = replylen;
            cmd = command;
        }

        /// <summary>
        /// set parameter call 
        /// </summary>
        public TcpParaCmd(ushort command, byte addr, byte[] index, byte subindex,
            byte ex1,byte ex2, string comment,byte replylen)
        {
            // Single-parameter constructor: the header, then Index, then one byte each for
            // SubIndex, ParaNo and Kind. With a 2-byte Index the total is 15, the same count
            // _make_frame sends when Data is empty.
            ushort totalhead = 2;
            NumOfLayer = 1;
            totalhead++;
            LayerSize = 1;
            totalhead++;
            ushort sendcmdlen = (ushort)(NumOfLayer * LayerSize);
            AddrData = new byte[sendcmdlen];
            AddrData[sendcmdlen - LayerSize] = addr;
            totalhead += sendcmdlen;
            Command = ReverseByte(command);
            totalhead += (ushort)Command.Length;
            ArgType = 0x01;
            totalhead++;
            ArgBlockID = ReverseByte(0x107);
            totalhead += 2;
            Index = index;
            totalhead += (ushort)Index.Length;
            SubIndex = subindex;
            totalhead++;
            ParaNo = ex1;
            totalhead++;
            Kind = ex2;
            totalhead++;
            TotalLen = ReverseByte(totalhead);
            Comment = comment;
            // The read data length. NumOfReplyCharsUseful adds 6 to it for the return code and the
            // data length field.
            NumOfReplyChars = replylen;
            cmd = command;
        }



        /// <summary>
        /// Write constructor: the read header plus the 2-byte Length and writelen payload bytes, so
        /// a 2-byte Index and a writelen of 4 give 15 + 2 + 4 = 21. The reply model later subtracts
        /// Length.Length + Data.Count, which cancels this only when Data holds writelen bytes.
        /// </summary>
        public TcpParaCmd(ushort command, byte addr, byte[] index, byte subindex,
            byte ex1, byte ex2,ushort writelen, string comment)
        {
            ushort totalhead = 2;
            NumOfLayer = 1;
            totalhead++;
            LayerSize = 1;
            totalhead++;
            ushort sendcmdlen = (ushort)(NumOfLayer * LayerSize);
            AddrData = new byte[sendcmdlen];
            AddrData[sendcmdlen-LayerSize] = addr;
            totalhead += sendcmdlen;
            Command = ReverseByte(command);
            totalhead += (ushort)Command.Length;
            ArgType = 0x01;
            totalhead++;
            ArgBlockID = ReverseByte(0x107);
            totalhead += 2;
            Index = index;
            totalhead += (ushort)Index.Length;
            SubIndex = subindex;
            totalhead++;
            ParaNo = ex1;
            totalhead++;
            Kind = ex2;
            totalhead++;
            Length = ReverseByte(writelen);
            totalhead += (ushort)Length.Length;
            totalhead += writelen;
            TotalLen = ReverseByte(totalhead);
            Comment = comment;
            cmd = command;
        }

        /// <summary>
        /// The comment text is also what the failure logs in _DoCmd and the byte check print.
        /// </summary>
        public override string ToString()
        {
            return Comment;
        }
        #endregion function
        #region function perty
        /// <summary>
        /// Reply bytes that follow the header echo. For cmd 2 it is NumOfReplyChars + 6, so 2 data
        /// bytes give 8. For cmd 6 each entry adds its length + 6, so TcpParaFE_R's {1,1} gives 14.
        /// Any other command gives the 4-byte return code. The sums are cast to byte and wrap above
        /// 255.
        /// </summary>
        protected byte NumOfReplyCharsUseful
        {
            get
            {
                byte usefullen = 0;
                if (cmd == 2)
                {
                    usefullen = (byte)(NumOfReplyChars + RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN);
                }
                else if (cmd == 6)
                {
                    foreach (byte replylen in NumOfReplyCharsBytes)
                    {
                        usefullen = (byte)(usefullen + replylen + RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN);
                    }
                }
                else
                {
                    usefullen = RSP_RETURN_CODE_LEN;
                }
                return usefullen;
            }
        }

        /// <summary>
        /// Rebuilt on every access: the header bytes the reply must echo, with the length field set
        /// to the whole expected reply length. Its Count plus NumOfReplyCharsUseful is the reply
        /// size that _TryToFetchReply asks for and _verifyReplied demands.
        /// </summary>
        protected virtual List<byte> RespondsModel_For_Checking
        {
            get
            {
                List<byte> liresult = new List<byte>();
                // TotalLen is read back with the high byte first, the order ReverseByte stored it
                // in.
                ushort totalheadlen = Convert.ToUInt16((TotalLen[0] << 8) 
                    + TotalLen[1]);//totalheaderlength

                if (Command.Length == 2)
                {
                    if (Command[0] == COMMAND_R_H && Command[1] == COMMAND_R_L)
                    {
                        // A read reply is the request length plus the return code, the length
                        // field and the data. A 2-byte-Index read with 2 data bytes gives 15 + 6 +
                        // 2 = 23.
                        totalheadlen += (ushort)(RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN);
                        totalheadlen += NumOfReplyChars;
                    }
                    else if (Command[0] == COMMAND_W_H && Command[1] == COMMAND_W_L)
                    {
                        // A write reply drops Length and the payload and adds the return code: 21
                        // - (2 + 4) + 4 = 19 for the write constructor's example.
                        totalheadlen -= (ushort)(Length.Length+Data.Count);
                        totalheadlen += RSP_RETURN_CODE_LEN;
                    }
                    else if (Command[0] == COMMAND_MR_H && Command[1] == COMMAND_MR_L)
                    {
                        // Multi-read adds 6 bytes per entry (Indexs.Length / 2 entries) plus every
                        // configured data length. TcpParaFE_R gives 20 + 8 + 4 + 1 + 1 = 34.
                        totalheadlen += (ushort)(RSP_RETURN_CODE_LEN * (Indexs.Length/2));
                        totalheadlen += (ushort)(RSP_RETURN_DATA_LEN * (Indexs.Length / 2));
                        foreach (byte mmick in this.NumOfReplyCharsBytes)
                        {
                            totalheadlen += mmick;
                        }
                    }
                    else
                    {
                        totalheadlen += (ushort)(RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN);
                        totalheadlen += NumOfReplyChars;
                    }
                }
                else
                {
                    totalheadlen += (ushort)(RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN);
                    totalheadlen += NumOfReplyChars;
                }
                // The model echoes the request header for the matching layout, so its Count is 15
                // for a 2-byte-Index single parameter and 20 for two entries.
                if (Indexs == null)
                {
                    byte[] pt = ReverseByte(totalheadlen);
                    #region totalheaderlength
                    foreach (byte s in pt)
                    {
                        liresult.Add(s);
                    }
                    #endregion
                    #region addcheck
                    liresult.Add(NumOfLayer);
                    liresult.Add(LayerSize);
                    foreach (byte addr in AddrData)
                    {
                        liresult.Add(addr);
                    }
                    #endregion
                    #region commandcheek
                    // The reply is expected to carry 0x80 in place of the command's high byte,
                    // followed by the request's low command byte.
                    liresult.Add(0x80);
                    liresult.Add(Command[1]);
                    #endregion
                    #region argtype
                    liresult.Add(ArgType);
                    #endregion
                    #region argblockid
                    foreach (byte s in ArgBlockID)
                    {
                        liresult.Add(s);
                    }
                    #endregion

                    #region Index
                    foreach (byte s in Index)
                    {
                        liresult.Add(s);
                    }
                    #endregion

                    #region subindex
                    liresult.Add(SubIndex);
                    #endregion
                    #region paraNo
                    liresult.Add(ParaNo);
                    #endregion
                    #region Kind
                    liresult.Add(Kind);
                    #endregion
                }
                else
                {
                    // Only each entry's 5 echo bytes go into the model here. The return code,
                    // length and data between entries are handled separately by
                    // _start_each_byte_check.
                    byte[] pt = ReverseByte(totalheadlen);
                    #region totalheaderlength
                    foreach (byte s in pt)
                    {
                        liresult.Add(s);
                    }
                    #endregion
                    #region addcheck
                    liresult.Add(NumOfLayer);
                    liresult.Add(LayerSize);
                    foreach (byte addr in AddrData)
                    {
                        liresult.Add(addr);
                    }
                    #endregion
                    #region commandcheek
                    liresult.Add(0x80);
                    liresult.Add(Command[1]);
                    #endregion
                    #region argtype
                    liresult.Add(ArgType);
                    #endregion
                    #region argblockid
                    foreach (byte s in ArgBlockID)
                    {
                        liresult.Add(s);
                    }
                    #endregion

                    #region Context
                    // i steps by 2 over the whole of Indexs, so every entry is added once.
                    // For 4 index bytes it runs for i = 0 and i = 2.
                    // This must stay the same as the loop in _make_frame.
                    for (int i = 0; i < Indexs.Length; i += 2)
                    {
                        liresult.Add(Indexs[i]);
                        liresult.Add(Indexs[i + 1]);
                        liresult.Add(SubIndexs[i / 2]);
                        liresult.Add(Exs[i]);
                        liresult.Add(Exs[i + 1]);
                    }
                    #endregion
                }
                return liresult;
            }
        }
        #endregion
        #region Do Methods
        /// <summary>
        /// receive block parameter
        /// </summary>
        public bool _DoCmd(bool ret, List<object> objlist_send, List<object> objlist_recv)
        {
            // This flag only gates the log below, which fires when getting send data fails,
            // including when the caller passes ret as false. Failures in later stages are not
            // logged here but still make _DoCmd return false.
            bool shanchu = false;

            #region Get data for sending
            ret = _GetDataForSending(ret, objlist_send);

            if ((ret == false) && (!shanchu))
            {
                GeLog._LogLog(this.ToString() + Environment.NewLine + "FAILED at get data for sending",
                    GeLog.LogLevels.PredefinedError);
                shanchu = true;
            }
            #endregion

            #region send command
            // _SendCmd builds the frame itself, so any field a subclass hook changed is in the
            // sent bytes.
            ret = _SendCmd(ret);
            #endregion
            #region Receive results
            ret = _TryToFetchReply(ret);
            #endregion

            #region Check the results
            ret = _CheckReplay(ret);
            #endregion

            #region Give data organized
            // objlist_recv is only replaced once the reply has been read, checked and dumped
            // successfully.
            ret = _GiveDataOrganized(ret, objlist_recv);
            #endregion

            return ret;
        }

        /// <summary>
        /// A new adapter object is made on each call. A send that fails with LastStatus "busy" is
        /// retried after 150 ms up to 3 times, so there are at most 4 attempts and 450 ms of
        /// waiting. Any other failure ends at once with false.
        /// </summary>
        public virtual bool _SendCmd(bool ret)
        {
            if (ret)//if ret not invert,send command
            {
                DataAdapter.DataAdapter_NFC_Tunnel_TcpCmd gecmd = new DataAdapter.DataAdapter_NFC_Tunnel_TcpCmd();
                _make_frame();
                int busytimes = 0;
                while (!gecmd._Send_Tcp_Command(this.SendFrame))
                {
                    if ((gecmd.LastStatus == "busy") && (busytimes < 3))
                    {
                        _wait(150 );
                        busytimes++;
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
        /// this fuction do multiple retries, 
        /// is the plc returns that the data is not ready,
        /// then retry 
        /// </summary>
        public virtual bool _TryToFetchReply(bool ret)
        {
            if (ret)
            {//if ret not invert,read results
                DataAdapter.DataAdapter_NFC_Tunnel_TcpCmd gecmd = new DataAdapter.DataAdapter_NFC_Tunnel_TcpCmd();
                int timeout = 1500;//every time out is 1.5s ,should not be longer or shorter
                int ctimes = 0;
                // A 50 ms pause, then up to 5 retries 300 ms apart (1500 / 5). That is 6 read
                // attempts and 1550 ms of waiting before giving up.
                _wait(50 );
                // The adapter is given the expected reply length, for example 23 for the 2-byte
                // read or 34 for TcpParaFE_R.
                while(!gecmd._ReadTcpCommandResults(this.RespondsModel_For_Checking.Count + this.NumOfReplyCharsUseful))
                {
                    if (ctimes < retrytimes_for_checkreplay)
                    {
                        _wait(timeout / retrytimes_for_checkreplay);
                        ctimes++;
                    }
                    else
                    {
                        ret = false;
                        break;
                    }

                }
                // RecvFrame is replaced only on success. A failed read leaves the previous reply
                // in it, but the false result stops later stages from using it.
                if (ret)
                {
                    RecvFrame.Clear();
                    foreach (byte rr in gecmd.LastReplyData)
                    {
                        RecvFrame.Add(rr);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// This fuction do check and
        /// dump the data
        /// CheckReplay
        /// </summary>
        public virtual bool _CheckReplay(bool ret)
        {
            #region check respond 
            // The size and byte check must pass before anything is dumped.
            ret = _check_respond_do(ret);
            #endregion

            #region dump
            if(ret)
            {
                ret = _dump_recv_data(ret);
            }
            #endregion

            return ret ;
        }

        /// <summary>
        /// Cuts the data bytes out of RecvFrame into RecvDataDumped. Any exception, such as an
        /// index past the end of the frame, is logged and gives false.
        /// </summary>
        bool _dump_recv_data(bool ret)
        {
            if (ret)
            {
                RecvDataDumped.Clear();
                int j = 0;
                try
                {   
                    if (Indexs == null)
                    {
                        foreach (byte l in RecvFrame)
                        {
                            // Single layout: skips the header echo plus the 4-byte code and 2-byte
                            // length, then keeps bytes up to the model Count +
                            // NumOfReplyCharsUseful. For the 2-byte read (model 15, useful 8) that
                            // keeps indexes 21 and 22; a write (useful 4) keeps nothing.
                            if (j >= (RespondsModel_For_Checking.Count + RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN))
                            {
                                #region MyRegion
                                if (j < (RespondsModel_For_Checking.Count + NumOfReplyCharsUseful))
                                {
                                    RecvDataDumped.Add(l);
                                }
                                else
                                {
                                    break;
                                } 
                                #endregion
                            }
                            j++;
                        }
                    }
                    else
                    {
                        // Starting at 10 skips the fixed reply prefix: length 2, layer, size, one
                        // address byte, command 2, arg type and block ID 2.
                        int pos = 10;
                       
                        for (int entry = 0; entry < Indexs.Length/2; entry++)
                        {
                            // Each entry is 5 echo bytes, 4 code bytes, a 2-byte data length and
                            // the data. For the first entry the code is at 15..18, the length at
                            // 19..20 and the data from 21, and pos then moves 11 + datalen bytes
                            // on.
                            int datalen = (RecvFrame[pos + 5 + RSP_RETURN_CODE_LEN] << 8) + RecvFrame[pos + 5 + RSP_RETURN_CODE_LEN + 1];
                            int codepos = pos + 5;
                            int datapos =pos + 5+RSP_RETURN_CODE_LEN +RSP_RETURN_DATA_LEN;
                            pos = pos + 5 + RSP_RETURN_CODE_LEN + RSP_RETURN_DATA_LEN + datalen;
                            // A zero return code copies the entry's data. A code ending in 80 12
                            // adds one 0xFF byte instead, and any other code adds nothing, so the
                            // bytes of later entries move up in RecvDataDumped.
                            if (RecvFrame[codepos] == 0x00 && RecvFrame[codepos + 1] == 0x00 && RecvFrame[codepos + 2] == 0x00 && RecvFrame[codepos + 3] == 0x00)
                            {
                                for (int p = 0; p < datalen; p++)
                                {
                                    RecvDataDumped.Add(RecvFrame[datapos + p]);
                                }
                            }
                            else if (RecvFrame[codepos + 2] == 0x80 && RecvFrame[codepos + 3] == 0x12)
                            {
                                RecvDataDumped.Add(0xff);  
                            }
                        }
                    }

                }
                catch (Exception exp)
                {
                    GeLog._LogLog(exp);
                    ret = false;
                }
            }
            return ret;
        }

        bool _check_respond_do(bool ret)
        {
            #region check respond
            if (ret)
            {
                ret = _verifyReplied();
            }
            #endregion
            return ret;
        }




        #endregion

        public bool _GetDataForSending(bool ret, List<object> objlist)
        {
            if (ret)
            {
                ret = _getDataForSending(objlist);
            }
            return ret;
        }

        /// <summary>
        /// The default hook changes nothing and succeeds. Subclasses override it to copy caller
        /// values into the frame fields before _make_frame runs.
        /// </summary>
        protected virtual bool _getDataForSending(List<object> objlist)
        {
            return true;
        }

        public bool _GiveDataOrganized(bool ret, List<object> objlist)
        {
            if (ret)//if ret not invert,organize data for out use
            {
                ret = _giveDataOrganized(objlist);
            }
            return ret;
        }

        /// <summary>
        /// Replaces the caller's list contents with the dumped bytes, each boxed as a byte. A null
        /// list is skipped and still counts as success.
        /// </summary>
        protected virtual bool _giveDataOrganized(List<object> objlist)
        {
            bool retV = true;
            try 
	        {	        
                if (objlist != null)
                {
                    objlist.Clear();
                    foreach (byte b in RecvDataDumped)
                    {
                        objlist.Add(b);
                    }
                    
                }
	        }
	        catch (Exception exp)
	        {	
		        _DealATriedFailedCase(ref retV,exp );
	        }
            return retV;
        }

        /// <summary>
        /// Blocks the calling thread. The retries add up to 2000 ms of sleeps in one _DoCmd: 450 ms
        /// in _SendCmd and 1550 ms in _TryToFetchReply.
        /// </summary>
        private void _wait(int p)
        {
            Thread.Sleep(p);
        }

        /// <summary>
        /// Lays out the request in the same field order the constructors counted into TotalLen,
        /// with the Command bytes sent unchanged.
        /// </summary>
        protected virtual void _make_frame()
        {
            if (Indexs == null)
            {
                SendFrame = new List<byte>();
                #region totalheaderlength
                foreach (byte s in TotalLen)
                {
                    SendFrame.Add(s);
                }
                #endregion
                #region addcheck
                SendFrame.Add(NumOfLayer);
                SendFrame.Add(LayerSize);
                foreach (byte addr in AddrData)
                {
                    SendFrame.Add(addr);
                }
                #endregion
                #region commandcheek
                foreach (byte s in Command)
                {
                    SendFrame.Add(s);
                }
                #endregion
                #region argtype
                SendFrame.Add(ArgType);
                #endregion
                #region argblockid
                foreach (byte s in ArgBlockID)
                {
                    SendFrame.Add(s);
                }
                #endregion
                #region Index
                foreach (byte s in Index)
                {
                    SendFrame.Add(s);
                }
                #endregion
                #region subindex
                SendFrame.Add(SubIndex);
                #endregion
                #region paraNo
                SendFrame.Add(ParaNo);
                #endregion
                #region Kind
                SendFrame.Add(Kind);
                #endregion
                // Length is set only by the write constructor, and it goes in here together with
                // Data only when Data has bytes.
                if (Data.Count > 0)
                {
                    #region length
                    foreach (byte s in Length)
                    {
                        SendFrame.Add(s);
                    }
                    #endregion
                    #region Data
                    foreach (byte s in Data)
                    {
                        SendFrame.Add(s);
                    }
                    #endregion
                }
            }
            else
            {
                SendFrame = new List<byte>();
                #region totalheaderlength
                foreach (byte s in TotalLen)
                {
                    SendFrame.Add(s);
                }
                #endregion
                #region addcheck
                SendFrame.Add(NumOfLayer);
                SendFrame.Add(LayerSize);
                foreach (byte addr in AddrData)
                {
                    SendFrame.Add(addr);
                }
                #endregion
                #region commandcheek
                foreach (byte s in Command)
                {
                    SendFrame.Add(s);
                }
                #endregion
                #region argtype
                SendFrame.Add(ArgType);
                #endregion
                #region argblockid
                foreach (byte s in ArgBlockID)
                {
                    SendFrame.Add(s);
                }
                #endregion

                #region Context
                // Uses the same entry order as the reply model loop, 5 bytes per entry. SubIndexs
                // needs one byte for every two Indexs bytes, and Exs needs as many bytes as
                // Indexs.
                for (int i = 0; i < Indexs.Length; i += 2)
                {
                    SendFrame.Add(Indexs[i]);
                    SendFrame.Add(Indexs[i + 1]);
                    SendFrame.Add(SubIndexs[i / 2]);
                    SendFrame.Add(Exs[i]);
                    SendFrame.Add(Exs[i + 1]);
                    
                }
                #endregion
            }
        }

        /// <summary>
        /// A reply whose length differs from the model Count plus NumOfReplyCharsUseful fails here,
        /// before any byte comparison.
        /// </summary>
        bool _verifyReplied()
        {
            bool ret = true;
            if (this.RecvFrame.Count == (this.RespondsModel_For_Checking.Count + this.NumOfReplyCharsUseful))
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
        /// Single layout: each model byte is compared with the same position in RecvFrame, and the
        /// first mismatch is logged and ends the check.
        /// </summary>
        bool _start_each_byte_check()
        {
            int g = 0;
            bool ret = true;
            if (Indexs == null)
            {
                foreach (byte s in RespondsModel_For_Checking)
                {
                    try
                    {
                        if (g == indexReplayNum && VareableReplay)
                        {//check replaynum
                            if (RecvFrame[g] > s)
                            {
                                ret = false;
                                GeLog._LogLog("eachbytecheck error" + this.ToString(), GeLog.LogLevels.PredefinedError);
                                break;
                            }
                            else
                            {
                                NumOfReplyChars = RecvFrame[g];
                            }
                        }
                        else
                        {
                            if (s != RecvFrame[g])
                            {
                                ret = false;
                                GeLog._LogLog("eachbytecheck error" + this.ToString(), GeLog.LogLevels.PredefinedError);
                                break;
                            }
                        }


                    }
                    catch (Exception exp)
                    {
                        GeLog._LogLog(exp);
                        ret = false;
                        break;
                    }
                    g++;
                }
            }
            else
            {
                try
                {
                    int pos = 0;
                    List<byte> lireplys = new List<byte>();
                    lireplys.Clear();
                    List<byte> lierrorcodes = new List<byte>();
                    lierrorcodes.Clear();
                    // Multi layout: first gathers the bytes the model describes, which are the
                    // 10-byte prefix and each entry's 5 echo bytes. Each entry's 4 return-code
                    // bytes are put aside in lierrorcodes.
                    for (pos = 0; pos <= 9; pos++)
                    {
                        lireplys.Add(RecvFrame[pos]);
                    }
                    for (int jj = 0; jj < Indexs.Length / 2; jj++)
                    {
                        for (int kk = 0; kk < 5; kk++)
                        {
                            lireplys.Add(RecvFrame[pos + kk]);
                        }
                        for (int kk = 0; kk < 4; kk++)
                        {
                            lierrorcodes.Add(RecvFrame[pos + 5 + kk]);
                        }
                        // The 2-byte length after the return code, high byte first, moves pos past
                        // this entry's data to the next entry's echo, the same walk
                        // _dump_recv_data does.
                        int datalen =( RecvFrame[pos + 5 + RSP_RETURN_CODE_LEN] << 8) + RecvFrame[pos + 5 + RSP_RETURN_CODE_LEN + 1];
                        pos = pos + 5 +RSP_RETURN_CODE_LEN+ RSP_RETURN_DATA_LEN + datalen;
                    }
                    foreach (byte s in RespondsModel_For_Checking)
                    {
                        try
                        {
                            if (g == indexReplayNum && VareableReplay)
                            {//check replaynum
                                if (lireplys[g] > s)
                                {
                                    ret = false;
                                    GeLog._LogLog("eachbytecheck error" + this.ToString(), GeLog.LogLevels.PredefinedError);
                                    break;
                                }
                                else
                                {
                                    NumOfReplyChars = lireplys[g];
                                }
                            }
                            else
                            {
                                if (s != lireplys[g])
                                {
                                    ret = false;
                                    GeLog._LogLog("eachbytecheck error" + this.ToString(), GeLog.LogLevels.PredefinedError);
                                    break;
                                }
                            }

                        }
                        catch (Exception exp)
                        {
                            GeLog._LogLog(exp);
                            ret = false;
                            break;
                        }
                        g++;
                    }
                    // After a mismatch, ret goes back to true if any entry's return code is all
                    // zeros, so a single zero-code entry is enough to pass.
                    if (!ret)
                    {
                        for (int j = 0; j < lierrorcodes.Count / 4; j++)
                        {
                            if (lierrorcodes[j * 4] == 0x00 &&
                                lierrorcodes[1 + j * 4] == 0x00 &&
                                lierrorcodes[2 + j * 4] == 0x00 &&
                                    lierrorcodes[3 + j * 4] == 0x00)
                            {
                                ret = true;
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    GeLog._LogLog(exp);
                    ret = false;
                }

            }
            return ret;
        }

        /// <summary>
        /// Logs the exception and forces the caller's result to false. Subclass hooks call it from
        /// their catch blocks.
        /// </summary>
        protected virtual void _DealATriedFailedCase(ref bool ret,Exception e)
        {
            GeLog._LogLog(e);
            ret = false;
        }

        /// <summary>
        /// Each call makes a new adapter object and returns its result directly.
        /// </summary>
        public bool _MakeNfcReady()
        {
            DataAdapter.DataAdapter_NFC_Tunnel_AddCmd gecmd = new DataAdapter.DataAdapter_NFC_Tunnel_AddCmd();
            return gecmd._MakeNfcReady();
        }

        public void _CloseNFC()
        {
            DataAdapter.DataAdapter_NFC_Tunnel_AddCmd gecmd = new DataAdapter.DataAdapter_NFC_Tunnel_AddCmd();
            gecmd._CloseNFC();
        }
        #region private method
        /// <summary>
        /// Returns the two bytes of data in the reverse of BitConverter's order; on a little-endian
        /// machine 0x0107 becomes 01 07.
        /// </summary>
        byte[] ReverseByte(ushort data)
        {
            byte[] bytedata = BitConverter.GetBytes(data);
            byte[] bytedataB = GetBytes(bytedata, 2);
            return bytedataB;
        }

        /// <summary>
        /// With layerSize 1 only the first input byte is kept. Otherwise the input is written back
        /// to front from the last output slot, so the input must not be longer than layerSize.
        /// </summary>
        byte[] GetBytes(byte[] input, byte layerSize)
        {
            byte[] output = new byte[layerSize];
            #region temp
            if (layerSize == 1)
            {
                output[0] = input[0];
            }
            else
            {
                int k = layerSize - 1;
                for (int i = 0; i < input.Length; i++)
                {
                    output[k] = input[i];
                    k--;
                }
            }
            #endregion
            return output;

        }

     
        #endregion





    }
}
