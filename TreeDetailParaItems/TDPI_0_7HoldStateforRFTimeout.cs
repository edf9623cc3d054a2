/*
 * Reads and writes one byte for a channel's slot, shown as "0x" plus two uppercase hex digits.
 * When PID content is "82", the slot read uses Cmd2_101 and the save uses Cmd2_101 then Cmd2_102.
 * The TCP slave path reads through TcpPara04_R and writes through TcpPara04_W. Update hooks put
 * the result in Text and clear TextValue, and save hooks read the user's entry from TextValue and
 * clear it after a reported success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7HoldStateforRFTimeout : TreeDetailParaItem
    {
        /// <summary>
        /// Label for this item; "(0xXX)" gives the hex-byte form used by Text and expected in
        /// TextValue.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch7-0:Hold State for RF Timeout(0xXX)";
            }
        }
        /// <summary>
        /// Non-slot master reads report failure regardless of ret.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Slot-master reads send nothing here and return ret unchanged.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// TCP slave slots read through TcpPara04_R when ret is true.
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
        /// Non-slot saves are not supported and report failure.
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
        /// Slot-master saves send nothing and return ret as given.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                
            }
            return ret;
        }

        /// <summary>
        /// The slave slot save validates TextValue with _checkinput before _dosaveslot converts it.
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
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// The TCP save validates the text itself instead of using _checkinput.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();

            }
            return ret;
        }
        /// <summary>
        /// The slave slot read runs only while ret is true.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Clearing both texts first keeps a failed read from leaving an earlier value on display.
        /// </summary>
        private bool _doupdateslot()
        {

            Text = "";
            TextValue = "";

            Cmd2_83 comand83 = new Cmd2_83();
            bool f = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> values = new List<int>();
            values.Clear();

            // Only PID "82" is read. For other PIDs Text stays empty and the method returns true.
            if (((string)TDIInfo_List.PID.Content) == "82")
            {
                Cmd2_101 comand101 = new Cmd2_101();
                byte bit101 = 0;

                List<object> data = new List<object>();
                data.Clear();
                f = comand101._DoCmd(f, new List<object>() { ch, slot, bit101 }, data);
                if (f)
                {
                    // The byte is reply item 2; with fewer than three items, Text stays empty
                    // while f remains true.
                    if (data.Count >= 3)
                    {
                        byte a = (byte)data[2];
                        Text =  "0x" + a.ToString("X2");
                    }
                }
            }
            else
            {
            }


            return f;
        }

        private bool _doupdateslottcp()
        {


            Text = "";
            TextValue = "";
            TcpPara04_R tcp04 = new TcpPara04_R();

            bool f = true;
            List<object> data = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte bit0 = 0;
            byte bit1 = 0;

            // Channel and slot + 1 are sent as a two-byte array, followed by two zero bytes. The
            // reply's first item is shown.
            f = tcp04._DoCmd(f, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, bit0, bit1 }, data);
            if (f)
            {
                if (data.Count >=1)
                {
                    byte a = (byte)data[0];
                    Text = "0x" + a.ToString("X2");
                }
            }
            return f;
        }
        /// <summary>
        /// Reached only after _checkinput has passed, so TextValue carries a prefix and a
        /// convertible hex byte.
        /// </summary>
        private bool _dosaveslot()
        {
            bool f = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;

            string a1 = "";

            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                // Drops the first two characters. For example, "0x80" leaves "80", which converts
                // to 128.
                a1 = this.TextValue.Substring(2);

            }

            byte a = Convert.ToByte(a1, 16);

            if (((string)TDIInfo_List.PID.Content) == "82")
            {
                if ((a >= 0) && (a <= 255))
                {
                    Cmd2_101 comand101 = new Cmd2_101();
                    Cmd2_102 comand102 = new Cmd2_102();

                    List<object> data = new List<object>();
                    data.Clear();
                    byte bit101 = 0;
                    // The current settings are read first, and reply item 1 is handed back
                    // unchanged to Cmd2_102 with the new byte.
                    f = comand101._DoCmd(f, new List<object>() { ch, slot, bit101 }, data);
                    if (f)
                    {
                        if (data.Count >= 3)
                        {
                            byte m = (byte)data[1];
                            byte n = a;

                            List<object> data2 = new List<object>();
                            data2.Clear();
                            f = comand102._DoCmd(f, new List<object>() { ch, slot, bit101, m, n }, data2);
                            // TextValue is cleared only on a reported success, so the entry stays
                            // for a retry otherwise.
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
                Cmd2_83 comand83 = new Cmd2_83();
                Cmd2_78 comand78 = new Cmd2_78();
            }


            return f;
        }
        /// <summary>
        /// Writes use the read's channel and slot + 1 array, followed by two zero bytes and the
        /// parsed value.
        /// </summary>
        private bool _dosaveslottcp()
        {

            TcpPara04_W tcp04 = new TcpPara04_W();
            bool f = true;
            List<object> data = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int byte0 = 0;
            byte byte1 = 0;
            string a1 = "";

            // Only a lowercase "0x" prefix is recognised on this path; "0X" sets f to false.
            if (TextValue.Contains("0x"))
            {
                a1 = TextValue.Substring(2);
            }
            else
            {
                f = false;
            }

            // If the prefix check failed, or the text is not one hex byte, the command is not
            // sent.
            byte a;
            if (!byte.TryParse(a1, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out a))
            {
                f = false;
            }
            f = tcp04._DoCmd(f, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)byte0, byte1, a }, data);
            if (f)
            {
                // The entry is cleared only when the write succeeds with an empty reply.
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
        /// Accepts only prefixed hex that fits in a byte. Bad text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                // Removes the first two characters before converting. For example, "0x1F" leaves
                // "1F", which is 31.
                string data2 = this.TextValue.Substring(2);
                byte databyte;
                // Conversion errors are caught and turned into a false result instead of
                // propagating; for example, "0x100" overflows a byte.
                try
                {
                    databyte = Convert.ToByte(data2, 16);//轉型
                }
                catch (FormatException) { return false; }
                catch (OverflowException) { return false; }
                catch (ArgumentException) { return false; }
                if ((databyte >= 0) && (databyte <= 255))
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
        /// No follow-up work after an update; the hook always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }

    }
}
