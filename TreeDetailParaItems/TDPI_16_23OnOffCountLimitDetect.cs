/*
 * Shows and edits one byte for indexes 16 through 23 of the selected channel and slot: each bit is
 * the flag kept in bit 4 of the second value Cmd2_83 returns for that index. A read calls Cmd2_83
 * once per index and packs index 16 into bit 0 up to index 23 into bit 7, shown in Text as "0xNN".
 * A save checks TextValue with _checkinput and then, per index, re-reads both bytes, replaces bit
 * 4 of the first byte and writes both back with Cmd2_78. Of the save overrides, only
 * _saveSlotMSlave sends a write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_16_23OnOffCountLimitDetect : TreeDetailParaItem
    {
        /// <summary>
        /// Label for this item; the "(0xXX)" suffix matches the hex form used for Text and
        /// TextValue.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch23-16:ON/OFF Counter Limit Detection(0xXX)";
            }
        }
        /// <summary>
        /// Not handled at master level: returns false whatever ret is.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Reads only when the incoming ret is true, so an earlier failure is passed on without
        /// sending any command.
        /// </summary>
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
        /// Returns the incoming ret unchanged and issues no command.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret == true)
            {

            }

            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret == true)
            {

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
        /// Returns the incoming ret unchanged: in master slot mode nothing is checked or written.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret == true)
            {
                
            }

            return ret;
        }
        /// <summary>
        /// _checkinput must accept TextValue before _dosaveslot runs, so badly formed text never
        /// reaches the device.
        /// </summary>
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
            if (ret == true)
            {

            }

            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret == true)
            {

            }

            return ret;
        }
        /// <summary>
        /// Same read path as _updateSlotMaster.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret == true)
            {
                ret = _doupdateslot();
            }

            return ret;
        }
        
        /// <summary>
        /// Builds the shown byte from eight separate reads, one per index, and returns false if any
        /// read fails.
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are emptied first, so a failed read leaves Text blank instead of showing
            // an old value.
            this.Text = "";
            this.TextValue = "";


            Cmd2_83 cmd_83 = new Cmd2_83();
            bool bret = true;

            int ch = (int)(this.TDIInfo_List.Channel.Content);
            int sloti = (int)(this.TDIInfo_List.SlotIndex.Content);

            List<int> state_list = new List<int>();
            state_list.Clear();

            // Indexes 16 to 23 land at list positions 0 to 7. After bret turns false, the
            // remaining iterations send nothing.
            for (int idx = 16; idx < 24; idx++)
            {
                if (bret == true)
                {
                    List<object> ret_out = new List<object>();
                    ret_out.Clear();
                    bret = cmd_83._DoCmd(bret, new List<object> { ch, sloti, idx }, ret_out);
                    if (bret == true)
                    {
                        // A reply still needs three values even though only the second is read
                        // here; a shorter reply adds nothing and leads to "--" below.
                        if (ret_out.Count >= 3)
                        {
                            // Mask 0b00010000 (16) keeps bit 4 of the second reply value, and the
                            // shift turns it into 0 or 1; for example, 0x1A & 0x10 = 0x10, and
                            // 0x10 >> 4 = 1.
                            state_list.Add((((byte)ret_out[1] & Convert.ToByte("00010000", 2)) >> 4));
                        }
                    }
                }
            }

            if (bret == true)
            {
                this.Text = "";
                if (state_list.Count >= 8)
                {
                    // List position n becomes bit n: if indexes 16 through 19 report 1 and the
                    // rest 0, the sum is 1 + 2 + 4 + 8 = 15 and Text becomes "0x0F".
                    byte hold_state = (byte)(state_list[0] +
                                             (state_list[1] << 1) +
                                             (state_list[2] << 2) +
                                             (state_list[3] << 3) +
                                             (state_list[4] << 4) +
                                             (state_list[5] << 5) +
                                             (state_list[6] << 6) +
                                             (state_list[7] << 7));
                    this.Text = "0x" + hold_state.ToString("X2");

                }
                else
                {
                    // All reads succeeded but a reply was too short, so no complete byte can be
                    // formed.
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }

            return bret;
        }

        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";


            TcpPara07_R_1byte cmd_xx_r = new TcpPara07_R_1byte();
            bool ret = true;

            List<object> ret_out = new List<object>();
            int ch = (int)(this.TDIInfo_List.Channel.Content);
            int sloti = (int)(this.TDIInfo_List.SlotIndex.Content);
            byte _byte_1 = 0x08;
            byte _byte_2 = 0x00;

            ret = cmd_xx_r._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(sloti + 1) }, _byte_1, _byte_2 }, ret_out);
            if (ret == true)
            {
                
                if (ret_out.Count >= 1)
                {
                    byte out1 = (byte)ret_out[0];

                    this.Text = "0x" + out1.ToString("X2");
                }
            }

            
            return ret;
        }
            
        /// <summary>
        /// Writes the typed byte one bit per index while sending back every other bit the device
        /// reported for that index.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;

            int ch = (int)(this.TDIInfo_List.Channel.Content);
            int sloti = (int)(this.TDIInfo_List.SlotIndex.Content);
            string new_text = "";
            // _saveSlotMSlave runs _checkinput first, so the prefix is present and Substring(2)
            // leaves only the hex digits.
            if ((this.TextValue.Contains("0x") == true) || (this.TextValue.Contains("0X") == true))
            {
                new_text = this.TextValue.Substring(2);
            }
            byte new_hold_state = Convert.ToByte(new_text, 16);
            if ((new_hold_state >= 0x00) && (new_hold_state <= 0xFF))
            {
                // bit_list[n] holds bit n of the typed value and goes to index 16 + n. For
                // example, 0x81 sets positions 0 and 7, so indexes 16 and 23 get the flag and the
                // rest have it cleared.
                byte[] bit_list = new byte[8];
                bit_list[0] = (byte)((new_hold_state & 0x01) >> 0);
                bit_list[1] = (byte)((new_hold_state & 0x02) >> 1);
                bit_list[2] = (byte)((new_hold_state & 0x04) >> 2);
                bit_list[3] = (byte)((new_hold_state & 0x08) >> 3);
                bit_list[4] = (byte)((new_hold_state & 0x10) >> 4);
                bit_list[5] = (byte)((new_hold_state & 0x20) >> 5);
                bit_list[6] = (byte)((new_hold_state & 0x40) >> 6);
                bit_list[7] = (byte)((new_hold_state & 0x80) >> 7);


                Cmd2_83 cmd_83 = new Cmd2_83();
                Cmd2_78 cmd_78 = new Cmd2_78();


                // Each index gets a read-modify-write so that the other bits of both bytes go back
                // as read. ret is passed into every call, so after a failure later calls receive
                // false while the loop still runs all eight times.
                for (int i = 16; i < 24; i++)
                {
                    List<object> ret_out = new List<object>();
                    ret_out.Clear();
                    ret = cmd_83._DoCmd(ret, new List<object> { ch, sloti, i }, ret_out);
                    if (ret == true)
                    {
                        if (ret_out.Count >= 3)
                        {
                            // Unlike the hold-state items, the flag sits in the second reply
                            // value. 0xEF clears bit 4 only; for example, 0x35 becomes 0x25, and
                            // adding bit_list << 4 puts 0x10 back when the new bit is 1.
                            byte state_fieldbus_codition = (byte)((byte)ret_out[1] & 0xEF);
                            byte _1byte = (byte)(state_fieldbus_codition + (bit_list[i - 16] << 4));
                            // The third reply value is sent back unchanged so the write does not
                            // alter it.
                            byte _2byte = (byte)ret_out[2];
                            List<object> ret_out2 = new List<object>();
                            ret_out2.Clear();
                            // Cmd2_78 takes the same channel, slot and index as the read, followed
                            // by the two bytes to store.
                            ret = cmd_78._DoCmd(ret, new List<object> { ch, sloti, i, _1byte, _2byte }, ret_out2);
                            if ((ret == true) && (ret_out2.Count >= 0))
                            {
                                // A successful write empties TextValue.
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
                        // A failed read empties the shown Text; the loop carries on with ret
                        // false.
                        this.Text = "";
                        this.TextValue = this.TextValue;
                    }
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara07_W_1byte cmd_xx_w = new TcpPara07_W_1byte();
            bool ret = true;

            List<object> ret_out = new List<object>();
            int ch = (int)(this.TDIInfo_List.Channel.Content);
            int sloti = (int)(this.TDIInfo_List.SlotIndex.Content);
            byte _byte_1 = 0x08;
            byte _byte_2 = 0x00;
            string new_text = "";
            if (this.TextValue.Contains("0x") == true)
            {
                new_text = this.TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            byte new_hold_state = Convert.ToByte(new_text, 16);
            ret = cmd_xx_w._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(sloti + 1) }, (byte)_byte_1, (byte)_byte_2, (byte)new_hold_state }, ret_out);
            if (ret == true)
            {
                if (ret_out.Count == 0)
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
        /// Accepts text with an "0x" or "0X" prefix that parses as a byte. Other text returns
        /// false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if ((this.TextValue.Contains("0x") == true) || (this.TextValue.Contains("0X") == true))
            {
                string new_text = this.TextValue.Substring(2);
                try
                {
                    // Convert.ToByte throws on non-hex digits or on values above 0xFF, such as
                    // "0x1FF", and the catch turns either case into false.
                    byte new_hold_state = Convert.ToByte(new_text, 16);
                    if ((new_hold_state >= 0x00) && (new_hold_state <= 0xFF))
                    {
                        ret = true;
                    }
                }
                catch (Exception)
                {
                    ret = false;
                }
            }
            else
            {
                
            }
            return ret;
        }

        /// <summary>
        /// No step after an update; returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

    }
}
