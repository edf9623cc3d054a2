/*
 * Reads the channel 17 ON/OFF counter of a slot as a 32-bit number and writes zero to it, serially
 * or over TCP with the TcpPara03 read and TcpPara04_W write commands. Each hook acts only when the
 * incoming ret is true. The plain master and slave hooks return false, and the master TCP slot
 * hooks pass ret through without sending. Saves ignore TextValue and have no check: the serial
 * write sends four zero bytes, the TCP write one. Channel and slot index come from TDIInfo_List on
 * every call.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_17OnOffCountValueRDX: TreeDetailParaItem
    {
        public TDPI_17OnOffCountValueRDX()
        {
        }
        public override string Collection_Name
        {
            get { return ("Ch17:ON/OFF Counter Value"); }
        }
        /// <summary>
        /// Returns false whatever ret is; only slot targets are read or written.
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
        /// Returns ret unchanged; the master TCP slot path sends nothing.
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
        /// No _checkinput step, because the write uses fixed zero bytes rather than the entered
        /// text.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret == true)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret == true)
            {
                ret = _dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret == true)
            {
                ret = _dosaveslottcp();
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
        /// Clears both texts, then reads item 17 with Cmd2_80. The count comes from reply entries 1
        /// to 4, high byte first, and entry 0 is skipped.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<object> info = new List<object>();
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotindex = (Int32)TDIInfo_List.SlotIndex.Content;
            Int32 ch_index = (17);
            ret = cmd._DoCmd(ret, new List<object> { channel, slotindex, ch_index }, info);
            if (ret == true)
            {
                // 更新当前值.
                Text = "";
                if (info.Count >= 5)
                {
                    // Example: entries 1 to 4 of 0x00, 0x00, 0x01, 0x2C give 256 + 44 = 300. Fewer
                    // than five entries shows "--".
                    int value = ((byte)info[1] << 24) + ((byte)info[2] <<16 ) +((byte)info[3] << 8) + (byte)info[4];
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
        /// TCP read: two-byte address of channel and slot index + 1, then item 17 and command id 0.
        /// The count bytes start at reply entry 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_4byte cmd = new TcpPara03_R_4byte();
            bool ret = true;
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotindex = (Int32)TDIInfo_List.SlotIndex.Content;
            Int32 ch_index = (17);
            Byte cmd_id = 0x00;
            List<object> info = new List<object>();
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotindex + 1) }, (byte)ch_index, cmd_id}, info);
            if (ret == true)
            {
                // With fewer than four entries Text stays empty instead of "--".
                if (info.Count >= 4)
                {
                    int value = ((byte)info[0] << 24) + ((byte)info[1] << 16) + ((byte)info[2] << 8) + (byte)info[3];

                    Text = Convert.ToString(value);
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial write: sends channel, slot index, item 17 and four zero bytes as the value.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret = true;
            List<object> info = new List<object>();
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotindex = (Int32)TDIInfo_List.SlotIndex.Content;
            Int32 ch_index = (17);

            ret = cmd._DoCmd(ret, new List<object> { channel, slotindex, ch_index,(byte)0,(byte)0,(byte)0,(byte)0 }, info);

            // Success clears Text. TextValue is cleared only when the reply has an entry.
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
        /// Clears TextValue before sending, so it is empty even if the write fails. The one value
        /// byte sent is zero.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara04_W cmd = new TcpPara04_W();
            bool ret = true;
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotindex = (Int32)TDIInfo_List.SlotIndex.Content;
            Int32 ch_index = (17);
            Byte cmd_id = 0x00;
            List<object> info = new List<object>();
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotindex + 1) }, (byte)ch_index, cmd_id, (byte)0}, info);
            // Text is cleared only on success with an empty reply. Otherwise the last count read
            // stays shown.
            if (ret == true)
            {
                // 更新当前值.
                if (info.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }
            }
            else
            {
                Text = Text;
            }
            return ret;
        }
        /// <summary>
        /// No work after an update; returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
