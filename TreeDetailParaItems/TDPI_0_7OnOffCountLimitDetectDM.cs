/*
 * Shows and edits an eight-bit on/off counter limit detection value for one slot as a "0xNN" hex
 * byte. An update reads units 8–15 with Cmd2_83 and takes bit 4 of each reply's second byte. Unit
 * 8 becomes bit 0 and unit 15 becomes bit 7. A save checks the hex text, splits all eight bits,
 * and for each unit rewrites only bit 4 through Cmd2_78, keeping the rest of that byte and the
 * third reply byte. Slot addressing comes from TDIInfo_List, with Text and TextValue carrying the
 * values.
 */
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Each of the eight units holds one bit of the shown byte, all taken from bit 4 of the unit's
    /// flag byte.
    /// </summary>
    public class TDPI_0_7OnOffCountLimitDetectDM : TreeDetailParaItem
    {
        override public string Collection_Name
        {
            // The label ends with a trailing space, which is part of the returned name.
            get { return "Ch7-0:ON/OFF Counter Limit Detection(0xXX) "; }
        }

        /// <summary>
        /// Non-slot update and save always return false.
        /// </summary>
        override protected Boolean _updateMaster(Boolean ret)
        {
            return false;
        }
        /// <summary>
        /// Runs the slot read only when ret is still true.
        /// </summary>
        override protected Boolean _updateSlotMaster(Boolean ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        override protected Boolean _updateMSlave(Boolean ret)
        {
            return false;
        }
        /// <summary>
        /// The TCP slot overrides return ret untouched and issue no command.
        /// </summary>
        override protected Boolean _updateSlotMasterTCP(Boolean ret)
        {
            if (ret) { }
            return ret;
        }
        override protected Boolean _updateSlotMSlaveTCP(Boolean ret)
        {
            if (ret) { }
            return ret;
        }

        override protected Boolean _saveMaster(Boolean ret)
        {
            return false;
        }

        override protected Boolean _saveMSlave(Boolean ret)
        {
            return false;
        }

        /// <summary>
        /// Validation first; only accepted text leads to device writes.
        /// </summary>
        override protected Boolean _saveSlotMaster(Boolean ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        override protected Boolean _saveSlotMSlave(Boolean ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        override protected Boolean _saveSlotMasterTCP(Boolean ret)
        {
            if (ret) { }
            return ret;
        }
        override protected Boolean _saveSlotMSlaveTCP(Boolean ret)
        {
            if (ret) { }
            return ret;
        }

        override protected Boolean _updateSlotMSlave(Boolean ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }

        /// <summary>
        /// Collects bit 4 from units 8–15 and packs them into one byte. Returns false on any failed
        /// read.
        /// </summary>
        private Boolean _doupdateslot()
        {
            // Cleared first so a failed read leaves nothing stale.
            Text = "";
            TextValue = "";
            Cmd2_83 Cmd = new Cmd2_83();
            Boolean ret = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            List<int> AnalogHighLimit = new List<int>();

            AnalogHighLimit.Clear();
            // Eight device units, 8 through 15, stored at list positions 0–7.
            for (int iUnit = 8; iUnit < 16; iUnit++)
            {
                // Stops querying after the first failed read.
                if (ret)
                {
                    List<Object> redata = new List<Object>();
                    redata.Clear();
                    ret = Cmd._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit }, redata);
                    if (ret)
                    {
                        // Short replies add no bit, so fewer than eight bits ends in "--".
                        if (redata.Count >= 3)
                        {
                            // Masks with binary 00010000 and shifts right by 4, turning bit 4 into
                            // 0 or 1. Example: 0x13 & 0x10 = 0x10, which gives 1.
                            AnalogHighLimit.Add(((Byte)redata[1] & Convert.ToByte("00010000", 2)) >> 4);
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";
                if (AnalogHighLimit.Count >= 8)
                {
                    // Position i goes to bit i. Example: only units 8 and 15 set gives 0x01 + 0x80
                    // = 0x81.
                    Byte ru = (Byte)(AnalogHighLimit[0] + (AnalogHighLimit[1] << 1) + (AnalogHighLimit[2] << 2) + (AnalogHighLimit[3] << 3) + (AnalogHighLimit[4] << 4) + (AnalogHighLimit[5] << 5) + (AnalogHighLimit[6] << 6) + (AnalogHighLimit[7] << 7));
                    Text = "0x" + ru.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else { Text = ""; }

            return ret;
        }

        /// <summary>
        /// Single-byte TCP read with the TcpPara07 command pair, shown as hex. The slot is sent
        /// one-based, with in-slot channel 0 and sensor 0.
        /// </summary>
        private Boolean _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara07_R_1byte Cmd = new TcpPara07_R_1byte();
            Boolean ret = true;
            List<Object> redata = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Ch = 0;    //Slot内通道编号
            Byte SensorIndex = 0;

            ret = Cmd._DoCmd(ret, new List<object>() { new Byte[] { (Byte)Channel, (Byte)(SlotIndex + 1) }, (Byte)Ch, SensorIndex }, redata);
            if (ret)
            {
                if (redata.Count >= 1)
                {
                    Byte tp = (Byte)redata[0];
                    Text = "0x" + tp.ToString("X2");
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes all eight input bits, one per unit, after _checkinput has accepted the text.
        /// </summary>
        private Boolean _dosaveslot()
        {
            Boolean ret = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            string TextValueRealy = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                TextValueRealy = TextValue.Substring(2);
            }

            Byte TextValueInt = Convert.ToByte(TextValueRealy, 16);

            if (TextValueInt >= 0 && TextValueInt <= 255)
            {
                // Example: 0x81 gives BitsLH[0] = 1 and BitsLH[7] = 1, and the rest are 0.
                Byte[] BitsLH = new Byte[8];
                BitsLH[0] = (Byte)((Byte)TextValueInt & 0x01);
                BitsLH[1] = (Byte)(((Byte)TextValueInt & 0x02) >> 1);
                BitsLH[2] = (Byte)(((Byte)TextValueInt & 0x04) >> 2);
                BitsLH[3] = (Byte)(((Byte)TextValueInt & 0x08) >> 3);
                BitsLH[4] = (Byte)(((Byte)TextValueInt & 0x10) >> 4);
                BitsLH[5] = (Byte)(((Byte)TextValueInt & 0x20) >> 5);
                BitsLH[6] = (Byte)(((Byte)TextValueInt & 0x40) >> 6);
                BitsLH[7] = (Byte)(((Byte)TextValueInt & 0x80) >> 7);

                Cmd2_83 CmdReadInhi = new Cmd2_83();
                Cmd2_78 CmdWriteInhi = new Cmd2_78();

                // All eight units are attempted without a ret guard. Each _DoCmd receives the ret
                // from the previous call.
                for (int iUnit = 8; iUnit < 16; iUnit++)
                {
                    List<Object> redata = new List<Object>();
                    redata.Clear();
                    ret = CmdReadInhi._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit }, redata);
                    if (ret)
                    {
                        if (redata.Count >= 3)
                        {
                            // 0b11101111 clears bit 4, and the unit's bit is shifted into bit 4.
                            // Example: current 0x03 with bit 1 gives 0x13, and the other bits are
                            // kept.
                            Byte JudgeFlag_InputTerminal_Trig2 = (Byte)(((Byte)redata[1] & 0b11101111/*0xef*/) + (Byte)(BitsLH[iUnit - 8] << 4));
                            // The third reply byte is returned unchanged in the write.
                            Byte TemInf = (Byte)redata[2];

                            List<Object> redataw = new List<Object>();
                            redataw.Clear();
                            ret = CmdWriteInhi._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit, JudgeFlag_InputTerminal_Trig2, TemInf }, redataw);
                            if (ret && redataw.Count >= 0)
                            {
                                // The typed text is cleared after a successful write.
                                TextValue = "";
                            }
                            else
                            {
                                TextValue = TextValue;
                            }
                        }
                    }
                    else { Text = ""; TextValue = TextValue; }
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// TCP write of the full byte with TcpPara07_W_1byte. Without a lowercase "0x", ret is
        /// false before _DoCmd is called with it.
        /// </summary>
        private Boolean _dosaveslottcp()
        {
            Boolean ret = true;
            TcpPara07_W_1byte Cmd = new TcpPara07_W_1byte();
            List<Object> redata = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Ch = 0; //Slot内通道编号
            Byte SensorIndex = 0;
            string TextValueReal = "";
            if (TextValue.Contains("0x"))
            {
                TextValueReal = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            Byte TextValueInt = Convert.ToByte(TextValueReal, 16);

            ret = Cmd._DoCmd(ret, new List<object>() { new Byte[] { (Byte)Channel, (Byte)(SlotIndex + 1) }, (Byte)Ch, SensorIndex, TextValueInt }, redata);
            if (ret)
            {
                // An empty reply is treated as success.
                if (redata.Count == 0)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }

            return ret;
        }
        /// <summary>
        /// Accepts text containing "0x" or "0X" whose characters after the first two parse as a hex
        /// byte. For example, "0x81" is accepted and "0x100" overflows, giving false.
        /// </summary>
        private Boolean _checkinput()
        {
            Boolean ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                // Substring and the parse are both inside the try, so any exception from either
                // makes the input invalid rather than escaping.
                try
                {
                    string TextValueRealy = TextValue.Substring(2);
                    Byte TextValueInt = Convert.ToByte(TextValueRealy, 16);
                    if (TextValueInt >= 0 && TextValueInt <= 255)
                    {
                        ret = true;
                    }
                }
                catch (Exception)
                {
                    ret = false;
                }
            }
            else { }

            return ret;
        }
        /// <summary>
        /// Always reports success; no post-update work.
        /// </summary>
        override protected Boolean _doAfterUpdate()
        {
            Boolean ret = true;
            return ret;
        }

    }
}
