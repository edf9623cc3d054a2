/*
 * Reads and writes an eight-bit mask built from bit 4 of a status byte for each of sub-channels 0
 * to 7, for the channel and slot taken from TDIInfo_List. On the serial slot paths the mask is
 * built from eight Cmd2_83 reads. It is saved by reading each sub-channel's byte again, replacing
 * only bit 4, and writing the byte back with Cmd2_78. On the TCP MSlave path, one TcpPara07 call
 * with sub-channel 0 reads or writes the whole byte at once. Text holds the shown result as "0x"
 * plus two hex digits, and TextValue holds the user's entry, which is cleared after an accepted
 * write.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 0xXX on off 计数器成功置为限制值
    /// </summary>
    public class TDPI_0_7OnOffCountLimitDetect : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch7-0:ON/OFF Counter Limit Detection(0xXX)"; }
        }

        /// <summary>
        /// Master-level read has no device access here and returns false whatever ret holds;
        /// _updateMSlave, _saveMaster and _saveMSlave behave the same way.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Each slot override does its work only when ret arrives true; a false ret is returned as
        /// it is, with no device traffic.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {

            return false;
        }

        /// <summary>
        /// Returns ret unchanged; no read is sent on this path.
        /// </summary>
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
                ret = this._doupdateslottcp();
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
        /// The serial save validates first, so _dosaveslot only runs on text that _checkinput has
        /// parsed as one hex byte.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
                }   
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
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
        /// This path calls _dosaveslottcp without _checkinput, and that method does its own prefix
        /// test and parse.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = this._dosaveslottcp();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Builds the mask one sub-channel at a time. The loop condition includes ret, so the first
        /// failed read stops further reads, and Text ends up empty.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_83 cmd = new AddCommand.Cmd2_83();
            bool ret = true;
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;

            //读8次 int 1
            //ch_no 为 0-7
            //0xXXXXXXXX>>4 & 0x01 为 ON/OFF标志
            List<int> temp_data = new List<int>();
            temp_data.Clear();
            for (int ch_no = 0; ch_no < 8 && ret; ch_no++)
            {
                List<object> inner_data = new List<object>();
                inner_data.Clear();
                ret = cmd._DoCmd(ret, new List<object> { channel, group_index, ch_no }, inner_data);
                if (ret)
                {
                    // A reply with fewer than three items adds nothing for that sub-channel, so
                    // temp_data ends with fewer than eight entries and Text becomes "--".
                    if (inner_data.Count >= 3)
                    {
                        byte result = (byte)inner_data[1];
                        // The base-2 string 00010000 is 0x10. For example, a reply byte 0x35 gives
                        // (0x35 & 0x10) >> 4 = 1.
                        int temp_value = (int)((result & Convert.ToByte("00010000", 2)) >> 4);

                        temp_data.Add(temp_value);
                    }
                }
            }

            if (ret)
            {
                Text = "";
                if (temp_data.Count >= 8)
                {
                    // The flag for sub-channel n lands in bit n. Flags of 1 for sub-channels 0 and
                    // 3 only give 0b00001001, which is shown as "0x09".
                    byte ret_1byte = (byte)((temp_data[0]) | (temp_data[1] << 1) | (temp_data[2] << 2) | (temp_data[3] << 3) | (temp_data[4] << 4) | (temp_data[5] << 5) | (temp_data[6] << 6) | (temp_data[7] << 7));

                    Text = "0x" + ret_1byte.ToString("X2");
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
        /// The TCP read fetches the whole byte in one call. The slot is sent one-based, so
        /// SlotIndex 2 goes out as 3, and an empty reply with success leaves Text empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TCPParameterComand.TcpPara07_R_1byte cmd = new TCPParameterComand.TcpPara07_R_1byte();
            bool ret = true;
            List<object> ret_data = new List<object>();

            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;

            int ch_no = 0x00;
            byte cmd_type = 0x00;
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel , (byte)(group_index + 1) } ,(byte)ch_no , (byte)cmd_type  }, ret_data);

            if (ret)
            {
                if (ret_data.Count >= 1)
                {
                    byte ret_1byte = (byte)ret_data[0];

                    Text = "0x" + ret_1byte.ToString("X2");
                }
            }
            return ret;
        }
        /// <summary>
        /// Runs only after _checkinput has accepted TextValue, so the Substring and ToByte here
        /// receive "0x" followed by one hex byte; for example, "0xA5" gives 0xA5.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;

            string value_string = "";
            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                value_string = this.TextValue.Substring(2);
            }
            byte ret_byte = Convert.ToByte(value_string, 16);
            if (ret_byte >= 0x00 && ret_byte <= 0xFF)
            {
                // ret_arr[n] is bit n of the entry. For example, 0xA5 (1010 0101) gives
                // 1,0,1,0,0,1,0,1 for sub-channels 0 to 7.
                byte[] ret_arr = new byte[8];
                ret_arr[0] = (byte)((ret_byte & 0x01));
                ret_arr[1] = (byte)((ret_byte & 0x02) >> 1);
                ret_arr[2] = (byte)((ret_byte & 0x04) >> 2);
                ret_arr[3] = (byte)((ret_byte & 0x08) >> 3);
                ret_arr[4] = (byte)((ret_byte & 0x10) >> 4);
                ret_arr[5] = (byte)((ret_byte & 0x20) >> 5);
                ret_arr[6] = (byte)((ret_byte & 0x40) >> 6);
                ret_arr[7] = (byte)((ret_byte & 0x80) >> 7);

                AddCommand.Cmd2_83 get_cmd = new AddCommand.Cmd2_83();
                AddCommand.Cmd2_78 set_cmd = new AddCommand.Cmd2_78();
                //3BYTE save
                for (int ch_no = 0; ch_no < 8; ch_no++)
                {
                    // This loop has no ret test, so all eight sub-channels are visited, and ret is
                    // handed to each _DoCmd call in turn.
                    List<object> ret_data = new List<object>();
                    ret_data.Clear();
                    ret = get_cmd._DoCmd(ret, new List<object> { (int)channel, group_index, ch_no }, ret_data);
                    if (ret)
                    {
                        if (ret_data.Count >= 3)
                        {
                            // Clearing bit 4 with 0xEF before adding the new bit makes the sum
                            // equal a bitwise OR. Old 0x35 becomes 0x25, then stays 0x25 for a 0
                            // bit or becomes 0x35 for a 1 bit.
                            byte ret_byte_old = (byte)((byte)ret_data[1] & 0xEF);

                            byte save_byte = (byte)(ret_byte_old + (byte)(ret_arr[ch_no] << 4));
                            
                            // The third reply item goes back to Cmd2_78 unchanged, so only bit 4
                            // of the second byte differs from what was read.
                            byte ret_4byte_rx = (byte)ret_data[2];

                            List<object> ret_data_set = new List<object>();
                            ret_data_set.Clear();
                            ret = set_cmd._DoCmd(ret, new List<object> { (int)channel, group_index, ch_no, save_byte, ret_4byte_rx }, ret_data_set);
                            if (ret && ret_data_set.Count >= 0)
                            {
                                TextValue = "";
                            }
                            else
                            {
                                TextValue = TextValue;
                            }
                        }
                    }
                    else
                    {
                        // A failed read clears Text but keeps TextValue, so the entry remains for
                        // another attempt.
                        Text = "";
                        TextValue = TextValue;
                    }
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// The TCP save accepts only a lowercase "0x" marker. A missing marker or a parse failure
        /// sets ret false while save_byte stays 0, and ret is then passed into _DoCmd.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TCPParameterComand.TcpPara07_W_1byte cmd = new TCPParameterComand.TcpPara07_W_1byte();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;

            int ch_no = 0x00;
            byte cmd_type = 0x00;

            string value_string = "";
            if (this.TextValue.Contains("0x"))
            {
                value_string = this.TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            byte save_byte = 0;
            try
            {
                // Any exception, for example an overflow from "0x100", is caught here and turns
                // ret false.
                save_byte = Convert.ToByte(value_string, 16);
            }
            catch (Exception)
            {
                ret = false;
            }
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel , (byte)(group_index + 1) } , (byte)ch_no , (byte)cmd_type  , (byte)save_byte}, ret_data);

            if (ret)
            {
                // Only an empty reply counts as accepted and clears TextValue; any other reply
                // keeps the entry.
                if (ret_data.Count == 0)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            return ret;
        }
        /// <summary>
        /// Input must start with "0x" or "0X". The rest must parse as one hex byte, otherwise
        /// this returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            if ((TextValue.Contains("0x") || TextValue.Contains("0X")))
            {
                // Substring(2) drops the first two characters whatever they are, so "0x1F" leaves
                // "1F", which is 31.
                string value_string = this.TextValue.Substring(2);
                byte value_byte;
                try
                {
                    // A value above 0xFF, such as "0x1FF", throws OverflowException here.
                    value_byte = Convert.ToByte(value_string, 16);
                }
                catch (Exception)
                {
                    return false;
                }
                if (value_byte >= 0x00 && value_byte <= 0xFF)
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
        /// No post-processing is done; this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
