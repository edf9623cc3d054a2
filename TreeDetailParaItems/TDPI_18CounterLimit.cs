/*
 * Reads and writes the channel 18 counter limit of a slot as a 16-bit number, serially or over
 * TCP. Each update or save hook acts only when the ret it receives is true. The plain master and
 * slave hooks return false, and the master TCP slot hooks pass ret through without sending. Reads
 * fill Text from the reply bytes. Saves run _checkinput on TextValue, then send it split into a
 * high and a low byte. Channel and slot index are read from TDIInfo_List on every call.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_18CounterLimit: TreeDetailParaItem
    {
        public TDPI_18CounterLimit()
        {
        }
        /// <summary>
        /// Label for this item; its range is the one _checkinput enforces.
        /// </summary>
        public override string Collection_Name
        {
            get { return ("Ch18:Counter Limit Value(1k-65000k)"); }
        }
        /// <summary>
        /// Returns false whatever ret is, so non-slot master targets are not read.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret == true)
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
        /// Returns ret unchanged; no command goes out on the master TCP slot path.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret == true)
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
        /// The range check runs first, so _dosaveslot only converts values from 1 to 65000.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret == true)
            {
                ret = _checkinput();
                if (ret == true)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret == true)
            {
                ret = _checkinput();
                if (ret == true)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return ret;
        }
        /// <summary>
        /// Like the serial save, the TCP save runs the range check before the write.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret == true)
            {
                ret = _checkinput();
                if (ret == true)
                {
                    ret = _dosaveslottcp();
                }
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret == true)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Clears both texts, then reads item 18 of the slot with Cmd2_84. The number is built from
        /// reply entries 1 and 2, high byte first; entry 0 is not part of it.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();
            bool ret = true;
            List<object> info = new List<object>();
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotindex = (Int32)TDIInfo_List.SlotIndex.Content;
            Int32 ch_index = (18);
            ret = cmd._DoCmd(ret, new List<object> { channel, slotindex, ch_index }, info);
            if (ret == true)
            {
                Text = "";
                if (info.Count >= 3)
                {
                    // Example: entries 1 and 2 of 0x00 and 0x64 give 100. A reply with fewer than
                    // three entries shows "--".
                    int value = ((byte)info[1] << 8) + (byte)info[2];
                    Text = Convert.ToString(value);
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A failed command leaves Text empty and returns false.
                Text = "";
            }
            return ret;
        }
        /// <summary>
        /// TCP read: channel and slot index + 1 go in a two-byte address, so slot index 0 becomes
        /// 1. Item 18 and command id 0 follow.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
            bool ret = true;
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotindex = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte ch_index = (18);
            Byte cmd_id = 0x00;
            List<object> info = new List<object>();
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotindex + 1) }, ch_index, cmd_id }, info);
            if (ret == true)
            {
                // The TCP value starts at entry 0, so two entries suffice. With fewer, Text stays
                // empty rather than "--".
                if (info.Count >= 2)
                {
                    int value = ((byte)info[0] << 8) + (byte)info[1];
                    Text = Convert.ToString(value);
                }
            }
            return ret;
        }


        /// <summary>
        /// Reached only after _checkinput passed, so Convert.ToUInt16 gets 1 to 65000 and stays
        /// within 65535.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();
            bool ret = true;
            List<object> info = new List<object>();
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotindex = (Int32)TDIInfo_List.SlotIndex.Content;
            Int32 ch_index = (18);
            UInt16 value = Convert.ToUInt16(TextValue);
            // The value is sent high byte first: 65000 gives value_h 0xFD and value_l 0xE8.
            Byte value_l = (byte)((value & 0x00FF));
            Byte value_h = (byte)((value & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object>{channel ,slotindex, ch_index,value_h ,value_l}, info);
            // A successful write clears Text. TextValue is cleared only when the reply has at
            // least one entry; otherwise the entered text stays.
            if (ret == true)
            {
                // 更新当前值.
                Text = "";
                if (info.Count >= 1)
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

        /// <summary>
        /// TCP write: same address packing as the TCP read, then item 18, command id 0, and the
        /// value high byte first.
        /// </summary>
        private bool _dosaveslottcp()
        {


            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();
            bool ret = true;
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotindex = (Int32)TDIInfo_List.SlotIndex.Content;
            Int32 ch_index = (18);
            Byte cmd_id = 0x00;
            UInt16 value = Convert.ToUInt16(TextValue);
            Byte value_l = (byte)((value & 0x00FF));
            Byte value_h = (byte)((value & 0xFF00) >> 8);

            List<object> info = new List<object>();
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotindex + 1) }, (byte)ch_index, cmd_id, value_h, value_l }, info);
            // Both texts are cleared only on success with an empty reply list. A non-empty reply
            // or a failure keeps TextValue.
            if (ret == true)
            {
                // 更新当前值.
                if (info.Count == 0)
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
        /// Accepts 1 to 65000, in the units shown in the label; non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int value;
            // TryParse fails on empty or non-numeric text without throwing. Example: "0" and
            // "65001" are rejected, "65000" passes.
            if (int.TryParse(TextValue, out value) && (value >= 1) && (value <= 65000))
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Nothing runs after an update; it returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
