/*
 * Reads and writes counter settings for a slot device, one parameter class per channel point:
 * ON/OFF counter values at points 15 and 16 and a counter limit at point 16. The base class calls
 * the _update* and _save* hooks with a running success flag. Each hook returns false at once if
 * that flag is already false. Slot modes send a Cmd2_xx command with a zero-based slot number, and
 * slot-slave TCP mode sends a TcpParaXX command with a one-based device number. Read paths clear
 * Text and TextValue and then rebuild Text from big-endian reply bytes. Write paths either send a
 * zero payload or send a validated 16-bit limit.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Point 15 ON/OFF counter. It reads a 4-byte count through Cmd2_80 or TcpPara03_R_4byte and
    /// writes a zero payload through Cmd2_76 or TcpPara04_W.
    /// </summary>
    public class TDPI_15OnOffCountValueRDX : TreeDetailParaItem
    {
        /// <summary>
        /// The point 16 ON/OFF classes below return a label built the same way, so the label alone
        /// does not tell the RDX and non-RDX classes apart.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch15:ON/OFF Counter Value";
            }
        }

        #region
        /// <summary>
        /// Master mode does nothing here, but it returns false even when the incoming flag is true,
        /// so the caller sees a failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// A slot-master read and a slot-slave read run the same Cmd2_80 routine.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            // No command is sent, and the incoming true is returned unchanged. The caller
            // therefore sees success while Text and TextValue keep their old contents.
            if (ret == false) { return ret; }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            // Only slot-slave mode reads over TCP. Its result replaces the flag.
            ret = _doupdateslottcp();
            return ret;
        }
        #endregion


        #region
        protected override bool _saveMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// No input check runs before this save, because _dosaveslot sends fixed zero bytes and
        /// ignores TextValue.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }

        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            // The TCP write, like the serial one, sends no user value. Only the mode and the
            // command differ.
            ret = _dosaveslottcp();
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }
        #endregion

        #region Private function
        /// <summary>
        /// Sends Cmd2_80 for this channel, slot and point 15, then shows the 4-byte reply value in
        /// Text. It returns the command's success flag.
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are cleared first, so a failed or short reply never leaves an earlier
            // reading on screen.
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<object> Datlist = new List<object>();
            // These are unboxing casts, so Content must hold a boxed int or an
            // InvalidCastException is thrown.
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 15;
            // The serial command takes the slot index as stored, with no +1 as the TCP paths use.
            // The list order is channel, slot, point.
            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum }, Datlist);
            if (ret == true)
            {
                Text = "";
                // The value starts at index 1 of the reply. For example, bytes 0x00,0x01,0x02,0x03
                // at indices 1 to 4 give 66051. A reply with fewer than five items shows "--"
                // instead.
                if (Datlist.Count >= 5)
                {
                    int tmpval = (((byte)Datlist[1]) << 24) + (((byte)Datlist[2]) << 16) + ((byte)Datlist[3] << 8) + ((byte)Datlist[4]);
                    Text = tmpval.ToString();
                }
                else { Text = "--"; }
            }
            else
            {
                // A failed command leaves Text blank rather than "--", so a failure can be told
                // apart from a short reply.
                Text = "";
            }
            return ret;
        }

        /// <summary>
        /// TCP read of point 15. Unlike the serial path, the 4 value bytes start at index 0 of the
        /// reply.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_4byte cmd = new TcpPara03_R_4byte();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 15;
            byte fmt = 0x00;

            // The device address is a two-byte pair: the channel, then the slot index plus one.
            // Slot 0 is sent as device 1. Both casts keep only the low 8 bits.
            ret = cmd._DoCmd(ret, new List<object>() { 
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    (byte)gridnum,      //點
                    fmt },
                   Datlist);
            if (ret == true)
            {
                // When fewer than four bytes come back, Text stays empty from the reset above
                // rather than showing "--".
                if (Datlist.Count >= 4)
                {
                    int tmpval = (((byte)Datlist[0]) << 24) + (((byte)Datlist[1]) << 16) + ((byte)Datlist[2] << 8) + ((byte)Datlist[3]);
                    Text = tmpval.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes zero to point 15 through Cmd2_76. All four payload bytes are fixed at 0x00, so
        /// TextValue is never read.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 15;
            byte fmt = 0x00;
            byte fmt2 = 0x00;
            byte value1 = 0x00;
            byte value2 = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum, fmt, fmt2, value1, value2 }, Datlist);
            if (ret == true)
            {
                // On success Text is cleared, and TextValue is cleared only if the reply has at
                // least one item. On failure TextValue is left as entered.
                Text = "";
                if (Datlist.Count >= 1)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// TextValue is cleared before the command is sent, so it ends up empty whether or not the
        /// write succeeds.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara04_W cmd = new TcpPara04_W();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 15;
            byte fmt = 0x00;

            // The final (byte)0 is the value written after the format byte.
            ret = cmd._DoCmd(ret, new List<object>() {
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    (byte)gridnum,      //點
                    fmt,      //強制復位
                    (byte)0
                },
                Datlist);


            if (ret == true)
            {
                // Text is cleared only when the TCP write succeeds with an empty reply. Any reply
                // data leaves Text showing the last read value.
                if (Datlist.Count == 0)
                {
                    Text = "";
                }
                else { Text = Text; }
            }
            else
            {
                Text = Text;
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Nothing is done after an update, and success is always reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    #region TDPI_16CounterLimit

    /// <summary>
    /// Point 16 counter limit, a 16-bit value. It reads through Cmd2_84 or TcpPara08_R_2byte and
    /// writes through Cmd2_79 or TcpPara08_W_2byte. Every write checks TextValue with _checkinput
    /// first.
    /// </summary>
    public class TDPI_16CounterLimit : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch16:Counter Limit Value(1k-65000k)";
            }
        }

        #region
        protected override bool _updateMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslottcp();
            return ret;
        }
        #endregion


        #region
        protected override bool _saveMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// The range check runs before any I/O. A non-numeric entry or one outside 1 to 65000
        /// returns false without sending, and TextValue keeps what the user typed.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            //檢查輸入窗格是否為數值
            if (ret == false) { return ret; }
            ret = _checkinput();
            if (!ret) { return ret; }

            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }

        protected override bool _saveMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }


        protected override bool _saveSlotMSlave(bool ret)
        {
            //檢查輸入窗格是否為數值
            if (ret == false) { return ret; }
            ret = _checkinput();
            if (!ret) { return ret; }

            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }


        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        /// <summary>
        /// The TCP save uses the same check, so an invalid entry never reaches the write command.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _checkinput();
            if (!ret) { return ret; }
            ret = _dosaveslottcp();
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }
        #endregion

        #region Private function
        /// <summary>
        /// Sends Cmd2_84 for point 16 and shows the 2-byte limit in Text. As with the counter
        /// reads, a short reply shows "--" and a failed command shows a blank.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum }, Datlist);
            if (ret == true)
            {
                List<Prop_Text> props = new List<Prop_Text>();
                Text = "";
                // The limit is in reply indices 1 and 2, high byte first. For example, 0x03 and
                // 0xE8 give 3*256+232 = 1000.
                if (Datlist.Count >= 3)
                {
                    int tmpval = (((byte)Datlist[1]) << 8) + ((byte)Datlist[2]);
                    Text = tmpval.ToString();
                }
                else { Text = "--"; }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        /// <summary>
        /// TCP read of the limit. The two value bytes start at index 0 of the reply.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            byte gridnum = 16;
            byte fmt = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { 
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    gridnum,      //點
                    fmt },
                   Datlist);
            if (ret == true)
            {
                // A reply with fewer than two bytes leaves Text empty, without the "--" marker.
                if (Datlist.Count >= 2)
                {
                    int tmpval = (((byte)Datlist[0]) << 8) + ((byte)Datlist[1]);
                    Text = tmpval.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes the limit from TextValue through Cmd2_79. This relies on the caller having
        /// already run _checkinput.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            // Convert.ToUInt16 throws on non-numeric text or values outside 0 to 65535. The
            // preceding _checkinput keeps both cases from reaching this line.
            int tmpval = Convert.ToUInt16(TextValue);
            // The number is split into two bytes. For example, 1000 = 0x03E8 gives value1 = 0xE8
            // (232) and value2 = 0x03.
            byte value1 = (byte)(tmpval & 0x00FF);
            byte value2 = (byte)((tmpval & 0xFF00) >> 8);

            // value2 goes before value1, so the high byte is sent first, matching the order the
            // read path decodes.
            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum, value2, value1 }, Datlist);
            if (ret == true)
            {
                List<Prop_Text> props = new List<Prop_Text>();
                Text = "";
                // After a successful write Text is blanked. The entry is cleared only when the
                // reply carries at least one item, so it can be sent again otherwise.
                if (Datlist.Count >= 1)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// TCP write of the limit from TextValue, with the same byte split and order as the serial
        /// save.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            byte gridnum = 16;
            byte fmt = 0x00;
            // _checkinput has already limited the value to 1 to 65000 on this path too.
            int tmpval = Convert.ToUInt16(TextValue);
            byte value1 = (byte)(tmpval & 0x00FF);
            byte value2 = (byte)((tmpval & 0xFF00) >> 8);

            // After the address pair and point, the payload is a zero format byte and then the two
            // value bytes, high byte first.
            ret = cmd._DoCmd(ret, new List<object>() {
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    gridnum,      //點
                    fmt,      //強制復位
                    value2,value1
                },
                Datlist);


            if (ret == true)
            {
                // This TCP write treats an empty reply as completion and clears both the displayed
                // value and the entry. Any reply data leaves the entry in place.
                if (Datlist.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }


        /// <summary>
        /// Accepts TextValue only if it parses as an int from 1 to 65000. For example, "1000"
        /// passes, while "0", "65001", "" and "abc" fail. TryParse also fails on null.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int numValue;
            if (!int.TryParse(TextValue, out numValue)) { return ret; }
            // The upper bound of 65000 keeps the value under the 65535 limit of the ushort
            // conversion and the two-byte payload.
            if (numValue >= 1 && numValue <= 65000)
            {
                ret = true;
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// Nothing is done after an update, and success is always reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    #endregion


    #region TDPI_16CounterLimitRDX

    /// <summary>
    /// Point 16 counter limit, sharing the serial behaviour of TDPI_16CounterLimit exactly. Only
    /// the TCP commands differ: TcpPara02_R_2byte and TcpPara02_W_2byte replace the TcpPara08 pair.
    /// </summary>
    public class TDPI_16CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch16:Counter Limit Value(1k-65000k)";
            }
        }

        #region
        protected override bool _updateMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslottcp();
            return ret;
        }
        #endregion


        #region
        protected override bool _saveMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            //檢查輸入窗格是否為數值
            if (ret == false) { return ret; }
            // As in the non-RDX limit class, an entry outside 1 to 65000 stops the save before
            // anything is sent.
            ret = _checkinput();
            if (!ret) { return ret; }

            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }

        protected override bool _saveMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }


        protected override bool _saveSlotMSlave(bool ret)
        {
            //檢查輸入窗格是否為數值
            if (ret == false) { return ret; }
            ret = _checkinput();
            if (!ret) { return ret; }

            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }


        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        /// <summary>
        /// TCP saves are validated the same way before _dosaveslottcp converts TextValue.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _checkinput();
            if (!ret) { return ret; }
            ret = _dosaveslottcp();
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }
        #endregion

        #region Private function
        /// <summary>
        /// Reads with Cmd2_84 and decodes indices 1 and 2 as a big-endian 16-bit value, or shows
        /// "--" if the reply is short.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum }, Datlist);
            if (ret == true)
            {
                List<Prop_Text> props = new List<Prop_Text>();
                Text = "";
                if (Datlist.Count >= 3)
                {
                    int tmpval = (((byte)Datlist[1]) << 8) + ((byte)Datlist[2]);
                    Text = tmpval.ToString();
                }
                else { Text = "--"; }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        /// <summary>
        /// TCP read of the limit through TcpPara02_R_2byte, with the two value bytes at reply
        /// indices 0 and 1.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara02_R_2byte cmd = new TcpPara02_R_2byte();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            byte gridnum = 16;
            byte fmt = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { 
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    gridnum,      //點
                    fmt },
                   Datlist);
            if (ret == true)
            {
                // Fewer than two reply bytes leaves Text at the empty string set at entry.
                if (Datlist.Count >= 2)
                {
                    int tmpval = (((byte)Datlist[0]) << 8) + ((byte)Datlist[1]);
                    Text = tmpval.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial limit write through Cmd2_79. The conversion below assumes _checkinput has already
        /// passed.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            // For example, "65000" = 0xFDE8 gives value1 = 0xE8 and value2 = 0xFD, which are sent
            // as 0xFD then 0xE8.
            int tmpval = Convert.ToUInt16(TextValue);
            byte value1 = (byte)(tmpval & 0x00FF);
            byte value2 = (byte)((tmpval & 0xFF00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum, value2, value1 }, Datlist);
            if (ret == true)
            {
                List<Prop_Text> props = new List<Prop_Text>();
                Text = "";
                if (Datlist.Count >= 1)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// TCP limit write through TcpPara02_W_2byte. Its input is checked only by the
        /// _saveSlotMSlaveTCP caller.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte cmd = new TcpPara02_W_2byte();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            byte gridnum = 16;
            byte fmt = 0x00;
            int tmpval = Convert.ToUInt16(TextValue);
            byte value1 = (byte)(tmpval & 0x00FF);
            byte value2 = (byte)((tmpval & 0xFF00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() {
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    gridnum,      //點
                    fmt,      //強制復位
                    value2,value1
                },
                Datlist);


            if (ret == true)
            {
                // Only a successful write with an empty reply clears both Text and TextValue.
                if (Datlist.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }


        /// <summary>
        /// Same 1 to 65000 range test as the non-RDX limit class. It returns false on any parse
        /// failure.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int numValue;
            if (!int.TryParse(TextValue, out numValue)) { return ret; }
            if (numValue >= 1 && numValue <= 65000)
            {
                ret = true;
            }
            return ret;
        }

        #endregion

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    #endregion


    /// <summary>
    /// Point 16 ON/OFF counter. The serial paths match the point 15 class (Cmd2_80 read,
    /// zero-payload Cmd2_76 write). The TCP paths use TcpPara09_R_4byte and TcpPara0A_W_1byte.
    /// </summary>
    public class TDPI_16OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch16:ON/OFF Counter Value";
            }
        }

        #region
        protected override bool _updateMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslottcp();
            return ret;
        }
        #endregion


        #region
        protected override bool _saveMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// The zero write needs no validation because no user value is sent.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }


        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _dosaveslottcp();
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }
        #endregion

        #region Private function
        /// <summary>
        /// Serial read of the 4-byte counter at point 16, decoded from reply indices 1 to 4.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum }, Datlist);
            if (ret == true)
            {
                Text = "";
                // The reply needs at least five items, with index 0 skipped. For example,
                // 0,0,0,0x10 in indices 1 to 4 shows "16".
                if (Datlist.Count >= 5)
                {
                    int tmpval = (((byte)Datlist[1]) << 24) + (((byte)Datlist[2]) << 16) + ((byte)Datlist[3] << 8) + ((byte)Datlist[4]);
                    Text = tmpval.ToString();
                }
                else { Text = "--"; }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        /// <summary>
        /// TCP read through TcpPara09_R_4byte. Four value bytes from index 0 are decoded
        /// big-endian.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara09_R_4byte cmd = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            byte fmt = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { 
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    (byte)gridnum,      //點
                    fmt },
                   Datlist);
            if (ret == true)
            {
                if (Datlist.Count >= 4)
                {
                    // Example: reply bytes 0x00,0x00,0x01,0x00 give 256.
                    int tmpval = (((byte)Datlist[0]) << 24) + (((byte)Datlist[1]) << 16) + ((byte)Datlist[2] << 8) + ((byte)Datlist[3]);
                    Text = tmpval.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial zero write to point 16. Format, second format and both value bytes are all 0x00.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            byte fmt = 0x00;
            byte fmt2 = 0x00;
            byte value1 = 0x00;
            byte value2 = 0x00;

            // The seven arguments are, in order: channel, slot, point, two format bytes and two
            // value bytes.
            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum, fmt, fmt2, value1, value2 }, Datlist);
            if (ret == true)
            {
                Text = "";
                if (Datlist.Count >= 1)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// TCP zero write through TcpPara0A_W_1byte. The entry is cleared up front, so it is empty
        /// even if the write fails.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara0A_W_1byte cmd = new TcpPara0A_W_1byte();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            byte fmt = 0x00;

            // The trailing (byte)0 is the single value byte this one-byte write command carries.
            ret = cmd._DoCmd(ret, new List<object>() {
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    (byte)gridnum,      //點
                    fmt,      //強制復位
                    (byte)0
                },
                Datlist);


            if (ret == true)
            {
                // Only an empty reply after success blanks Text. Otherwise the last read value
                // stays visible.
                if (Datlist.Count == 0)
                {
                    Text = "";
                }
                else { Text = Text; }
            }
            else
            {
                Text = Text;
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Nothing is done after an update, and success is always reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }


    /// <summary>
    /// Point 16 ON/OFF counter built the same way as the point 15 class at the top, including the
    /// TcpPara03_R_4byte read and TcpPara04_W write. Only the point number is 16.
    /// </summary>
    public class TDPI_16OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch16:ON/OFF Counter Value";
            }
        }

        #region
        protected override bool _updateMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// Serial reads in both slot modes go through the same _doupdateslot.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        /// <summary>
        /// TCP reads are handled only in slot-slave mode. Slot-master TCP returns its flag without
        /// I/O.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslottcp();
            return ret;
        }
        #endregion


        #region
        protected override bool _saveMaster(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            return false;
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _dosaveslot();
            return ret;
        }


        /// <summary>
        /// 2013-09-28
        /// V173 SlotMaster TCP時，不接受:點 更多明細碼:不回傳
        /// 故不支援
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret == false) { return ret; }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _dosaveslottcp();
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret == false) { return ret; }
            ret = _doupdateslot();
            return ret;
        }
        #endregion

        #region Private function
        /// <summary>
        /// Cmd2_80 read for point 16. A success with a short reply shows "--", and a failure shows
        /// a blank.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum }, Datlist);
            if (ret == true)
            {
                Text = "";
                if (Datlist.Count >= 5)
                {
                    // Bytes at indices 1 to 4 are combined high byte first. For example,
                    // 0,0,0x27,0x10 gives 10000.
                    int tmpval = (((byte)Datlist[1]) << 24) + (((byte)Datlist[2]) << 16) + ((byte)Datlist[3] << 8) + ((byte)Datlist[4]);
                    Text = tmpval.ToString();
                }
                else { Text = "--"; }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        /// <summary>
        /// TCP read through TcpPara03_R_4byte at point 16, the same command the point 15 RDX class
        /// uses.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_4byte cmd = new TcpPara03_R_4byte();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            byte fmt = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { 
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    (byte)gridnum,      //點
                    fmt },
                   Datlist);
            if (ret == true)
            {
                // Four bytes from index 0 are needed. Otherwise Text stays empty.
                if (Datlist.Count >= 4)
                {
                    int tmpval = (((byte)Datlist[0]) << 24) + (((byte)Datlist[1]) << 16) + ((byte)Datlist[2] << 8) + ((byte)Datlist[3]);
                    Text = tmpval.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial zero write through Cmd2_76. TextValue is cleared only on success with a non-empty
        /// reply.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            byte fmt = 0x00;
            byte fmt2 = 0x00;
            byte value1 = 0x00;
            byte value2 = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { chnum, slotnum, gridnum, fmt, fmt2, value1, value2 }, Datlist);
            if (ret == true)
            {
                Text = "";
                if (Datlist.Count >= 1)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// TCP zero write through TcpPara04_W. It clears TextValue before sending, whatever the
        /// outcome.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara04_W cmd = new TcpPara04_W();
            bool ret = true;
            List<object> Datlist = new List<object>();
            int chnum = (int)TDIInfo_List.Channel.Content;
            int slotnum = (int)TDIInfo_List.SlotIndex.Content;
            int gridnum = 16;
            byte fmt = 0x00;

            // The address pair uses the one-based device number, followed by the point, a zero
            // format byte and a zero value.
            ret = cmd._DoCmd(ret, new List<object>() {
                    new byte[] { (byte)chnum, (byte)(slotnum + 1) },  //Loop/設備號碼
                    (byte)gridnum,      //點
                    fmt,      //強制復位
                    (byte)0
                },
                Datlist);


            if (ret == true)
            {
                // Success with no reply data blanks Text. Any other result keeps the displayed
                // count.
                if (Datlist.Count == 0)
                {
                    Text = "";
                }
                else { Text = Text; }
            }
            else
            {
                Text = Text;
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Nothing is done after an update, and success is always reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
