/*
 * Shows and edits a four-bit lower-limit value for units 0–3 of one slot as a "0xNN" hex byte. An
 * update reads each unit with Cmd2_83, takes bit 0 of the reply's second byte, and places unit n's
 * bit at bit n. A save checks the hex text, splits its low four bits, and for each unit rewrites
 * only bit 0 through Cmd2_78. The rest of that byte and the third reply byte are preserved. Slot
 * addressing is read from TDIInfo_List, and values flow through Text and TextValue.
 */
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Unlike the two-unit items with the same label, this one covers all four units, so bits 0–3
    /// of the shown byte can be set.
    /// </summary>
    public class TDPI_0_7LowerLimitAX : TreeDetailParaItem
    {
        /// <summary>
        /// "0xXX" in the label matches the format that update writes and save requires.
        /// </summary>
        override public string Collection_Name
        {
            get { return "Ch7-0:Lower Limit(0xXX)"; }
        }

        /// <summary>
        /// Non-slot targets are rejected: update and save return false whatever ret is passed in.
        /// </summary>
        override protected Boolean _updateMaster(Boolean ret)
        {
            return false;
        }
        /// <summary>
        /// The slot read runs only if the earlier stage succeeded.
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
        /// The TCP slot overrides return ret unchanged and send nothing.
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
        /// Text that fails _checkinput never reaches the device write.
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
        /// Reads four units and packs them into one byte. Returns false if any read failed.
        /// </summary>
        private Boolean _doupdateslot()
        {
            // Cleared first so a failed or partial read cannot leave an old value on screen.
            Text = "";
            TextValue = "";
            Cmd2_83 Cmd = new Cmd2_83();
            Boolean ret = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            List<int> AnalogHighLimit = new List<int>();

            AnalogHighLimit.Clear();
            // Four units, 0 through 3, one bit each.
            for (int iUnit = 0; iUnit < 4; iUnit++)
            {
                // The first failed read stops the rest.
                if (ret)
                {
                    List<Object> redata = new List<Object>();
                    redata.Clear();
                    ret = Cmd._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit }, redata);
                    if (ret)
                    {
                        // A reply shorter than three entries adds nothing, so fewer than four bits
                        // triggers "--".
                        if (redata.Count >= 3)
                        {
                            // Only bit 0 of the second reply byte is kept.
                            AnalogHighLimit.Add((Byte)redata[1] & Convert.ToByte("00000001", 2));
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";
                if (AnalogHighLimit.Count >= 4)
                {
                    // Example: bits [1, 0, 1, 1] give 1 + 0 + 4 + 8 = 13, shown as "0x0D". Bits
                    // 4–7 are always 0.
                    Byte ru = (Byte)(AnalogHighLimit[0] + (AnalogHighLimit[1] << 1) + (AnalogHighLimit[2] << 2) + (AnalogHighLimit[3] << 3));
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
        /// Single-byte TCP read, shown as hex. The slot is sent as SlotIndex + 1 with in-slot
        /// channel 0 and sensor 0.
        /// </summary>
        private Boolean _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara01_R Cmd = new TcpPara01_R();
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
        /// Reached only after _checkinput accepted the text, so the hex digits after the prefix
        /// parse as a byte.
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
                // Example: 0x0D gives BitsLH = {1, 0, 1, 1}. Input bits 4–7 are ignored.
                Byte[] BitsLH = new Byte[4];
                BitsLH[0] = (Byte)((Byte)TextValueInt & 0x01);
                BitsLH[1] = (Byte)(((Byte)TextValueInt & 0x02) >> 1);
                BitsLH[2] = (Byte)(((Byte)TextValueInt & 0x04) >> 2);
                BitsLH[3] = (Byte)(((Byte)TextValueInt & 0x08) >> 3);

                Cmd2_83 CmdReadInhi = new Cmd2_83();
                Cmd2_78 CmdWriteInhi = new Cmd2_78();

                // No ret guard, so all four units are attempted. Each _DoCmd gets the ret from the
                // previous call.
                for (int iUnit = 0; iUnit < 4; iUnit++)
                {
                    List<Object> redata = new List<Object>();
                    redata.Clear();
                    ret = CmdReadInhi._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit }, redata);
                    if (ret)
                    {
                        if (redata.Count >= 3)
                        {
                            // 0xfe preserves bits 1–7 of the device byte and sets bit 0 from the
                            // input. Example: current 0x20 with bit 1 gives 0x21.
                            Byte JudgeFlag_InputTerminal_Trig2 = (Byte)(((Byte)redata[1] & 0xfe) + BitsLH[iUnit]);
                            // Written back as read.
                            Byte TemInf = (Byte)redata[2];

                            List<Object> redataw = new List<Object>();
                            redataw.Clear();
                            ret = CmdWriteInhi._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit, JudgeFlag_InputTerminal_Trig2, TemInf }, redataw);
                            if (ret && redataw.Count >= 0)
                            {
                                // A successful write clears the typed text.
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
        /// TCP write of the full byte. Only a lowercase "0x" prefix sets up the text, and otherwise
        /// ret is false when passed to _DoCmd.
        /// </summary>
        private Boolean _dosaveslottcp()
        {
            Boolean ret = true;
            TcpPara01_W Cmd = new TcpPara01_W();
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
                // An empty reply counts as success.
                if (redata.Count == 0)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }

            return ret;
        }
        /// <summary>
        /// Needs "0x" or "0X" somewhere in the text, then parses everything after the first two
        /// characters as hex without throwing. For example, "0x0d" is accepted and "0xZZ" is
        /// rejected.
        /// </summary>
        private Boolean _checkinput()
        {
            Boolean ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string TextValueRealy = TextValue.Substring(2);
                Byte TextValueInt;
                if (Byte.TryParse(TextValueRealy, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out TextValueInt) && TextValueInt >= 0 && TextValueInt <= 255)
                {
                    ret = true;
                }
            }
            else { }

            return ret;
        }
        /// <summary>
        /// Always succeeds; there is no post-update step for this item.
        /// </summary>
        override protected Boolean _doAfterUpdate()
        {
            Boolean ret = true;
            return ret;
        }

    }
}
