/*
 * Reads and writes one byte for a channel's slot and shows it as "0x" plus two uppercase hex
 * digits. Update hooks clear TextValue and fill Text, and save hooks take the user's entry from
 * TextValue and clear it after a reported success. When PID content is "82", Cmd2_97 reads the
 * whole byte and Cmd2_98 writes it. Otherwise Cmd2_83 is queried for indexes 0 to 7, bit 1 of each
 * reply byte becomes bit i of the shown value, and Cmd2_78 writes each index back with only that
 * bit changed. The TCP slave path uses TcpPara02_R and TcpPara02_W.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7HoldStateforFieldbusIdle : TreeDetailParaItem
    {
        /// <summary>
        /// Label for this item; "(0xXX)" is the hex-byte form used by Text and expected in
        /// TextValue.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch7-0:Hold State for Fieldbus Idle(0xXX)";
            }
        }
        /// <summary>
        /// Non-slot master reads are not supported and report failure whatever ret holds.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads only while ret is true; a false ret is returned without sending anything.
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
        /// Slot-master TCP reads send nothing and return ret as given.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// TCP slave slots read the byte through TcpPara02_R.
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
        /// Non-slot saves report failure regardless of ret.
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
        /// _checkinput must pass before _dosaveslot runs, because _dosaveslot converts TextValue
        /// without guarding the conversion.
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
        /// The TCP save checks the prefix and parses the text itself rather than calling
        /// _checkinput.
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
        /// Texts are cleared up front, so any failed or short read leaves the display blank.
        /// </summary>
        private bool _doupdateslot()
        {

            Text = "";
            TextValue = "";

            bool f = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> values = new List<int>();
            Cmd2_97 comand97 = new Cmd2_97();
            byte bit97 = 0;

            values.Clear();

            // For PID "82", one Cmd2_97 reply holds the whole byte at index 2.
            if (((string)TDIInfo_List.PID.Content) == "82")
            {
                List<object> data = new List<object>();
                data.Clear();
                f = comand97._DoCmd(f, new List<object>() { ch, slot, bit97 }, data);
                if (f)
                {
                    // With fewer than three reply items, Text stays empty but the method still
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
                // The mask 0x02 selects bit 1 of each reply byte.
                byte bit2 = Convert.ToByte("00000010", 2);

                for (int ii = 0; ii < 8; ii++)
                {
                    // After the first failed query, later indexes are skipped and f remains false.
                    if (f)
                    {
                        List<object> data = new List<object>();
                        data.Clear();
                        f = comand83._DoCmd(f, new List<object>() { ch, slot, ii }, data);
                        if (f)
                        {
                            if (data.Count >= 3)
                            {
                                // For example, reply 0x2A (0010 1010) has bit 1 set, so 1 is
                                // added.
                                values.Add(((byte)data[2] & bit2) >> 1);
                            }
                        }
                    }
                }

                if (f)
                {
                    Text = "";
                    // "--" appears only when every query succeeded but some reply had fewer than
                    // three items.
                    if (values.Count >= 8)
                    {
                        // Flag i becomes bit i. For example, flags 0,1,1,0,0,0,0,1 give 2 + 4 +
                        // 128 = 134, shown as "0x86".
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

        private bool _doupdateslottcp()
        {


            Text = "";
            TextValue = "";
            TcpPara02_R tcp02 = new TcpPara02_R();

            bool f = true;
            List<object> data = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte bit0 = 0;
            byte bit1 = 0;

            // Channel and slot + 1 go in a two-byte array, followed by two zero bytes. The reply's
            // first item is the displayed byte.
            f = tcp02._DoCmd(f, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, bit0, bit1 }, data);
            if (f)
            {
                // An empty reply leaves Text empty while still returning true.
                if (data.Count >=1)
                {
                    byte a = (byte)data[0];
                    Text = "0x" + a.ToString("X2");
                }
            }
            return f;
        }
        /// <summary>
        /// Callers validate with _checkinput first. When no prefix is found, a1 stays empty, and
        /// the conversion depends on that validation having passed.
        /// </summary>
        private bool _dosaveslot()
        {
            bool f = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;

            string a1 = "";

            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                // Drops the first two characters. For example, "0x3C" leaves "3C", which is 60.
                a1 = this.TextValue.Substring(2);

            }

            byte a = Convert.ToByte(a1, 16);

            if (((string)TDIInfo_List.PID.Content) == "82")
            {
                if ((a >= 0) && (a <= 255))
                {
                    Cmd2_97 comand97 = new Cmd2_97();
                    Cmd2_98 comand98 = new Cmd2_98();

                    List<object> data = new List<object>();
                    data.Clear();
                    byte bit97 = 0;
                    // Reading first supplies reply item 1, which Cmd2_98 receives back unchanged
                    // alongside the new byte.
                    f = comand97._DoCmd(f, new List<object>() { ch, slot, bit97 }, data);
                    if (f)
                    {
                        if (data.Count >= 3)
                        {
                            byte m = (byte)data[1];
                            byte n = a;

                            List<object> data2 = new List<object>();
                            data2.Clear();
                            f = comand98._DoCmd(f, new List<object>() { ch, slot, bit97, m, n }, data2);
                            // The entry is cleared only on a reported success, so a failed write
                            // keeps the user's text.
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

                    // Splits the byte into one 0/1 flag per query index. For example, 0x3C (0011
                    // 1100) gives 0,0,1,1,1,1,0,0 for indexes 0 to 7.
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
                        // Each index's current byte is fetched so that every bit except bit 1 can
                        // be preserved in the write.
                        f = comand83._DoCmd(f, new List<object>() { ch, slot, ii }, data);
                        if (f)
                        {
                            if (data.Count >= 3)
                            {
                                byte bit2 = 0xFD;//1111 1101
                                byte bit1 = (byte)data[1];
                                // Mask 0xFD clears bit 1, and the flag shifted left by 1 restores
                                // it. For example, stored 0x13 with flag 0 gives 0x11, and with
                                // flag 1 gives 0x13.
                                byte value = (byte)(((byte)data[2] & bit2) + (byte)(valueALL[ii] << 1));

                                List<object> data2 = new List<object>();
                                data2.Clear();
                                // Reply item 1 is sent back unchanged together with the merged
                                // byte.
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
        /// Builds the same channel and slot + 1 array as the read, followed by two zero bytes and
        /// the parsed value.
        /// </summary>
        private bool _dosaveslottcp()
        {

            TcpPara02_W tcp02 = new TcpPara02_W();
            bool f = true;
            List<object> data = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int byte0 = 0;
            byte byte1 = 0;
            string a1 = "";

            // Only a lowercase "0x" prefix is recognised here; "0X" text sets f to false.
            if (TextValue.Contains("0x"))
            {
                a1 = TextValue.Substring(2);
            }
            else
            {
                f = false;
            }

            // If the prefix check or the parse fails, f is false and the command is not sent.
            byte a;
            if (!byte.TryParse(a1, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out a))
            {
                f = false;
            }
            f = tcp02._DoCmd(f, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)byte0, byte1, a }, data);
            if (f)
            {
                // TextValue is cleared only when the write succeeds with an empty reply.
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
        /// Accepts only prefixed hex that fits in a byte. Bad or oversized text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                // Removes the first two characters. For example, "0x7F" leaves "7F", which is 127
                // and accepted.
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
        /// No post-update work is done; the hook returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }

    }
}
