/*
 * Each class shows one byte of per-channel settings for channels 7 to 0 as hex text of the form
 * "0xXX", and writes that byte back. Reads take one of two routes. The slot route sends one
 * command per channel (i = 0..7), takes one bit from reply item 1 and packs channel i into bit i.
 * The TCP route reads the whole byte in a single command. Saves check TextValue with _checkinput
 * where a class has it, then do a read-then-write per channel or one TCP write. Every override
 * takes the caller's ret flag and returns it. Text holds the displayed reading and TextValue the
 * user's entry, which is cleared after a successful write.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;
using Quabelix;
using System.Linq;
using Quabelix.TCPParameterComand;
using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// On the slot route each channel contributes bit 4 of reply item 1, read with Cmd2_83 and
    /// written back with Cmd2_78. On the TCP route the byte comes from TcpPara01_R and goes out
    /// through TcpPara01_W.
    /// </summary>
    public class TDPI_0_7OnOffCountLimitDetectRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            // The label shows the channel order (7 down to 0) and the "0xXX" hex form used for
            // both display and input.
            get { return "Ch7-0:ON/OFF Counter Limit Detection(0xXX)"; }
        }

        /// <summary>
        /// The non-slot master and MSlave paths return false whatever ret is, so callers always see
        /// them as failed.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        //Slot
        protected override bool _updateSlotMaster(bool ret)
        {

            // The slot read runs only when ret arrives true; a false ret is passed back untouched
            // and the device is not queried.
            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {

            // The branch is empty, so this TCP master path returns the incoming ret unchanged
            // without reading anything.
            if (ret) { }

            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {

            if (ret) { ret = _doupdateslottcp(); }

            return ret;
        }

        //save
        protected override bool _saveMaster(bool ret)
        {
            return false;

        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;

        }

        /// <summary>
        /// _checkinput must run before _dosaveslot, because _dosaveslot converts the text with
        /// Convert.ToByte, which throws rather than returning false on text that is not hex.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        /// <summary>
        /// This uses the same validate-then-write order as the master slot save, and both call the
        /// same _dosaveslot.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {

            // Unlike the slot saves, this path skips _checkinput; _dosaveslottcp does its own
            // prefix and parse checks.
            if (ret) { ret = _dosaveslottcp(); }

            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {

            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        /// <summary>
        /// Builds the displayed byte from eight per-channel replies and returns false if any
        /// command fails. Text becomes "0xXX" when all eight replies were usable, "--" when a reply
        /// was too short, and stays empty on failure.
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are cleared first, so a failed read leaves the display empty instead of
            // showing the previous value.
            Text = "";
            TextValue = "";
            Cmd2_83 cmd = new Cmd2_83();
            bool ret = true;
            int _ch = (int)TDIInfo_List.Channel.Content;
            int _sn = (int)TDIInfo_List.SlotIndex.Content;
            List<int> _res_int = new List<int>();
            _res_int.Clear();

            #region doit
            // The loop stops at the first command that returns false. The bits gathered so far are
            // then dropped, because the ret check below blanks Text.
            for (int i = 0; (i < 8) && ret; i++)
            {
                // The arguments are channel, slot index and channel number i, in that order.
                List<object> _arg = new List<object>() { _ch, _sn, i };
                List<object> _ret = new List<object>();
                _ret.Clear();
                ret = cmd._DoCmd(ret, _arg, _ret);
                if (ret)
                {
                    // A reply with fewer than three items adds no bit for that channel. The list
                    // then ends up shorter than eight, and Text shows "--".
                    if (_ret.Count < 3) { }
                    else
                    {
                        // Convert.ToByte("00010000", 2) is 0x10. For example, reply item 1 = 0x13
                        // (0001 0011) masked gives 0x10, and the shift by 4 gives 1.
                        _res_int.Add((((byte)_ret[1]) & Convert.ToByte("00010000", 2)) >> 4);
                    }
                }
            }
            #endregion

            if (ret)
            {
                Text = "";
                if (_res_int.Count >= 8)
                {
                    // Channel i's bit lands at bit i. For example, if channels 0 and 4 report 1
                    // and the rest 0, then _res = 1 + (1 << 4) = 0x11 and Text becomes "0x11".
                    byte _res = (byte)(_res_int[0] + (_res_int[1] << 1) + (_res_int[2] << 2) + (_res_int[3] << 3) + (_res_int[4] << 4) + (_res_int[5] << 5) + (_res_int[6] << 6) + (_res_int[7] << 7));
                    Text = "0x" + _res.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        /// <summary>
        /// Reads the whole byte in one TCP command instead of eight slot commands, and shows it as
        /// "0xXX".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara01_R cmd = new TcpPara01_R();
            bool ret = true;
            List<object> _ret = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sn = (int)TDIInfo_List.SlotIndex.Content;
            int index = 0;
            byte subindex = 0x00;

            #region doit
            // The device address is a two-byte array {channel, slot index + 1}. For example,
            // channel 2 with slot index 0 sends {0x02, 0x01}. Index and subindex are both 0.
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sn + 1) }, (byte)index, subindex }, _ret);
            #endregion

            if (ret)
            {
                // An empty reply leaves Text empty but still returns the command's ret.
                if (_ret.Count >= 1)
                {
                    byte _res = (byte)_ret[0];
                    Text = "0x" + _res.ToString("X2");
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes the entered byte one channel at a time. For each channel it reads that channel's
        /// current bytes, replaces bit 4 of item 1 with the channel's new bit, and writes both
        /// bytes back. It runs only after _checkinput accepts TextValue.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int _ch = (int)TDIInfo_List.Channel.Content;
            int _sn = (int)TDIInfo_List.SlotIndex.Content;
            string _v1 = "";
            // The first two characters are stripped once a prefix appears anywhere in the text.
            // _checkinput has already required the prefix to be at the start.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                _v1 = TextValue.Substring(2);
            }
            // For example, "0x05" gives _v1 = "05" and _v = 5.
            byte _v = Convert.ToByte(_v1, 16);

            #region doit
            if ((_v >= byte.MinValue) && (_v <= byte.MaxValue))
            {
                // Each array slot holds the new bit for one channel. For 0x05 the array is
                // {1,0,1,0,0,0,0,0}, so channels 0 and 2 get 1.
                byte[] _temp = new byte[8];
                _temp[0] = (byte)((_v & 0x01) >> 0);
                _temp[1] = (byte)((_v & 0x02) >> 1);
                _temp[2] = (byte)((_v & 0x04) >> 2);
                _temp[3] = (byte)((_v & 0x08) >> 3);
                _temp[4] = (byte)((_v & 0x10) >> 4);
                _temp[5] = (byte)((_v & 0x20) >> 5);
                _temp[6] = (byte)((_v & 0x40) >> 6);
                _temp[7] = (byte)((_v & 0x80) >> 7);

                #region set value
                Cmd2_83 cmd_u = new Cmd2_83();
                Cmd2_78 cmd = new Cmd2_78();
                for (int i = 0; (i < 8) && ret; i++)
                {
                    List<object> _ret = new List<object>();
                    _ret.Clear();
                    // The current bytes are read first so the write changes only bit 4 and keeps
                    // the channel's other settings.
                    ret = cmd_u._DoCmd(ret, new List<object> { _ch, _sn, i }, _ret);
                    if (ret)
                    {
                        if (_ret.Count < 3) { }
                        else
                        {
                            // 0xEF clears only bit 4. For example, 0xF3 becomes 0xE3; with a new
                            // bit of 1 the next line adds 0x10 to give 0xF3 again, and with 0 it
                            // stays 0xE3.
                            byte _bit1 = (byte)((byte)_ret[1] & 0xEF);
                            byte _cvalue1 = (byte)(_bit1 + (_temp[i] << 4));
                            byte _bit2 = (byte)_ret[2];
                            List<object> _ret2 = new List<object>();
                            _ret2.Clear();
                            // Byte 2 goes back exactly as read, so only item 1 changes on the
                            // device.
                            ret = cmd._DoCmd(ret, new List<object>() { _ch, _sn, i, _cvalue1, _bit2 }, _ret2);
                            if (ret && (_ret2.Count >= 0))
                            {
                                // TextValue is cleared after each successful write. Later channels
                                // are unaffected because their bits were already copied into
                                // _temp. Count is never negative, so only ret decides this branch.
                                TextValue = "";
                            }
                            else
                            {
                                TextValue = TextValue;
                            }
                        }
                    }
                    else
                    {
                        // A failed read blanks Text and ends the loop. Channels written before the
                        // failure keep their new values.
                        Text = "";
                        TextValue = TextValue;
                    }
                }
                #endregion
            }
            else
            {
                ret = false;
            }
            #endregion

            return ret;
        }

        //tcp
        private bool _dosaveslottcp()
        {
            // Sends the entered byte in one TCP write to the same {channel, slot + 1} address the
            // TCP read uses.
            TcpPara01_W cmd = new TcpPara01_W();
            bool ret = true;

            List<object> _ret = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sn = (int)TDIInfo_List.SlotIndex.Content;
            int index = 0;
            byte subindex = 0x00;
            string _s1 = "";
            // Only a lowercase "0x" is accepted here. "0X1F" sets ret to false, even though
            // _checkinput would accept it.
            if (TextValue.Contains("0x"))
            {
                _s1 = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            // A missing prefix or text that is not one hex byte sets ret to false before the
            // command runs.
            byte _value;
            if (!byte.TryParse(_s1, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out _value))
            {
                ret = false;
            }

            #region doit
            // When parsing fails, _value is 0 but ret is already false when it reaches _DoCmd.
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sn + 1) }, (byte)index, subindex, _value }, _ret);
            #endregion

            if (ret)
            {
                // TextValue is cleared only when the reply list is empty; any item in the reply
                // keeps the user's entry.
                if (_ret.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns true only for text that starts with "0x" or "0X" followed by hex digits that fit
        /// in a byte. For example, "0x1F" passes, while "0x", "0x100" and "0xG1" fail.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                // Substring(2) assumes the prefix is at the start of the text, so the prefix
                // position and the hex digits are both checked before the value is accepted.
                string _v1 = TextValue.Substring(2);
                byte _v;
                if ((TextValue.StartsWith("0x") || TextValue.StartsWith("0X")) && byte.TryParse(_v1, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out _v) && (_v >= byte.MinValue) && (_v <= byte.MaxValue))
                {
                    ret = true;
                }
            }
            else { }
            return ret;
        }

        //save after do
        protected override bool _doAfterUpdate()
        {
            // No work follows an update; it always returns true.
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// Only the MSlave slot and MSlave TCP paths do anything. On a module whose PID text is "82",
    /// the slot route reads and writes the whole byte as reply item 2 of Cmd2_103/Cmd2_104 instead
    /// of gathering per-channel bits. The TCP route uses TcpPara05_R and TcpPara05_W.
    /// </summary>
    public class TDPI_0_7OutputStateforRFTimeout : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch7-0:OUTPUT State for RF Timeout(0xXX)"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        //Slot
        protected override bool _updateSlotMaster(bool ret)
        {

            // The master slot read is empty, so on that path Text keeps whatever it held before.
            if (ret) { }

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {

            if (ret) { ret = _doupdateslottcp(); }

            return ret;
        }

        //save
        protected override bool _saveMaster(bool ret)
        {
            return false;

        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;

        }

        /// <summary>
        /// Returns ret unchanged without validating or writing, so a master slot save reports the
        /// caller's flag.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {

            if (ret) { ret = _dosaveslottcp(); }

            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {

            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        /// <summary>
        /// Only a PID of "82" triggers a read. Any other PID leaves Text and TextValue empty and
        /// returns true.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_75 cmd = new Cmd2_75();
            bool ret = true;
            int _ch = (int)TDIInfo_List.Channel.Content;
            int _sn = (int)TDIInfo_List.SlotIndex.Content;
            List<int> _res_int = new List<int>();
            _res_int.Clear();

            #region doit
            // The PID is compared as text, so Content must hold a string for the cast to succeed.
            if ((string)TDIInfo_List.PID.Content == "82")
            {
                Cmd2_103 cmd_u = new Cmd2_103();
                byte no2 = 0;

                List<object> _ret = new List<object>();
                _ret.Clear();
                // A single command with number 0 covers all eight channels here, unlike the
                // per-channel loop in the other classes.
                ret = cmd_u._DoCmd(ret, new List<object> { _ch, _sn, no2 }, _ret);
                if (ret)
                {
                    if (_ret.Count < 3) { }
                    else
                    {
                        // Reply item 2 is shown directly; for example, a reply of {…, …, 0x3C}
                        // displays "0x3C".
                        byte byte_len = (byte)_ret[2];
                        Text = "0x" + byte_len.ToString("X2");
                    }
                }
            }
            else
            {
            }
            #endregion

            return ret;
        }

        /// <summary>
        /// This has the same shape as the other TCP reads, with {channel, slot + 1} addressing and
        /// index and subindex 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara05_R cmd = new TcpPara05_R();
            bool ret = true;
            List<object> _ret = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sn = (int)TDIInfo_List.SlotIndex.Content;
            byte index = 0;
            byte subindex = 0x00;

            #region doit
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sn + 1) }, index, subindex }, _ret);
            #endregion

            if (ret)
            {
                if (_ret.Count >= 1)
                {
                    byte _res = (byte)_ret[0];
                    Text = "0x" + _res.ToString("X2");
                }
            }

            return ret;
        }

        /// <summary>
        /// For PID "82" it reads the current reply once, then writes back item 1 unchanged with the
        /// entered byte in place of item 2. Otherwise it returns true without writing.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int _ch = (int)TDIInfo_List.Channel.Content;
            int _sn = (int)TDIInfo_List.SlotIndex.Content;
            string _v1 = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                _v1 = TextValue.Substring(2);
            }
            byte _v = Convert.ToByte(_v1, 16);

            #region doit
            if ((string)TDIInfo_List.PID.Content == "82")
            {
                if ((_v >= byte.MinValue) && (_v <= byte.MaxValue))
                {
                    Cmd2_103 cmd_u = new Cmd2_103();
                    Cmd2_104 cmd = new Cmd2_104();

                    List<object> _ret = new List<object>();
                    _ret.Clear();
                    byte no2 = 0;

                    ret = cmd_u._DoCmd(ret, new List<object> { _ch, _sn, no2 }, _ret);
                    if (ret)
                    {
                        if (_ret.Count < 3) { }
                        else
                        {
                            // Item 1 is kept from the read so the write changes only the second
                            // data byte.
                            byte byte_val = (byte)_ret[1];

                            List<object> _ret2 = new List<object>();
                            _ret2.Clear();

                            byte byte_len = _v;

                            // The arguments are channel, slot, command number 0, the preserved
                            // byte, and the new value.
                            ret = cmd._DoCmd(ret, new List<object>() { _ch, _sn, no2, byte_val, byte_len }, _ret2);

                            if (ret && (_ret2.Count >= 0))
                            {
                                // After a successful write the entry is cleared; Count is never
                                // negative, so ret alone decides this branch.
                                TextValue = "";
                            }
                            else
                            {
                                TextValue = TextValue;
                            }
                        }
                    }
                    else
                    {
                        // A failed read blanks Text, keeps the user's entry and returns false.
                        Text = "";
                        TextValue = TextValue;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                Cmd2_75 cmd_u = new Cmd2_75();
                Cmd2_74 cmd = new Cmd2_74();
            }
            #endregion

            return ret;
        }

        //tcp
        private bool _dosaveslottcp()
        {
            // Parsing matches the other TCP saves, and again only a lowercase "0x" prefix passes.
            TcpPara05_W cmd = new TcpPara05_W();
            bool ret = true;

            List<object> _ret = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sn = (int)TDIInfo_List.SlotIndex.Content;
            int index = 0;
            byte subindex = 0x00;
            string _s1 = "";
            if (TextValue.Contains("0x"))
            {
                _s1 = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            byte _value;
            if (!byte.TryParse(_s1, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out _value))
            {
                ret = false;
            }

            #region doit
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sn + 1) }, (byte)index, subindex, _value }, _ret);
            #endregion

            if (ret)
            {
                if (_ret.Count == 0)
                {
                    // TextValue is cleared only when the write's reply list is empty.
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return ret;
        }

        /// <summary>
        /// Accepts "0x" or "0X" at the start followed by one byte of hex; whitespace is rejected
        /// because AllowHexSpecifier alone allows none.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string _v1 = TextValue.Substring(2);
                byte _v;
                if ((TextValue.StartsWith("0x") || TextValue.StartsWith("0X")) && byte.TryParse(_v1, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out _v) && (_v >= byte.MinValue) && (_v <= byte.MaxValue))
                {
                    ret = true;
                }
            }
            else { }
            return ret;
        }

        //save after do
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// The displayed byte is read-only. The master slot save returns false, the MSlave slot save
    /// returns ret unchanged, and the class overrides no TCP save. Each channel's flag is bit 7 of
    /// reply item 1 from Cmd2_81.
    /// </summary>
    public class TDPI_0_7ShortCircuitDetectionInputRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch 7-0:Short Circuit Detection(INPUT)"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        //Slot
        protected override bool _updateSlotMaster(bool ret)
        {

            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {

            if (ret) { ret = _doupdateslottcp(); }

            return ret;
        }

        //save
        protected override bool _saveMaster(bool ret)
        {
            return false;

        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;

        }

        protected override bool _saveSlotMaster(bool ret)
        {
            // A master slot save always fails here, while the MSlave variant below passes ret
            // through untouched.
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {

            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        /// <summary>
        /// Same eight-command loop as the other slot reads, but only Text is cleared; TextValue is
        /// left as it was.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Cmd2_81 cmd = new Cmd2_81();
            bool ret = true;
            int _ch = (int)TDIInfo_List.Channel.Content;
            int _sn = (int)TDIInfo_List.SlotIndex.Content;
            List<int> _res_int = new List<int>();
            _res_int.Clear();

            #region doit
            for (int i = 0; (i < 8) && ret; i++)
            {
                List<object> _arg = new List<object>() { _ch, _sn, i };
                List<object> _ret = new List<object>();
                _ret.Clear();
                ret = cmd._DoCmd(ret, _arg, _ret);
                if (ret)
                {
                    if (_ret.Count < 3) { }
                    else
                    {
                        // 0x80 selects bit 7. For example, reply item 1 = 0x85 gives 0x80, and the
                        // shift by 7 gives 1.
                        _res_int.Add((((byte)_ret[1]) & Convert.ToByte("10000000", 2)) >> 7);
                    }
                }
            }
            #endregion

            if (ret)
            {
                Text = "";
                if (_res_int.Count >= 8)
                {
                    // For example, channels 7 and 1 set give 0x80 + 0x02 = 0x82.
                    byte _res = (byte)(_res_int[0] + (_res_int[1] << 1) + (_res_int[2] << 2) + (_res_int[3] << 3) + (_res_int[4] << 4) + (_res_int[5] << 5) + (_res_int[6] << 6) + (_res_int[7] << 7));
                    Text = "0x" + _res.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // The TCP route reads the byte with TcpPara07_R_1byte and takes reply item 0.
            TcpPara07_R_1byte cmd = new TcpPara07_R_1byte();
            bool ret = true;
            List<object> _ret = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sn = (int)TDIInfo_List.SlotIndex.Content;
            byte index = 0;
            byte subindex = 0x00;

            #region doit
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sn + 1) }, index, subindex }, _ret);
            #endregion

            if (ret)
            {
                if (_ret.Count >= 1)
                {
                    byte _res = (byte)_ret[0];
                    Text = "0x" + _res.ToString("X2");
                }
            }

            return ret;
        }

        private bool _dosaveslot()
        {
            bool ret = true;

            return ret;
        }

        //save after do
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// Read-only like the short-circuit item and uses the same Cmd2_81 reply per channel, but takes
    /// bit 5 instead of bit 7. Its TCP read uses TcpPara0C_R_1byte, and every save override either
    /// returns false or returns ret unchanged.
    /// </summary>
    public class TDPI_0_7UnitOpenCircuitDetection : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch 7-0:Open Circuit Detection"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        //Slot
        protected override bool _updateSlotMaster(bool ret)
        {

            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {

            if (ret) { ret = _doupdateslottcp(); }

            return ret;
        }

        //save
        protected override bool _saveMaster(bool ret)
        {
            return false;

        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;

        }

        protected override bool _saveSlotMaster(bool ret)
        {
            // A master slot save always fails; the MSlave and both TCP save paths just return ret.
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {

            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        /// <summary>
        /// A failed command at any channel ends the loop and leaves Text empty; short replies lead
        /// to "--".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Cmd2_81 cmd = new Cmd2_81();
            bool ret = true;
            int _ch = (int)TDIInfo_List.Channel.Content;
            int _sn = (int)TDIInfo_List.SlotIndex.Content;
            List<int> _res_int = new List<int>();
            _res_int.Clear();

            #region doit
            for (int i = 0; (i < 8) && ret; i++)
            {
                List<object> _arg = new List<object>() { _ch, _sn, i };
                List<object> _ret = new List<object>();
                _ret.Clear();
                ret = cmd._DoCmd(ret, _arg, _ret);
                if (ret)
                {
                    if (_ret.Count < 3) { }
                    else
                    {
                        // Convert.ToByte("00100000", 2) is 0x20. For example, reply item 1 = 0x2A
                        // gives 0x20, and the shift by 5 gives 1.
                        _res_int.Add((((byte)_ret[1]) & Convert.ToByte("00100000", 2)) >> 5);
                    }
                }
            }
            #endregion

            if (ret)
            {
                Text = "";
                if (_res_int.Count >= 8)
                {
                    byte _res = (byte)(_res_int[0] + (_res_int[1] << 1) + (_res_int[2] << 2) + (_res_int[3] << 3) + (_res_int[4] << 4) + (_res_int[5] << 5) + (_res_int[6] << 6) + (_res_int[7] << 7));
                    Text = "0x" + _res.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara0C_R_1byte cmd = new TcpPara0C_R_1byte();
            bool ret = true;
            List<object> _ret = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sn = (int)TDIInfo_List.SlotIndex.Content;
            byte index = 0;
            byte subindex = 0x00;

            #region doit
            // The reply's first item is the displayed byte. An empty reply leaves Text empty while
            // still returning ret.
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sn + 1) }, index, subindex }, _ret);
            #endregion

            if (ret)
            {
                if (_ret.Count >= 1)
                {
                    byte _res = (byte)_ret[0];
                    Text = "0x" + _res.ToString("X2");
                }
            }

            return ret;
        }

        private bool _dosaveslot()
        {
            bool ret = true;

            return ret;
        }

        private bool _dosaveslottcp()
        {
            bool ret = true;

            return ret;
        }

        //save after do
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// Both slot saves validate and write, and so do the TCP paths. The slot route depends on the
    /// PID: "82" reads and writes the whole byte as item 2 of Cmd2_95/Cmd2_96. Other PIDs gather
    /// and write bit 6 of item 1 per channel through Cmd2_75/Cmd2_74.
    /// </summary>
    public class TDPI_0_7OutputStateforFieldbusFault : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch7-0:OUTPUT State for Fieldbus Fault(0xXX)"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        //Slot
        protected override bool _updateSlotMaster(bool ret)
        {

            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {

            if (ret) { ret = _doupdateslottcp(); }

            return ret;
        }

        //save
        protected override bool _saveMaster(bool ret)
        {
            return false;

        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;

        }

        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {

            if (ret) { }

            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {

            if (ret) { ret = _dosaveslottcp(); }

            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {

            if (ret) { ret = _doupdateslot(); }

            return ret;
        }

        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            bool ret = true;
            int _ch = (int)TDIInfo_List.Channel.Content;
            int _sn = (int)TDIInfo_List.SlotIndex.Content;
            List<int> _res_int = new List<int>();
            _res_int.Clear();

            #region doit
            // The PID picks between one whole-byte command and eight per-channel bit reads.
            if ((string)TDIInfo_List.PID.Content == "82")
            {
                Cmd2_95 cmd_u = new Cmd2_95();
                byte no2 = 0;

                List<object> _ret = new List<object>();
                _ret.Clear();
                ret = cmd_u._DoCmd(ret, new List<object> { _ch, _sn, no2 }, _ret);
                if (ret)
                {
                    if (_ret.Count < 3) { }
                    else
                    {
                        // The single reply's item 2 is shown as is; the per-channel bits are not
                        // consulted on this branch.
                        byte byte_len = (byte)_ret[2];
                        Text = "0x" + byte_len.ToString("X2");
                    }
                }
            }
            else
            {
                Cmd2_75 cmd = new Cmd2_75();
                for (int i = 0; (i < 8) && ret; i++)
                {
                    List<object> _arg = new List<object>() { _ch, _sn, i };
                    List<object> _ret = new List<object>();
                    _ret.Clear();
                    ret = cmd._DoCmd(ret, _arg, _ret);
                    if (ret)
                    {
                        if (_ret.Count < 3) { }
                        else
                        {
                            // Convert.ToByte("01000000", 2) is 0x40. For example, reply item 1 =
                            // 0x47 gives 0x40, and the shift by 6 gives 1.
                            _res_int.Add((((byte)_ret[1]) & Convert.ToByte("01000000", 2)) >> 6);
                        }
                    }
                }

                if (ret)
                {
                    Text = "";
                    if (_res_int.Count >= 8)
                    {
                        // For example, channels 0 and 6 set give 0x01 + 0x40 = 0x41, displayed
                        // "0x41".
                        byte _res = (byte)(_res_int[0] + (_res_int[1] << 1) + (_res_int[2] << 2) + (_res_int[3] << 3) + (_res_int[4] << 4) + (_res_int[5] << 5) + (_res_int[6] << 6) + (_res_int[7] << 7));
                        Text = "0x" + _res.ToString("X2");
                    }
                    else
                    {
                        Text = "--";
                    }
                }
                else
                {
                    Text = "";
                }
            }
            #endregion

            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // The TCP route reads through TcpPara01_R, which the on/off counter item's TCP read
            // also uses.
            TcpPara01_R cmd = new TcpPara01_R();
            bool ret = true;
            List<object> _ret = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sn = (int)TDIInfo_List.SlotIndex.Content;
            byte index = 0;
            byte subindex = 0x00;

            #region doit
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sn + 1) }, index, subindex }, _ret);
            #endregion

            if (ret)
            {
                if (_ret.Count >= 1)
                {
                    byte _res = (byte)_ret[0];
                    Text = "0x" + _res.ToString("X2");
                }
            }

            return ret;
        }

        /// <summary>
        /// For PID "82" it keeps item 1 and replaces item 2 with the entered byte in one write.
        /// Otherwise it rewrites bit 6 of item 1 for each of the eight channels, keeping item 2. It
        /// relies on _checkinput having run first.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int _ch = (int)TDIInfo_List.Channel.Content;
            int _sn = (int)TDIInfo_List.SlotIndex.Content;
            string _v1 = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                _v1 = TextValue.Substring(2);
            }
            // This throws on non-hex text, so both slot saves call _checkinput before reaching it.
            byte _v = Convert.ToByte(_v1, 16);

            #region doit
            if ((string)TDIInfo_List.PID.Content == "82")
            {
                if ((_v >= byte.MinValue) && (_v <= byte.MaxValue))
                {
                    Cmd2_95 cmd_u = new Cmd2_95();
                    Cmd2_96 cmd = new Cmd2_96();

                    List<object> _ret = new List<object>();
                    _ret.Clear();
                    byte no2 = 0;

                    ret = cmd_u._DoCmd(ret, new List<object> { _ch, _sn, no2 }, _ret);
                    if (ret)
                    {
                        if (_ret.Count < 3) { }
                        else
                        {
                            byte byte_val = (byte)_ret[1];

                            List<object> _ret2 = new List<object>();
                            _ret2.Clear();

                            byte byte_len = _v;

                            // The arguments are channel, slot, number 0, the preserved item 1, and
                            // the new byte.
                            ret = cmd._DoCmd(ret, new List<object>() { _ch, _sn, no2, byte_val, byte_len }, _ret2);

                            if (ret && (_ret2.Count >= 0))
                            {
                                TextValue = "";
                            }
                            else
                            {
                                TextValue = TextValue;
                            }
                        }
                    }
                    else
                    {
                        Text = "";
                        TextValue = TextValue;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                if ((_v >= byte.MinValue) && (_v <= byte.MaxValue))
                {
                    // For example, 0x41 splits into {1,0,0,0,0,0,1,0}, so channels 0 and 6 get 1.
                    byte[] _temp = new byte[8];
                    _temp[0] = (byte)((_v & 0x01) >> 0);
                    _temp[1] = (byte)((_v & 0x02) >> 1);
                    _temp[2] = (byte)((_v & 0x04) >> 2);
                    _temp[3] = (byte)((_v & 0x08) >> 3);
                    _temp[4] = (byte)((_v & 0x10) >> 4);
                    _temp[5] = (byte)((_v & 0x20) >> 5);
                    _temp[6] = (byte)((_v & 0x40) >> 6);
                    _temp[7] = (byte)((_v & 0x80) >> 7);

                    #region set value
                    Cmd2_75 cmd_u = new Cmd2_75();
                    Cmd2_74 cmd = new Cmd2_74();
                    for (int i = 0; (i < 8) && ret; i++)
                    {
                        List<object> _ret = new List<object>();
                        _ret.Clear();
                        // Each channel is read first so the write keeps every bit except bit 6.
                        ret = cmd_u._DoCmd(ret, new List<object> { _ch, _sn, i }, _ret);
                        if (ret)
                        {
                            if (_ret.Count < 3) { }
                            else
                            {
                                // 0xBF clears only bit 6. For example, 0x47 becomes 0x07; a new
                                // bit of 1 adds 0x40 to give 0x47 again, and 0 leaves 0x07.
                                byte _bit1 = (byte)((byte)_ret[1] & 0xBF);
                                byte _cvalue1 = (byte)(_bit1 + (_temp[i] << 6));
                                byte _bit2 = (byte)_ret[2];
                                List<object> _ret2 = new List<object>();
                                _ret2.Clear();
                                // Item 2 goes back exactly as read.
                                ret = cmd._DoCmd(ret, new List<object>() { _ch, _sn, i, _cvalue1, _bit2 }, _ret2);
                                if (ret && (_ret2.Count >= 0))
                                {
                                    TextValue = "";
                                }
                                else
                                {
                                    TextValue = TextValue;
                                }
                            }
                        }
                        else
                        {
                            // A failed read blanks Text and stops the loop; earlier channels keep
                            // what was written.
                            Text = "";
                            TextValue = TextValue;
                        }
                    }
                    #endregion
                }
                else
                {
                    ret = false;
                }
            }
            #endregion

            return ret;
        }

        //tcp
        private bool _dosaveslottcp()
        {
            TcpPara01_W cmd = new TcpPara01_W();
            bool ret = true;

            List<object> _ret = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sn = (int)TDIInfo_List.SlotIndex.Content;
            int index = 0;
            byte subindex = 0x00;
            string _s1 = "";
            // Only a lowercase "0x" is accepted; an uppercase "0X" makes ret false before the
            // write command is called.
            if (TextValue.Contains("0x"))
            {
                _s1 = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            byte _value;
            if (!byte.TryParse(_s1, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out _value))
            {
                ret = false;
            }

            #region doit
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sn + 1) }, (byte)index, subindex, _value }, _ret);
            #endregion

            if (ret)
            {
                // TextValue is cleared only when the write's reply list is empty.
                if (_ret.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return ret;
        }

        /// <summary>
        /// Both slot saves depend on this passing before _dosaveslot converts the text. "0x" or
        /// "0X" must start the entry, and the digits that follow must parse as a single byte.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string _v1 = TextValue.Substring(2);
                byte _v;
                if ((TextValue.StartsWith("0x") || TextValue.StartsWith("0X")) && byte.TryParse(_v1, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out _v) && (_v >= byte.MinValue) && (_v <= byte.MaxValue))
                {
                    ret = true;
                }
            }
            else { }
            return ret;
        }

        //save after do
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
