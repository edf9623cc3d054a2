/*
 * Five detail items for slot parameters 24 and 25: three show and reset an ON/OFF counter, and two
 * show and set a counter limit. In each class the overrides pass a running ret flag and act only
 * when it is true. Master and slave-level overrides return false, the TCP master overrides send
 * nothing, and the slot and TCP slave overrides call the read or save helpers. Direct-link helpers
 * send channel, slot index and parameter number as separate items, while TCP helpers pack the
 * channel and the slot index plus one into a byte array. Limit saves convert TextValue to two
 * bytes, while counter saves send zero bytes and ignore what was typed.
 */
namespace Quabelix.TreeDetailParaItems
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using Quabelix.AddCommand;
    using Quabelix.TCPParameterComand;

    /// <summary>
    /// Reads and resets the ON/OFF counter of parameter 24 on one slot. It works only at slot
    /// level, so the master and slave overrides return false, and the TCP master overrides pass ret
    /// through without sending anything.
    /// </summary>
    public class TDPI_24OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch24:ON/OFF Counter Value"; } }
        #region update
        override protected bool _updateMaster(bool ret) { return false; }
        /// <summary>
        /// Reads only when ret is true, so a failure earlier in the chain skips the request and
        /// stays false.
        /// </summary>
        override protected bool _updateSlotMaster(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        override protected bool _updateMSlave(bool ret) { return false; }
        /// <summary>
        /// Nothing is sent on the TCP master path, so a true ret is reported as success.
        /// </summary>
        override protected bool _updateSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        /// <summary>
        /// Runs the TCP read only when ret is true. Unlike the TCP master override, this one
        /// contacts the device.
        /// </summary>
        override protected bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _doupdateslottcp();
            return ret;
        }



        override protected bool _saveMaster(bool ret) { return false; }
        override protected bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// There is no _checkinput here, because the reset sends fixed zero bytes and whatever
        /// TextValue holds has no effect on the command.
        /// </summary>
        override protected bool _saveSlotMaster(bool ret)
        {
            if (ret) ret = _dosaveslot();
            return ret;
        }
        override protected bool _saveSlotMSlave(bool ret)
        {
            if (ret) ret = _dosaveslot();
            return ret;
        }

        override protected bool _saveSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        override protected bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _dosaveslottcp();
            return ret;
        }


        override protected bool _updateSlotMSlave(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        #endregion


        /// <summary>
        /// Reads the parameter 24 counter with Cmd2_80, shows it as a signed int and returns the
        /// command's result.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_80 cmd2_80 = new Cmd2_80();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            // The parameter number must match the one in _dosaveslot and the TCP helpers of this
            // class, or the reset would clear a different counter than the one shown.
            int valTmp = 24;


            ret = cmd2_80._DoCmd(ret, new List<object>() { channel, slotno, valTmp }, list_o);
            if (ret)
            {
                this.Text = "";
                // A reply shorter than five elements cannot hold the prefix and four count bytes,
                // so "--" is shown instead of a partial number.
                if (list_o.Count >= 5)
                {
                    // The reply's first element is skipped, so the count is elements 1 to 4, most
                    // significant byte first. For example, 0x00,0x01,0x86,0xA0 gives 100000. A top
                    // byte of 0x80 or more gives a negative int, because the shift lands in the
                    // sign bit.
                    int cnttmp = ((byte)list_o[1] << 24) + ((byte)list_o[2] << 16) + ((byte)list_o[3] << 8) + ((byte)list_o[4]);
                    this.Text = cnttmp.ToString();
                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                // A failed command leaves Text empty, which tells it apart from the "--" of a
                // short reply.
                this.Text = "";
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara03_R_4byte cmd2_80 = new TcpPara03_R_4byte();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 24;
            // tmpData is a zero byte sent right after the parameter number.
            byte tmpData = 0x00;

            // The TCP link addresses the slot one-based, so the slot index is sent plus one, next
            // to the channel. The direct-link path sends the index unchanged.
            ret = cmd2_80._DoCmd(ret, new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,(byte)valTmp,tmpData}, list_o);
            if (ret)
            {
                // When the reply is too short, Text stays empty here and no "--" is shown, unlike
                // the direct-link read.
                if (list_o.Count >= 4)
                {
                    // Unlike the direct link, the TCP reply holds the count from element 0, so the
                    // four bytes are elements 0 to 3, most significant first. For example,
                    // 0x00,0x00,0x03,0xE8 shows "1000".
                    int cnttmp = ((byte)list_o[0] << 24) + ((byte)list_o[1] << 16) + ((byte)list_o[2] << 8) + ((byte)list_o[3]);
                    this.Text = cnttmp.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Resets the counter over the direct link. TextValue is never read here.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd2_76A = new Cmd2_76();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 24;
            // The reset writes four zero bytes for parameter 24. A reply with at least one element
            // clears the entered value, and any other outcome keeps TextValue as it was.
            ret = cmd2_76A._DoCmd(ret,
                new List<object>() { channel, slotno, valTmp, (byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00 },
                list_o
                );
            if (ret)
            {
                this.Text = "";
                if (list_o.Count >= 1)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = TextValue;
                }
            }
            else
            {
                this.TextValue = TextValue;
            }

            return ret;
        }
        private bool _dosaveslottcp()
        {
            // TextValue is emptied before the command, so it is empty afterwards whether the reset
            // succeeds or not.
            this.TextValue = "";
            TcpPara04_W cmd2_76A = new TcpPara04_W();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 24;
            // The TCP reset sends the one-based slot and two zero bytes after the parameter
            // number. An empty reply counts as success here and clears Text, so this check is the
            // opposite of the direct-link save.
            ret = cmd2_76A._DoCmd(ret,
                new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,(byte)valTmp,(byte)0x00,(byte)0x00 },
                list_o
                );
            if (ret)
            {
                if (list_o.Count == 0)
                {
                    this.Text = "";
                }
                else
                {
                    // A reply with elements, or a failed command, leaves Text as it was.
                    this.Text = Text;
                }
            }
            else
            {
                this.Text = Text;
            }

            return ret;
        }

        /// <summary>
        /// There is no follow-up work after an update, so this always reports success.
        /// </summary>
        override protected bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// Reads and writes the counter limit of parameter 25 on one slot, within 1 to 65000. Every
    /// save runs _checkinput first.
    /// </summary>
    public class TDPI_25CounterLimit : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch25:Counter Limit Value(1k-65000k)"; } }
        #region update
        override protected bool _updateMaster(bool ret) { return false; }
        /// <summary>
        /// Reads only when ret is true, so an earlier failure skips the request.
        /// </summary>
        override protected bool _updateSlotMaster(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        override protected bool _updateMSlave(bool ret) { return false; }
        override protected bool _updateSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        override protected bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _doupdateslottcp();
            return ret;
        }



        override protected bool _saveMaster(bool ret) { return false; }
        override protected bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// Validation runs first so that only 1 to 65000 reaches _dosaveslot. Convert.ToUInt16
        /// alone would still accept 0 and 65001 to 65535.
        /// </summary>
        override protected bool _saveSlotMaster(bool ret)
        {
            if (ret) ret = _checkinput();
            if (ret) ret = _dosaveslot();
            return ret;
        }
        override protected bool _saveSlotMSlave(bool ret)
        {
            if (ret) ret = _checkinput();
            if (ret) ret = _dosaveslot();
            return ret;
        }

        override protected bool _saveSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        /// <summary>
        /// Unlike the counter items, the TCP save also validates the input before writing.
        /// </summary>
        override protected bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _checkinput();
            if (ret) ret = _dosaveslottcp();
            return ret;
        }


        override protected bool _updateSlotMSlave(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        #endregion


        /// <summary>
        /// Reads the parameter 25 limit with Cmd2_84, shows it as an unsigned number from 0 to
        /// 65535 and returns the command's result.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_84 cmd2_84 = new Cmd2_84();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;


            ret = cmd2_84._DoCmd(ret, new List<object>() { channel, slotno, valTmp }, list_o);
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> props = new List<Quabelix.Props.Prop_Text>();
                this.Text = "";
                if (list_o.Count >= 3)
                {
                    // The limit is two bytes after a leading reply element, high byte first. For
                    // example, 0xFD,0xE8 gives 65000.
                    int cntTmp = ((byte)list_o[1] << 8) + ((byte)list_o[2]);
                    this.Text = cntTmp.ToString();

                }
                else
                {
                    // "--" means the reply held fewer than three elements.
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }
            return ret;
        }

        /// <summary>
        /// Reads the limit over TCP with TcpPara08_R_2byte. A short reply leaves Text empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara08_R_2byte cmd2_84 = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte valTmp = 25;
            byte tmpData = 0x00;

            ret = cmd2_84._DoCmd(ret, new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,valTmp,tmpData}, list_o);
            if (ret)
            {
                if (list_o.Count >= 2)
                {
                    // Over TCP the two limit bytes begin at element 0, high byte first.
                    int cntTmp = ((byte)list_o[0] << 8) + ((byte)list_o[1]);
                    this.Text = cntTmp.ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_79 cmd2_79A = new Cmd2_79();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;

            // ToUInt16 throws on empty or non-numeric text, and on values outside 0 to 65535,
            // before any command is sent. The 1 to 65000 range itself is enforced only by
            // _checkinput.
            int valInt = Convert.ToUInt16(TextValue);

            // The value is split high byte then low byte. For example, 65000 (0xFDE8) gives
            // valH=0xFD and valL=0xE8.
            byte valL = (byte)(
                (valInt & 0x00ff)
                );
            byte valH = (byte)(
                (valInt & 0xff00) >> 8
                );

            // The direct-link write sends high byte before low byte, matching the order the read
            // decodes.
            ret = cmd2_79A._DoCmd(ret,
                new List<object>() { channel, slotno, valTmp, valH, valL },
                list_o
                );
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> props = new List<Quabelix.Props.Prop_Text>();
                this.Text = "";
                // The direct-link save counts at least one reply element as accepted and only then
                // empties TextValue. An empty reply keeps the typed value.
                if (list_o.Count >= 1)
                {
                    this.TextValue = "";

                }
                else
                {
                    this.TextValue = TextValue;
                }
            }
            else
            {
                this.TextValue = TextValue;
            }

            return ret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd2_79A = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte valTmp = 25;
            byte tmpData = 0x00;

            // The caller runs _checkinput first, so only 1 to 65000 reaches this point.
            int valInt = Convert.ToUInt16(TextValue);

            byte valL = (byte)(
                (valInt & 0x00ff)
                );
            byte valH = (byte)(
                (valInt & 0xff00) >> 8
                );

            // After the one-based slot and parameter number comes a zero byte, then the limit high
            // byte first.
            ret = cmd2_79A._DoCmd(ret,
                new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,valTmp,tmpData, valH, valL },
                list_o
                );
            if (ret)
            {
                // An empty reply is treated as success and clears both displayed and entered text.
                if (list_o.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";

                }
                else
                {
                    this.TextValue = TextValue;
                }
            }
            else
            {
                this.TextValue = TextValue;
            }

            return ret;
        }
        /// <summary>
        /// Accepts only 1 to 65000 inclusive. Empty or non-numeric input returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int tmp;

            // int.TryParse allows surrounding spaces, so " 500 " passes, while "0", "65001" and ""
            // fail.
            if (int.TryParse(this.TextValue, out tmp) && tmp >= 1 && (tmp <= 65000))
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }

        /// <summary>
        /// There is no follow-up after a read, so this reports success.
        /// </summary>
        override protected bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }


    /// <summary>
    /// This class has the same parameter and layout as TDPI_25CounterLimit, but its TCP read and
    /// write use the TcpPara02 commands instead of TcpPara08.
    /// </summary>
    public class TDPI_25CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch25:Counter Limit Value(1k-65000k)"; } }
        #region update
        override protected bool _updateMaster(bool ret) { return false; }
        /// <summary>
        /// Reads only when ret is true, as in the other limit item.
        /// </summary>
        override protected bool _updateSlotMaster(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        override protected bool _updateMSlave(bool ret) { return false; }
        override protected bool _updateSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        /// <summary>
        /// The TCP slave read uses TcpPara02_R_2byte rather than the TcpPara08 read of the other
        /// limit item.
        /// </summary>
        override protected bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _doupdateslottcp();
            return ret;
        }



        override protected bool _saveMaster(bool ret) { return false; }
        override protected bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// Validates before writing, because _dosaveslot converts with Convert.ToUInt16 and would
        /// otherwise accept 0 or 65535.
        /// </summary>
        override protected bool _saveSlotMaster(bool ret)
        {
            if (ret) ret = _checkinput();
            if (ret) ret = _dosaveslot();
            return ret;
        }
        override protected bool _saveSlotMSlave(bool ret)
        {
            if (ret) ret = _checkinput();
            if (ret) ret = _dosaveslot();
            return ret;
        }

        override protected bool _saveSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        /// <summary>
        /// The TCP save is validated the same way before _dosaveslottcp runs.
        /// </summary>
        override protected bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _checkinput();
            if (ret) ret = _dosaveslottcp();
            return ret;
        }


        override protected bool _updateSlotMSlave(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        #endregion


        /// <summary>
        /// The direct-link read matches TDPI_25CounterLimit: Cmd2_84 for parameter 25, returning
        /// the command's result.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_84 cmd2_84 = new Cmd2_84();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;


            ret = cmd2_84._DoCmd(ret, new List<object>() { channel, slotno, valTmp }, list_o);
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> props = new List<Quabelix.Props.Prop_Text>();
                this.Text = "";
                // With fewer than three elements, the value bytes at elements 1 and 2 are missing,
                // so "--" is shown.
                if (list_o.Count >= 3)
                {
                    // The high byte is element 1. For example, 0x03,0xE8 gives 1000.
                    int cntTmp = ((byte)list_o[1] << 8) + ((byte)list_o[2]);
                    this.Text = cntTmp.ToString();

                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--".
                this.Text = "";
            }
            return ret;
        }

        /// <summary>
        /// The TCP read uses TcpPara02_R_2byte with channel and one-based slot in a byte array,
        /// then parameter 25 and a zero byte.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara02_R_2byte cmd2_84 = new TcpPara02_R_2byte();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte valTmp = 25;
            byte tmpData = 0x00;

            ret = cmd2_84._DoCmd(ret, new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,valTmp,tmpData}, list_o);
            if (ret)
            {
                if (list_o.Count >= 2)
                {
                    // Over TCP the value starts at element 0. For example, 0x00,0x01 shows 1. A
                    // short reply leaves Text empty.
                    int cntTmp = ((byte)list_o[0] << 8) + ((byte)list_o[1]);
                    this.Text = cntTmp.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes the limit with Cmd2_79. The caller has already checked the 1 to 65000 range.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_79 cmd2_79A = new Cmd2_79();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;

            // Throws on text Convert.ToUInt16 cannot convert, before anything is sent.
            int valInt = Convert.ToUInt16(TextValue);

            byte valL = (byte)(
                (valInt & 0x00ff)
                );
            // For example, 100 gives valH 0x00 and valL 0x64, sent in that order.
            byte valH = (byte)(
                (valInt & 0xff00) >> 8
                );

            ret = cmd2_79A._DoCmd(ret,
                new List<object>() { channel, slotno, valTmp, valH, valL },
                list_o
                );
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> props = new List<Quabelix.Props.Prop_Text>();
                this.Text = "";
                // At least one reply element counts as accepted and empties the entry. Otherwise
                // TextValue is kept.
                if (list_o.Count >= 1)
                {
                    this.TextValue = "";

                }
                else
                {
                    this.TextValue = TextValue;
                }
            }
            else
            {
                this.TextValue = TextValue;
            }

            return ret;
        }

        /// <summary>
        /// The TCP write uses TcpPara02_W_2byte with channel and one-based slot, parameter 25, a
        /// zero byte, then the high and low value bytes.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte cmd2_79A = new TcpPara02_W_2byte();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte valTmp = 25;
            byte tmpData = 0x00;

            int valInt = Convert.ToUInt16(TextValue);

            byte valL = (byte)(
                (valInt & 0x00ff)
                );
            byte valH = (byte)(
                (valInt & 0xff00) >> 8
                );

            ret = cmd2_79A._DoCmd(ret,
                new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,valTmp,tmpData, valH, valL },
                list_o
                );
            if (ret)
            {
                // Over TCP an empty reply counts as accepted and clears both fields, the opposite
                // of the direct-link check.
                if (list_o.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";

                }
                else
                {
                    this.TextValue = TextValue;
                }
            }
            else
            {
                this.TextValue = TextValue;
            }

            return ret;
        }
        private bool _checkinput()
        {
            bool ret = false;
            int tmp;

            // The range is 1 to 65000 inclusive, as in the other limit item. "0", "65001" and
            // non-numeric text fail.
            if (int.TryParse(this.TextValue, out tmp) && tmp >= 1 && (tmp <= 65000))
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }

        /// <summary>
        /// There is no follow-up after a read, so this reports success.
        /// </summary>
        override protected bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// Reads and resets the ON/OFF counter of parameter 25. The direct-link layout matches the
    /// parameter 24 item, and TCP uses the TcpPara09 read and TcpPara0A one-byte write.
    /// </summary>
    public class TDPI_25OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch25:ON/OFF Counter Value"; } }
        #region update
        override protected bool _updateMaster(bool ret) { return false; }
        /// <summary>
        /// Reads only when ret is true.
        /// </summary>
        override protected bool _updateSlotMaster(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        override protected bool _updateMSlave(bool ret) { return false; }
        override protected bool _updateSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        override protected bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _doupdateslottcp();
            return ret;
        }



        override protected bool _saveMaster(bool ret) { return false; }
        override protected bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// The reset needs no validation because it sends only zero bytes.
        /// </summary>
        override protected bool _saveSlotMaster(bool ret)
        {
            if (ret) ret = _dosaveslot();
            return ret;
        }
        override protected bool _saveSlotMSlave(bool ret)
        {
            if (ret) ret = _dosaveslot();
            return ret;
        }

        override protected bool _saveSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        /// <summary>
        /// The TCP reset runs only when ret is true and uses the one-byte TCP write.
        /// </summary>
        override protected bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _dosaveslottcp();
            return ret;
        }


        override protected bool _updateSlotMSlave(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        #endregion


        /// <summary>
        /// Reads the parameter 25 counter over the direct link with Cmd2_80, in the same layout as
        /// the parameter 24 item.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_80 cmd2_80 = new Cmd2_80();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            // The parameter number 25 is repeated in every helper of this class, and all copies
            // must stay the same.
            int valTmp = 25;


            ret = cmd2_80._DoCmd(ret, new List<object>() { channel, slotno, valTmp }, list_o);
            if (ret)
            {
                this.Text = "";
                // Five elements are needed, one leading element and four count bytes. Otherwise
                // "--" is shown.
                if (list_o.Count >= 5)
                {
                    // For example, 0x00,0x0F,0x42,0x40 gives 1000000. A first count byte of 0x80
                    // or more shows as a negative number.
                    int cnttmp = ((byte)list_o[1] << 24) + ((byte)list_o[2] << 16) + ((byte)list_o[3] << 8) + ((byte)list_o[4]);
                    this.Text = cnttmp.ToString();
                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }
            return ret;
        }

        /// <summary>
        /// The TCP read goes through TcpPara09_R_4byte. A short reply leaves Text empty with no
        /// "--".
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara09_R_4byte cmd2_80 = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;
            byte tmpdata = 0x00;

            ret = cmd2_80._DoCmd(ret, new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,(byte)valTmp,tmpdata}, list_o);
            if (ret)
            {
                if (list_o.Count >= 4)
                {
                    // Here the four count bytes start at element 0, most significant first.
                    int cnttmp = ((byte)list_o[0] << 24) + ((byte)list_o[1] << 16) + ((byte)list_o[2] << 8) + ((byte)list_o[3]);
                    this.Text = cnttmp.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Resets by writing four zero bytes with Cmd2_76. TextValue does not feed the command.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd2_76A = new Cmd2_76();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;
            ret = cmd2_76A._DoCmd(ret,
                new List<object>() { channel, slotno, valTmp, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 },
                list_o
                );
            if (ret)
            {
                this.Text = "";
                // At least one reply element counts as accepted and empties TextValue.
                if (list_o.Count >= 1)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = TextValue;
                }
            }
            else
            {
                this.TextValue = TextValue;
            }

            return ret;
        }

        /// <summary>
        /// The TCP reset goes through TcpPara0A_W_1byte with the one-based slot and parameter 25.
        /// </summary>
        private bool _dosaveslottcp()
        {
            // TextValue is emptied before sending, so it is empty whatever the outcome.
            this.TextValue = "";
            TcpPara0A_W_1byte cmd2_76A = new TcpPara0A_W_1byte();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;
            byte tmpdata = 0x00;
            // The TCP reset sends a single zero byte after the padding byte, not the two zeros the
            // TcpPara04 reset sends.
            ret = cmd2_76A._DoCmd(ret,
                new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,(byte)valTmp,tmpdata,(byte)0x00 },
                list_o
                );
            if (ret)
            {
                // An empty reply counts as success and clears Text. Otherwise Text is unchanged.
                if (list_o.Count == 0)
                {
                    this.Text = "";
                }
                else
                {
                    this.Text = Text;
                }
            }
            else
            {
                this.Text = Text;
            }

            return ret;
        }

        /// <summary>
        /// There is no follow-up after a read, so this reports success.
        /// </summary>
        override protected bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// This class has the same parameter 25 counter as TDPI_25OnOffCountValue, but over TCP it uses
    /// the same TcpPara03 read and TcpPara04 write as the parameter 24 item.
    /// </summary>
    public class TDPI_25OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch25:ON/OFF Counter Value"; } }
        #region update
        override protected bool _updateMaster(bool ret) { return false; }
        /// <summary>
        /// Reads only when ret is true.
        /// </summary>
        override protected bool _updateSlotMaster(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        override protected bool _updateMSlave(bool ret) { return false; }
        override protected bool _updateSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        override protected bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _doupdateslottcp();
            return ret;
        }



        override protected bool _saveMaster(bool ret) { return false; }
        override protected bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// No validation runs, because the reset sends only zero bytes.
        /// </summary>
        override protected bool _saveSlotMaster(bool ret)
        {
            if (ret) ret = _dosaveslot();
            return ret;
        }
        override protected bool _saveSlotMSlave(bool ret)
        {
            if (ret) ret = _dosaveslot();
            return ret;
        }

        override protected bool _saveSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        override protected bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret) ret = _dosaveslottcp();
            return ret;
        }


        override protected bool _updateSlotMSlave(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        #endregion


        /// <summary>
        /// The direct-link read is the same as in TDPI_25OnOffCountValue.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_80 cmd2_80 = new Cmd2_80();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;


            ret = cmd2_80._DoCmd(ret, new List<object>() { channel, slotno, valTmp }, list_o);
            if (ret)
            {
                this.Text = "";
                if (list_o.Count >= 5)
                {
                    // The count is elements 1 to 4. For example, 0x00,0x00,0x27,0x10 gives 10000.
                    int cnttmp = ((byte)list_o[1] << 24) + ((byte)list_o[2] << 16) + ((byte)list_o[3] << 8) + ((byte)list_o[4]);
                    this.Text = cnttmp.ToString();
                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }
            return ret;
        }

        /// <summary>
        /// The TCP read uses TcpPara03_R_4byte, the same command as the parameter 24 item, here
        /// with parameter 25.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara03_R_4byte cmd2_80 = new TcpPara03_R_4byte();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;
            byte tmpdata = 0x00;

            ret = cmd2_80._DoCmd(ret, new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,(byte)valTmp,tmpdata}, list_o);
            if (ret)
            {
                if (list_o.Count >= 4)
                {
                    // The four bytes start at element 0. A reply under four elements leaves Text
                    // empty.
                    int cnttmp = ((byte)list_o[0] << 24) + ((byte)list_o[1] << 16) + ((byte)list_o[2] << 8) + ((byte)list_o[3]);
                    this.Text = cnttmp.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// The direct-link reset writes four zero bytes for parameter 25 with Cmd2_76.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd2_76A = new Cmd2_76();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;
            ret = cmd2_76A._DoCmd(ret,
                new List<object>() { channel, slotno, valTmp, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 },
                list_o
                );
            if (ret)
            {
                this.Text = "";
                // At least one reply element counts as accepted and empties TextValue.
                if (list_o.Count >= 1)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = TextValue;
                }
            }
            else
            {
                this.TextValue = TextValue;
            }

            return ret;
        }

        /// <summary>
        /// The TCP reset uses TcpPara04_W, as the parameter 24 item does.
        /// </summary>
        private bool _dosaveslottcp()
        {
            // TextValue is emptied before sending, so it is empty whatever the outcome.
            this.TextValue = "";
            TcpPara04_W cmd2_76A = new TcpPara04_W();
            bool ret = true;
            List<object> list_o = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int valTmp = 25;
            byte tmpdata = 0x00;
            // Sends the one-based slot, parameter 25 and two zero bytes, the same shape as the
            // parameter 24 reset.
            ret = cmd2_76A._DoCmd(ret,
                new List<object>() { new byte[]{(byte)channel ,(byte)(slotno+1)} ,(byte)valTmp,tmpdata,(byte)0x00 },
                list_o
                );
            if (ret)
            {
                // An empty reply counts as success and clears Text. Otherwise Text is left as it
                // was.
                if (list_o.Count == 0)
                {
                    this.Text = "";

                }
                else
                {
                    this.Text = Text;
                }
            }
            else
            {
                this.Text = Text;
            }

            return ret;
        }

        /// <summary>
        /// There is no follow-up after a read, so this reports success.
        /// </summary>
        override protected bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

}
