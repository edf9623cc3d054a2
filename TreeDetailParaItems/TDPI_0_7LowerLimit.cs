/*
 * Shows and edits a two-bit lower-limit value for one slot as a "0xNN" hex byte. On update, it
 * reads units 0 and 1 with Cmd2_83, takes bit 0 of each reply's second byte, and packs the two
 * into one byte. On save, it first validates the hex text, then splits it back into bits. For each
 * unit it does a read-modify-write that changes only bit 0 and writes the result with Cmd2_78.
 * Channel and SlotIndex come from the shared TDIInfo_List, and Text/TextValue hold the displayed
 * and typed values.
 */
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Unit 0 maps to bit 0 and unit 1 to bit 1 of the shown byte; bits 2–7 are always 0 on read.
    /// </summary>
    public class TDPI_0_7LowerLimit : TreeDetailParaItem
    {
        /// <summary>
        /// The "0xXX" in the label matches the "0x" + X2 format written on read and the 0x prefix
        /// required on save.
        /// </summary>
        override public string Collection_Name
        {
            get { return "Ch7-0:Lower Limit(0xXX)"; }
        }

        /// <summary>
        /// Non-slot targets are not supported: this returns false whatever ret comes in, and so do
        /// the two non-slot save overrides below.
        /// </summary>
        override protected Boolean _updateMaster(Boolean ret)
        {
            return false;
        }
        /// <summary>
        /// Work happens only when the earlier stage succeeded; the slot result replaces ret.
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
        /// The TCP slot paths return the incoming ret unchanged and exchange no commands.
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
        /// Validation runs before any command, so text that fails _checkinput never reaches the
        /// device.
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
        /// Builds Text from the per-unit bits, for example unit 0 bit 1 and unit 1 bit 1 gives
        /// 0x03. Returns false if any read failed.
        /// </summary>
        private Boolean _doupdateslot()
        {
            // Both fields are cleared up front so a failed read leaves no stale value shown.
            Text = "";
            TextValue = "";
            Cmd2_83 Cmd = new Cmd2_83();
            Boolean ret = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            List<int> AnalogHighLimit = new List<int>();

            AnalogHighLimit.Clear();
            for (int iUnit = 0; iUnit < 2; iUnit++)
            {
                // Once a read fails, the remaining units are skipped.
                if (ret)
                {
                    List<Object> redata = new List<Object>();
                    redata.Clear();
                    ret = Cmd._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit }, redata);
                    if (ret)
                    {
                        // A reply shorter than three entries adds no bit, so the list ends short
                        // and the display becomes "--".
                        if (redata.Count >= 3)
                        {
                            // The mask is binary 00000001, so only bit 0 of the second reply byte
                            // is kept.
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
                    // Example: bits [1, 0] give 1 + (0 << 1) = 1, shown as "0x01".
                    Byte ru = (Byte)(AnalogHighLimit[0] + (AnalogHighLimit[1] << 1));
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
        /// Reads the value as a single byte over TCP and shows it in hex. The address is Channel
        /// plus a one-based slot number, with in-slot channel 0 and sensor 0.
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

            // The TCP address uses SlotIndex + 1, while the Cmd2_83 and Cmd2_78 paths pass
            // SlotIndex unchanged.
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
        /// The save paths call this only after _checkinput passed, so the text here already holds a
        /// parsable "0x" hex byte.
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
                // Example: 0x02 gives BitsLH = {0, 1}. Bits above bit 1 of the input are ignored.
                Byte[] BitsLH = new Byte[2];
                BitsLH[0] = (Byte)((Byte)TextValueInt & 0x01);
                BitsLH[1] = (Byte)(((Byte)TextValueInt & 0x02) >> 1);

                Cmd2_83 CmdReadInhi = new Cmd2_83();
                Cmd2_78 CmdWriteInhi = new Cmd2_78();

                // This loop has no ret guard, so every unit is attempted. ret from the previous
                // call is passed into the next _DoCmd.
                for (int iUnit = 0; iUnit < 2; iUnit++)
                {
                    List<Object> redata = new List<Object>();
                    redata.Clear();
                    ret = CmdReadInhi._DoCmd(ret, new List<Object>() { Channel, SlotIndex, iUnit }, redata);
                    if (ret)
                    {
                        if (redata.Count >= 3)
                        {
                            // 0xfe keeps bits 1–7 of the current byte and replaces bit 0. Example:
                            // current 0x35 with bit 0 gives 0x34.
                            Byte JudgeFlag_InputTerminal_Trig2 = (Byte)(((Byte)redata[1] & 0xfe) + BitsLH[iUnit]);
                            // The third reply byte is written back as read, so only the one bit
                            // changes.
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
        /// TCP write of the whole byte. Only a lowercase "0x" prefix is accepted here.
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
                // The false is passed into _DoCmd as its incoming ret rather than returning early.
                ret = false;
            }
            Byte TextValueInt = Convert.ToByte(TextValueReal, 16);

            ret = Cmd._DoCmd(ret, new List<object>() { new Byte[] { (Byte)Channel, (Byte)(SlotIndex + 1) }, (Byte)Ch, SensorIndex, TextValueInt }, redata);
            if (ret)
            {
                // An empty reply counts as success and clears the typed text.
                if (redata.Count == 0)
                {
                    TextValue = "";
                }
                else { TextValue = TextValue; }
            }

            return ret;
        }
        /// <summary>
        /// Returns true only if the text contains "0x" or "0X" and the characters after the first
        /// two parse as a hex byte.
        /// </summary>
        private Boolean _checkinput()
        {
            Boolean ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                // Substring(2) drops the first two characters whatever they are. For example,
                // "0x03" becomes "03", which is 3.
                string TextValueRealy = TextValue.Substring(2);
                try
                {
                    Byte TextValueInt = Convert.ToByte(TextValueRealy, 16);
                    // Any parsed Byte lies in 0–255, so acceptance rests on the parse itself.
                    if (TextValueInt >= 0 && TextValueInt <= 255)
                    {
                        ret = true;
                    }
                }
                catch (FormatException) { ret = false; }
                catch (OverflowException) { ret = false; }
                catch (ArgumentException) { ret = false; }
            }
            else { }

            return ret;
        }
        /// <summary>
        /// Nothing follows an update for this item; it always reports success.
        /// </summary>
        override protected Boolean _doAfterUpdate()
        {
            Boolean ret = true;
            return ret;
        }

    }
}
