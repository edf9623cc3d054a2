/*
 * Reads and writes a two-byte counter limit for one slot, through Cmd2_84/Cmd2_79 on serial and
 * the TcpPara02 read/write pair on TCP. The base class passes a running success flag into each
 * callback, and slot-mode callbacks act only while it is true. Master and MSlave modes always
 * return false, and SlotMasterTCP hands the flag back unchanged. Saves validate TextValue with
 * _checkinput before splitting it into two bytes, and reads put the decoded number into Text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_3CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch3:Counter Limit Value(1k-65000k)";
            }
        }

        /// <summary>
        /// Returns false for master mode, whatever flag was passed in.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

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
        /// There is no TCP read in slot-master mode, so the flag is returned as received and Text
        /// is untouched.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                // **  __func__  ** : not support TCP updating
            }

            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }

            return ret;
        }

        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// _dosaveslot runs only after _checkinput succeeds, because its ToUInt16 conversion throws
        /// on empty or non-numeric TextValue.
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
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                // **  __func__  ** : not support TCP saving
            }

            return ret;
        }

        /// <summary>
        /// The range check runs before the TCP write and stops values outside 1 to 65000.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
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
        /// Cmd2_84 is sent with the channel content, the slot index and 3. Reply items 1 and 2 form
        /// the big-endian value, and item 0 is ignored.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_84 cmd = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 3;
            ret = cmd._DoCmd(ret, new List<object>() { ch, sl, cnt }, outobj);
            if (ret)
            {
                List<Prop_Text> lst = new List<Prop_Text>();
                Text = "";
                // Fewer than three items cannot supply both value bytes, so "--" is displayed.
                if (outobj.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // Example: items 1 = 0xFD and 2 = 0xE8 give (253 << 8) + 232 = 65000. Every
                    // item must be a boxed byte for the unboxing casts.
                    int cvt_num = ((((int)(byte)outobj[1]) << 8) + (int)(byte)outobj[2]);
                    Text = cvt_num.ToString();
                }
            }
            else
            {
                // A failed command leaves Text empty, distinct from the "--" for a short reply.
                Text = "";
            }

            return ret;
        }

        /// <summary>
        /// The TCP address is a byte pair of channel and SlotIndex + 1. The value comes back in
        /// items 0 and 1, and a shorter reply keeps Text empty without changing ret.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara02_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara02_R_2byte();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte cnt = 3;
            byte adr = 0;
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sl + 1) }, (byte)cnt, (byte)adr }, outobj);
            if (ret)
            {
                if (outobj.Count >= 2)
                {
                    int cvt_num = ((((int)(byte)outobj[0]) << 8) + (int)(byte)outobj[1]);
                    Text = cvt_num.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Sends TextValue through Cmd2_79 as a high byte followed by a low byte, after channel,
        /// slot and 3.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 cmd = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 3;
            int cnt_val = (int)Convert.ToUInt16(TextValue);
            byte low_val = (byte)(cnt_val & 0xFF);
            // Example: 500 is 0x01F4, giving hi_val 1 and low_val 0xF4 (244).
            byte hi_val = (byte)((cnt_val & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object>() { ch, sl, cnt, hi_val, low_val }, outobj);
            if (ret)
            {
                List<Prop_Text> lst = new List<Prop_Text>();
                Text = "";
                // A non-empty serial reply counts as success and clears TextValue, while an empty
                // one keeps it. Text is emptied either way.
                if (outobj.Count < 1)
                    TextValue = TextValue;
                else
                    TextValue = "";
            }
            else
            {
                TextValue = TextValue;
            }

            return ret;
        }

        /// <summary>
        /// Writes through TcpPara02_W_2byte with the same byte-pair address as the TCP read.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara02_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara02_W_2byte();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 3;
            byte adr = 0;
            // This value has been range checked by the caller before conversion.
            int cnt_val = (int)Convert.ToUInt16(TextValue);
            byte low_val = (byte)(cnt_val & 0xFF);
            byte hi_val = (byte)((cnt_val & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sl + 1) }, (byte)cnt, (byte)adr, hi_val, low_val }, outobj);
            if (ret)
            {
                // An empty TCP reply is the success case here, the reverse of the serial save, and
                // it clears both Text and TextValue.
                if (outobj.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// Accepts only 1 to 65000; an empty or non-numeric TextValue returns false.
        /// </summary>
        private bool _checkinput()
        {
            // Example: "1" and "65000" pass, "0" and "70000" parse but fail the range test, and
            // "abc" fails to parse.
            bool ret = false;
            Int32 cnt_val;
            if (!Int32.TryParse(TextValue, out cnt_val)) return false;
            if ((cnt_val >= 1) && (cnt_val <= 65000)) ret = true;
            return ret;
        }

        /// <summary>
        /// Nothing runs after an update, and the method always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
