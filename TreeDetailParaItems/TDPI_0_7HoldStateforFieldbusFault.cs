/*
 * Reads and writes one byte for a channel's slot and shows it as "0x" plus two uppercase hex
 * digits. Update hooks fill Text and clear TextValue, and save hooks take the user's entry from
 * TextValue and clear it after a reported success. When PID content is "82", the whole byte is
 * read with Cmd2_93 and written back with Cmd2_94. Otherwise Cmd2_83 is queried for indexes 0 to
 * 7, bit 2 of each reply byte becomes bit i of the shown value, and Cmd2_78 writes each index
 * back. The TCP slave path uses the TcpPara00 read/write pair instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7HoldStateforFieldbusFault : TreeDetailParaItem
    {
        /// <summary>
        /// Label for this item; the "(0xXX)" part matches the hex-byte form that Text shows and
        /// that TextValue must hold when saving.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch7-0:Hold State for Fieldbus Fault(0xXX)";
            }
        }
        /// <summary>
        /// Non-slot master reads are not handled here; the hook reports failure whatever ret holds.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads only when earlier steps succeeded; a false ret passes straight through and no
        /// command is sent.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Slot-master TCP reads send nothing; ret is returned as given.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// TCP slave slots read through TcpPara00_R, but only when ret is true.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();


            }
            return ret;
        }



        /// <summary>
        /// Non-slot saves report failure regardless of ret, so no write happens for these targets.
        /// </summary>
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Input is validated before any command is sent, so _dosaveslot can rely on TextValue
        /// holding a prefixed hex byte.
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
        /// <summary>
        /// Slot-master TCP saves send nothing and return ret unchanged.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// The TCP save does its own prefix and parse checks instead of calling _checkinput.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();

            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Both texts are cleared first, so a failed or short read leaves the display empty instead
        /// of showing the previous value.
        /// </summary>
        private bool _doupdateslot()
        {

            Text = "";
            TextValue = "";

            bool f = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> values = new List<int>();
            Cmd2_93 comand93 = new Cmd2_93();
            byte bit93 = 0;
            
            values.Clear();

            // PID content is compared as a string. On this branch one reply carries the whole byte
            // at index 2.
            if (((string)TDIInfo_List.PID.Content) == "82")
            {
                List<object> data = new List<object>();
                data.Clear();
                f = comand93._DoCmd(f, new List<object>() { ch, slot, bit93 }, data);
                if (f)
                {
                    // A reply with fewer than three items leaves Text empty while the method still
                    // returns true.
                    if (data.Count >= 3)
                    {
                        byte a = (byte)data[2];
                        Text =  "0x" + a.ToString("X2");
                    }
                }
            }
            else
            {
                Cmd2_83 comand83 = new Cmd2_83();
                // The mask 0x04 picks out bit 2 of each reply byte.
                byte bit2 = Convert.ToByte("00000100", 2);

                for (int ii = 0; ii < 8; ii++)
                {
                    // Once a query fails, the remaining indexes are skipped and f stays false, so
                    // Text ends up empty.
                    if (f)
                    {
                        List<object> data = new List<object>();
                        data.Clear();
                        f = comand83._DoCmd(f, new List<object>() { ch, slot, ii }, data);
                        if (f)
                        {
                            if (data.Count >= 3)
                            {
                                // Masking and shifting bring bit 2 down to 0 or 1; for example,
                                // reply byte 0x2C (0010 1100) gives 1.
                                values.Add(((byte)data[2] & bit2) >> 2);
                            }
                        }
                    }
                }

                if (f)
                {
                    Text = "";
                    // Fewer than eight values means at least one reply was short, and "--" marks
                    // that case.
                    if (values.Count >= 8)
                    {
                        // Flag i becomes bit i. For example, flags 1,0,0,1,0,0,0,0 give 1 + 8 = 9,
                        // shown as "0x09".
                        byte a = (byte)(values[0] + (values[1] << 1) + (values[2] << 2) + (values[3] << 3) + (values[4] << 4) + (values[5] << 5) + (values[6] << 6) + (values[7] << 7));
                        Text =  "0x" + a.ToString("X2");
                    }
                    else
                    {
                        Text =  "--";
                    }
                }
                else
                {
                    Text = "";
                }
            }


            return f;
        }

        /// <summary>
        /// Channel and slot + 1 are packed into one two-byte array, followed by two zero bytes. The
        /// first reply item is the byte shown.
        /// </summary>
        private bool _doupdateslottcp()
        {


            Text = "";
            TextValue = "";
            TcpPara00_R tcp00 = new TcpPara00_R();

            bool f = true;
            List<object> data = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte bit0 = 0;
            byte bit1 = 0;

            f = tcp00._DoCmd(f, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, bit0, bit1 }, data);
            if (f)
            {
                // An empty reply leaves Text empty but still returns true.
                if (data.Count >=1)
                {
                    byte a = (byte)data[0];
                    Text = "0x" + a.ToString("X2");
                }
            }
            return f;
        }
        /// <summary>
        /// Both callers run _checkinput first, so by the time Convert.ToByte runs, TextValue holds
        /// a prefix and a parsable hex byte.
        /// </summary>
        private bool _dosaveslot()
        {
            bool f = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;

            string a1 = "";

            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                // Substring(2) drops the first two characters, so "0x1F" leaves "1F", which
                // converts to 31.
                a1 = this.TextValue.Substring(2);

            }

            byte a = Convert.ToByte(a1, 16);

            if (((string)TDIInfo_List.PID.Content) == "82")
            {
                if ((a >= 0) && (a <= 255))
                {
                    Cmd2_93 comand93 = new Cmd2_93();
                    Cmd2_94 comand94 = new Cmd2_94();

                    List<object> data = new List<object>();
                    data.Clear();
                    byte bit93 = 0;
                    // The current settings are read first so that reply item 1 can be sent back
                    // unchanged with the new byte in Cmd2_94.
                    f = comand93._DoCmd(f, new List<object>() { ch, slot, bit93 }, data);
                    if (f)
                    {
                        if (data.Count >= 3)
                        {
                            byte m = (byte)data[1];
                            byte n = a;

                            List<object> data2 = new List<object>();
                            data2.Clear();
                            f = comand94._DoCmd(f, new List<object>() { ch, slot, bit93, m, n }, data2);
                            // TextValue is cleared only after the write is reported successful.
                            // Otherwise the user's entry stays in place for another attempt.
                            if (f && data2.Count >= 0)
                            {
                                this.TextValue = "";
                            }
                            else
                            {
                                this.TextValue = this.TextValue;
                            }
                        }
                    }
                    else
                    {
                        Text = "";
                        this.TextValue = this.TextValue;
                    }
                }
                else
                {
                    f = false;
                }
            }
            else
            {
                if ((a >= 0) && (a <= 255))
                {


                    Cmd2_83 comand83 = new Cmd2_83();
                    Cmd2_78 comand78 = new Cmd2_78();

                    // Splits the byte into eight 0/1 flags, one per query index. For example, 0xA5
                    // (1010 0101) gives 1,0,1,0,0,1,0,1 for indexes 0 to 7.
                    byte a0 = (byte)((a & 0x01));
                    byte a1_temp = (byte)((a & 0x02) >> 1);
                    byte a2 = (byte)((a & 0x04) >> 2);
                    byte a3 = (byte)((a & 0x08) >> 3);
                    byte a4 = (byte)((a & 0x10) >> 4);
                    byte a5 = (byte)((a & 0x20) >> 5);
                    byte a6 = (byte)((a & 0x40) >> 6);
                    byte a7 = (byte)((a & 0x80) >> 7);
                    byte[] valueALL = new byte[8];

                    valueALL[0] = a0;
                    valueALL[1] = a1_temp;
                    valueALL[2] = a2;
                    valueALL[3] = a3;
                    valueALL[4] = a4;
                    valueALL[5] = a5;
                    valueALL[6] = a6;
                    valueALL[7] = a7;
                    for (
                        int ii = 0;
                        ii < 8;
                        ii++
                       )
                    {
                        List<object> data = new List<object>();
                        data.Clear();
                        // Each index is read before it is written, so only bit 2 of its stored
                        // byte changes.
                        f = comand83._DoCmd(f, new List<object>() { ch, slot, ii }, data);
                        if (f)
                        {
                            if (data.Count >= 3)
                            {
                                byte bit2 = 0xFB;//1111 1011
                                byte bit1 = (byte)data[1];
                                // Mask 0xFB clears bit 2, and the flag shifted left by 2 sets it
                                // again. For example, stored 0x13 with flag 1 gives 0x13 + 0x04 =
                                // 0x17, and the other bits are kept.
                                byte value = (byte)(((byte)data[2] & bit2) + (byte)(valueALL[ii] << 2));

                                List<object> data2 = new List<object>();
                                data2.Clear();
                                // Reply item 1 from the read is passed back unchanged together
                                // with the merged byte.
                                f = comand78._DoCmd(f, new List<object>() { ch, slot, ii, bit1, value }, data2);
                                if (f && data2.Count >= 0)
                                {
                                    this.TextValue = "";
                                }
                                else
                                {
                                    this.TextValue = this.TextValue;
                                }
                            }
                        }
                        else
                        {
                            this.Text = "";
                            this.TextValue = this.TextValue;

                        }
                    }
                }
                else
                {
                    f = false;
                }
            }


            return f;
        }
        /// <summary>
        /// Writes use the same channel and slot + 1 array as the read, followed by two zero bytes
        /// and the parsed value.
        /// </summary>
        private bool _dosaveslottcp()
        {

            TcpPara00_W tcp00 = new TcpPara00_W();
            bool f = true;
            List<object> data = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int byte0 = 0;
            byte byte1 = 0;
            string a1 = "";

            // Only a lowercase "0x" prefix is accepted here, so "0X1F" returns false before any
            // command is built, unlike _checkinput.
            if (TextValue.Contains("0x"))
            {
                a1 = TextValue.Substring(2);
            }
            else
            {
                f = false;
                return f;
            }

            // Runs only when the prefix check passed; text that is not one hex byte sends nothing.
            byte a;
            if (!byte.TryParse(a1, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out a))
            {
                f = false;
                return f;
            }
            f = tcp00._DoCmd(f, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)byte0, byte1, a }, data);
            if (f)
            {
                // TextValue is cleared only when the write succeeds and returns an empty reply;
                // any returned data leaves the entry in place.
                if (data.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return f;
        }


        /// <summary>
        /// True only for a prefixed hex string that parses to a byte. Empty or out-of-range text
        /// returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                // Drops the first two characters. For example, "0xFF" leaves "FF", which is 255
                // and accepted, while "0x100" overflows a byte and is rejected.
                string data2 = this.TextValue.Substring(2);
                byte databyte;//轉型
                if (byte.TryParse(data2, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out databyte) && (databyte >= 0) && (databyte <= 255))
                {
                    ret = true;
                }
            }
            else
            {
            }
            return ret;
        }
        /// <summary>
        /// There is no follow-up work after an update; the hook just reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

    }
}
