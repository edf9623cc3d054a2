/*
 * Shows and edits a two-bit lower-limit value for units 2 and 3 of one slot as a "0xNN" hex byte.
 * An update reads both units with Cmd2_83 and packs bit 0 of each reply's second byte into bits 0
 * and 1. A save first checks the text with a non-throwing hex parse. It then does a
 * read-modify-write per unit, changing only bit 0 and writing with Cmd2_78. Slot addressing comes
 * from TDIInfo_List, and the values pass through Text and TextValue.
 */
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Same display label as the item for units 0 and 1; this one addresses units 2 and 3.
    /// </summary>
    public class TDPI_0_7LowerLimitAM : TreeDetailParaItem
    {
        override public string Collection_Name
        {
            // The label's "0xXX" matches the read format and the prefix that save requires.
            get { return "Ch7-0:Lower Limit(0xXX)"; }
        }

        /// <summary>
        /// Non-slot update and save return false regardless of the incoming ret.
        /// </summary>
        override protected Boolean _updateMaster(Boolean ret)
        {
            return false;
        }
        /// <summary>
        /// Runs the slot read only when the earlier stage succeeded.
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
        /// The TCP slot overrides pass ret through unchanged without any command.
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
        /// Input is checked before _dosaveslot, which relies on the text already holding a valid
        /// "0x" byte.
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
        /// Packs unit 2 into bit 0 and unit 3 into bit 1. Example: unit 2 = 0 and unit 3 = 1 gives
        /// 0x02.
        /// </summary>
        private Boolean _doupdateslot()
        {
            // Both fields are cleared first so a failed read shows an empty value.
            Text = "";
            TextValue = "";
            Cmd2_83 Cmd = new Cmd2_83();
            Boolean ret = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            List<int> AnalogHighLimit = new List<int>();

            AnalogHighLimit.Clear();
            // Units are numbered 2 and 3 on the device, but their bits go to list positions 0 and
            // 1.
            for (int iUnit = 2; iUnit < 4; iUnit++)
            {
                // After a failed read, later units are not queried.
                if (ret)
                {
                    List<Object> redata = new List<Object>();
                    redata.Clear();
                    ret = Cmd._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit }, redata);
                    if (ret)
                    {
                        // Replies under three entries contribute no bit, which leads to "--"
                        // below.
                        if (redata.Count >= 3)
                        {
                            // Keeps only bit 0 of the second reply byte.
                            AnalogHighLimit.Add((Byte)redata[1] & Convert.ToByte("00000001", 2));
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";
                if (AnalogHighLimit.Count >= 2)
                {
                    Byte ru = (Byte)(AnalogHighLimit[0] + (AnalogHighLimit[1] << 1));
                    Text = "0x" + ru.ToString("X2");
                }
                else
                {
                    // Shown when either unit gave a short reply.
                    Text = "--";
                }
            }
            else { Text = ""; }

            return ret;
        }

        /// <summary>
        /// Reads one byte over TCP and shows it as hex. The slot number is sent one-based
        /// (SlotIndex + 1) with in-slot channel 0 and sensor 0.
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
        /// Writes the two low bits of the typed byte to units 2 and 3. Input bits 2–7 are ignored.
        /// </summary>
        private Boolean _dosaveslot()
        {
            Boolean ret = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            string TextValueRealy = "";
            // Prefix detection here uses Contains, while _checkinput requires the prefix at the
            // start.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                TextValueRealy = TextValue.Substring(2);
            }

            Byte TextValueInt = Convert.ToByte(TextValueRealy, 16);

            if (TextValueInt >= 0 && TextValueInt <= 255)
            {
                // Example: 0x01 gives BitsLH = {1, 0}, so unit 2 gets 1 and unit 3 gets 0.
                Byte[] BitsLH = new Byte[2];
                BitsLH[0] = (Byte)((Byte)TextValueInt & 0x01);
                BitsLH[1] = (Byte)(((Byte)TextValueInt & 0x02) >> 1);

                Cmd2_83 CmdReadInhi = new Cmd2_83();
                Cmd2_78 CmdWriteInhi = new Cmd2_78();

                // Every unit is attempted, and each _DoCmd receives the ret left by the previous
                // call.
                for (int iUnit = 2; iUnit < 4; iUnit++)
                {
                    List<Object> redata = new List<Object>();
                    redata.Clear();
                    ret = CmdReadInhi._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit }, redata);
                    if (ret)
                    {
                        if (redata.Count >= 3)
                        {
                            // iUnit - 2 turns device units 2 and 3 into BitsLH indexes 0 and 1.
                            // Masking with 0xfe keeps bits 1–7 of the device byte.
                            Byte JudgeFlag_InputTerminal_Trig2 = (Byte)(((Byte)redata[1] & 0xfe) + BitsLH[iUnit - 2]);
                            // Carried back unchanged in the write so only bit 0 differs.
                            Byte TemInf = (Byte)redata[2];

                            List<Object> redataw = new List<Object>();
                            redataw.Clear();
                            ret = CmdWriteInhi._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit, JudgeFlag_InputTerminal_Trig2, TemInf }, redataw);
                            if (ret && redataw.Count >= 0)
                            {
                                // Clears the typed text after a successful write.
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
        /// TCP write of the whole byte. Without a lowercase "0x", ret becomes false before _DoCmd
        /// is called with it.
        /// </summary>
        private Boolean _dosaveslottcp()
        {
            Boolean ret = true;
            TcpPara01_W Cmd = new TcpPara01_W();
            List<Object> redata = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Ch = 0;        //Slot内通道编号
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
                // An empty reply is taken as success and clears the typed text.
                if (redata.Count == 0)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }

            return ret;
        }
        /// <summary>
        /// Accepts text starting with "0x" or "0X" followed by a hex byte. TryParse reports bad or
        /// oversized text as false without throwing.
        /// </summary>
        private Boolean _checkinput()
        {
            Boolean ret = false;
            if (TextValue.StartsWith("0x", StringComparison.Ordinal) || TextValue.StartsWith("0X", StringComparison.Ordinal))
            {
                // For example, "0X1f" becomes "1f", which parses to 31.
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
        /// Always reports success; nothing follows an update here.
        /// </summary>
        override protected Boolean _doAfterUpdate()
        {
            Boolean ret = true;
            return ret;
        }

    }
}
