/*
 * Reads and writes the channel 12 counter limit of the selected slot as a two-byte,
 * high-byte-first number through the base class's update and save hooks. Each hook receives the
 * running result ret. When ret arrives false the hook does no work, and otherwise it hands on the
 * result of its own step. The two non-TCP slot hooks share _doupdateslot and _dosaveslot, and the
 * TCP slave hooks use the TCP helpers. The TCP master hooks pass ret through unchanged, and the
 * non-slot hooks return false. Every save that sends a command first runs _checkinput on
 * TextValue.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Settings item for the channel 12 counter limit on one slot. It reads and writes a 16-bit
    /// value over USB or TCP, and the save accepts only 1 to 65000.
    /// </summary>
    public class TDPI_12CounterLimit : TreeDetailParaItem
    {
        /// <summary>
        /// The 1k-65000k range in this label matches the 1 to 65000 bounds that _checkinput
        /// enforces.
        /// </summary>
        public override string Collection_Name { get { return "Ch12:Counter Limit Value(1k-65000k)"; } }

        /// <summary>
        /// A non-slot update is not handled by this item: it returns false whatever ret holds, and
        /// the same holds for _updateMSlave.
        /// </summary>
        protected override bool _updateMaster( bool ret )
        {
            return false;
        }
        protected override bool _updateSlotMaster( bool ret )
        {
            if ( ret )
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        protected override bool _updateMSlave( bool ret )
        {
            return false;
        }

        /// <summary>
        /// Passes ret straight through without reading anything, so a TCP master update leaves Text
        /// and TextValue as they were.
        /// </summary>
        protected override bool _updateSlotMasterTCP( bool ret )
        {
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP( bool ret )
        {
            if ( ret )
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }
        /// <summary>
        /// A non-slot save also returns false, so only slot-level saves can reach the device.
        /// </summary>
        protected override bool _saveMaster( bool ret )
        {
            return false;
        }
        protected override bool _saveMSlave( bool ret )
        {
            return false;
        }
        /// <summary>
        /// Validation must come first, because _dosaveslot converts TextValue with Convert.ToUInt16
        /// and relies on it already being 1 to 65000. A failed check returns false and sends
        /// nothing.
        /// </summary>
        protected override bool _saveSlotMaster( bool ret )
        {
            if ( ret )
            {
                ret = _checkinput();
                if ( ret )
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }
        protected override bool _saveSlotMSlave( bool ret )
        {
            if ( ret )
            {
                ret = _checkinput();
                if ( ret )
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP( bool ret )
        {
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP( bool ret )
        {
            if ( ret )
            {
                ret = _checkinput();
                if ( ret )
                {
                    ret = _dosaveslottcp();
                }
            }
            return ret;
        }
        protected override bool _updateSlotMSlave( bool ret )
        {
            if ( ret )
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        private bool _doupdateslot()
        {
            // Both display fields are cleared before the request, so a failed read cannot leave
            // the previous reading on screen.
            Text      = "";
            TextValue = "";
            Cmd2_84 command = new Cmd2_84();
            bool ret = true;
            List<object> retusbdata = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            // The non-TCP command takes SlotIndex as it is, while the TCP helpers send SlotIndex
            // plus one.
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int d1 = 12;
            // The request is channel, slot and the fixed value 12, and the reply bytes are
            // appended to retusbdata.
            ret = command._DoCmd(ret, new List<object> { ch, slot, d1 }, retusbdata);
            if ( ret )
            {
                List<Prop_Text> VPropList = new List<Prop_Text>();
                Text = "";
                if ( retusbdata.Count >= 3 )
                {
                    // Byte 0 is skipped, and bytes 1 and 2 are the high and low halves. For
                    // example, 0x03 and 0xE8 give 3*256+232 = 1000. The casts unbox, so the
                    // entries must be boxed bytes.
                    int dd = ( (byte)retusbdata[1] << 8 ) + (byte)retusbdata[2];
                    Text = dd.ToString();
                }
                else
                {
                    // A successful reply shorter than three bytes shows "--" instead of a number.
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
            TCPParameterComand.TcpPara08_R_2byte obj = new TCPParameterComand.TcpPara08_R_2byte();
            bool ret = true;
            List<object> retusbdata = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte d1 = 12;
            byte d2 = 0;
            // The TCP address is a two-byte array of channel and SlotIndex plus one, followed by
            // the bytes 12 and 0.
            ret = obj._DoCmd( ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, d1, d2 }, retusbdata );
            if ( ret )
            {
                // Here the value starts at byte 0. With fewer than two bytes, Text stays empty
                // from the clear above rather than showing "--" as the non-TCP read does.
                if ( retusbdata.Count >= 2 )
                {
                    int dd = ((byte)retusbdata[0] << 8) + (byte)retusbdata[1];
                    Text = dd.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            Cmd2_79 command = new Cmd2_79();
            bool ret = true;
            List<object> retusbdata = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int d1 = 12;
            // TextValue has passed _checkinput before this point, so the value fits in 16 bits.
            int vv = Convert.ToUInt16(TextValue);
            byte d3 = (byte)(vv & 0xFF);
            // The value is split high byte first: 1000 (0x03E8) gives d2 = 3 and d3 = 232, and
            // they are sent in that order.
            byte d2 = (byte)((vv & 0xFF00) >> 8);
            ret = command._DoCmd( ret, new List<object> { ch, slot, d1, d2, d3 }, retusbdata );
            if ( ret )
            {
                List<Prop_Text> VPropList = new List<Prop_Text>();
                Text = "";
                // On success Text is cleared. TextValue is cleared only when the reply holds at
                // least one byte; otherwise it stays as entered.
                if ( retusbdata.Count >= 1 )
                {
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
        private bool _dosaveslottcp()
        {
            TCPParameterComand.TcpPara08_W_2byte obj = new TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> retusbdata = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int d1 = 12;
            byte d2 = 0;
            // The 1 to 65000 check runs in the caller before this is reached.
            int vv = Convert.ToUInt16(TextValue);
            // This is the same high-byte-first split as the non-TCP save, placed after the 12 and
            // 0 bytes.
            byte d4 = (byte)(vv & 0xFF);
            byte d3 = (byte)((vv & 0xFF00) >> 8);
            ret = obj._DoCmd( ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)d1, d2, d3, d4 }, retusbdata );
            if ( ret )
            {
                // Here an empty reply is the case that clears both Text and TextValue, while a
                // non-empty reply keeps the entered value.
                if ( retusbdata.Count == 0 )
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
        /// Non-numeric or empty text returns false. The bounds are
        /// inclusive.
        /// </summary>
        private bool _checkinput()
        {
            // ret starts false, so any parsed value outside the bounds falls through to false. For
            // example, 0 and 65001 fail, while 1 and 65000 pass.
            bool ret = false;
            int vv;
            if ( !int.TryParse(TextValue, out vv) )
            {
                return false;
            }
            if (vv >= 1 && vv <= 65000)
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }
        /// <summary>
        /// No work follows an update, and this step always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
