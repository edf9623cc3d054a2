/*
 * Reads and writes item 1, a 16-bit counter limit, on a slot. It goes through Cmd2_84 and Cmd2_79
 * on the serial path, or TcpPara02_R_2byte and TcpPara02_W_2byte over TCP. Every slot-level
 * override does its work only while the incoming ret is true. Each save override runs _checkinput
 * before writing, so TextValue is known to parse as 1..65000 by the time Convert.ToUInt16 splits
 * it into bytes. A read writes the decimal limit to Text. The non-slot master and MSlave overrides
 * return false.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Ch1:Counter Limit Value(1k-65000k)
    /// </summary>
    public class TDPI_1CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {

            get { return "Ch1:Counter Limit Value(1k-65000k)"; }

        }
        /// <summary>
        /// Non-slot master updates are unsupported; the result is false for any ret.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // A false ret skips the read and is returned unchanged.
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

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {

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
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // A value rejected by _checkinput stops the save here, and nothing is sent.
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
            }
            return ret;
        }

        /// <summary>
        /// The range is checked before the TCP write, and a failed check skips sending.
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
        /// Serial read of item 1. Text and TextValue are cleared first, so an error leaves a blank
        /// display.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_84 cmd = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 1;
            // Channel, slot index as stored and item 1 form the request; reply elements are
            // appended to Rev.
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od }, Rev);
            if (ret)
            {
                Text = "";
                // One leading element precedes the two value bytes, so three are needed. Example:
                // Rev[1]=0x00 and Rev[2]=0x64 give 100.
                if (Rev.Count >= 3)
                {
                    int code = (((byte)Rev[1] << 8) + (byte)Rev[2]);
                    Text = code.ToString();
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
        /// TCP read. A short reply leaves Text blank, with no "--" marker.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara02_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara02_R_2byte();
            bool ret = true;
            List<object> Rev = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            byte od = 1;
            byte dummy1 = 0;
            // The address packs channel and slot + 1 into two bytes, so slot index 4 goes out as
            // 5. Item 1 and a zero byte follow.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1 }, Rev);
            if (ret)
            {
                if (Rev.Count >= 2)
                {
                    // The high byte is Rev[0] and the low byte is Rev[1]: 0xFD,0xE8 gives 65000.
                    // The casts unbox, so the elements must be bytes.
                    int code = (((byte)Rev[0] << 8) + (byte)Rev[1]);
                    Text = code.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial write of the limit. It needs _checkinput to have passed first; otherwise
        /// Convert.ToUInt16 can throw on empty or oversized text.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 cmd = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 1;
            // The value is split high byte first: 1000 is 0x03E8, so hi is 0x03 and lo is 0xE8.
            UInt16 value = Convert.ToUInt16(TextValue);
            byte lo = (byte)(value & 0xFF);
            byte hi = (byte)((value & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od, hi, lo }, Rev);
            if (ret)
            {
                Text = "";
                // Text is cleared whenever the command succeeds; TextValue is cleared only if the
                // reply has at least one element.
                if (Rev.Count >= 1)
                {
                    TextValue = ""; ;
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
        /// Valid range is 1..65000 inclusive. Unparseable text fails the check.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int v1;
            if (int.TryParse(TextValue, out v1) && (v1 >= 1) && (v1 <= 65000))
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// TCP write. It uses the same validated value and the same high/low split.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara02_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara02_W_2byte();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            byte od = 1;
            byte dummy1 = 0;
            UInt16 value = Convert.ToUInt16(TextValue);
            byte lo = (byte)(value & 0xFF);
            byte hi = (byte)((value & 0xFF00) >> 8);
            // The payload is the address array, item 1, a zero byte, then hi and lo; 65000 is sent
            // as 0xFD, 0xE8.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1, hi, lo }, Rev);
            if (ret)
            {
                // Here an empty reply signals success and blanks both Text and TextValue.
                if (Rev.Count == 0)
                {
                    Text = "";
                    TextValue = ""; ;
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
        /// There is no post-update step, and the result is always true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;

        }
    }
}
