/*
 * Shows and edits one byte per slot whose bit n is bit 5 of the second response byte returned for
 * channel 16+n. A refresh reads channels 16 to 23 one at a time with Cmd2_75 and packs the
 * extracted bits into Text as two hex digits. A save first checks that TextValue is a 0x-prefixed
 * hex byte. It then reads each channel's current bytes, replaces only bit 5, and writes them back
 * with Cmd2_74. Of the overrides, only the four slot update and save methods do device work; the
 * master and module-slave ones return false, and the TCP ones pass their flag through.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Quabelix.Props;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_16_23OutputStateforFieldbusIdle : TreeDetailParaItem
    {
        /// <summary>
        /// collection title
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                // The title lists channels high to low, which matches the displayed byte: channel
                // 23 is the most significant bit and channel 16 the least.
                return "Ch23-16:OUTPUT State for Fieldbus Idle(0xXX)";
            }
        }

        /// <summary>
        /// A whole-master refresh is not handled by this item, so it reports false whatever flag it
        /// receives.
        /// </summary>
        protected override bool _updateMaster(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// Reads from the device only when the caller's flag is already true. A failure earlier in
        /// the caller's chain therefore skips the reads and is passed on as false.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret = false)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// Passes the flag through without reading, so a TCP slot refresh leaves Text and TextValue
        /// as they were.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// Master-level and module-slave saves are not handled by this item; both report false.
        /// </summary>
        protected override bool _saveMaster(bool ret = false)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// Validation runs before any write. _dosaveslot parses TextValue without a try block, so
        /// it must only see text that _checkinput has already parsed as one hex byte. An invalid
        /// entry returns false with nothing sent.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret = false)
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

        /// <summary>
        /// Uses the same validate-then-write sequence and the same commands as the master-slot
        /// save.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret = false)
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

        /// <summary>
        /// Both TCP save overrides pass the flag through without writing anything.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// A module-slave slot refresh runs the same eight channel reads as the master slot.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret = false)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }
        private bool _doupdateslot()
        {
            // Both display fields are cleared first, so a failed read leaves blanks rather than
            // the previous value.
            this.Text = "";
            this.TextValue = "";
            Cmd2_75 aCmd2_75 = new Cmd2_75();
            bool cRet = true;
            //参数定义
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            // Channel and slot are unboxed from Content as int. A Content holding any other type
            // throws InvalidCastException here.
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;

            // Holds one 0/1 entry per channel in read order: index 0 is channel 16 and index 7 is
            // channel 23.
            List<int> lstbits = new List<int>();
            lstbits.Clear();
            //设置参数 取得返回
            for (int i = 16; i < 24; i++)
            {
                // Once a read fails, cRet stays false and the remaining channels are not queried.
                if (cRet)
                {


                    List<object> lstRet1_2 = new List<object>();
                    lstRet1_2.Clear();


                    cRet = aCmd2_75._DoCmd(cRet,
                        new List<object> { slave_channel, slave_tslot, i },
                        lstRet1_2);

                    if (cRet)
                    {
                        // A response with fewer than three elements adds no bit. lstbits then ends
                        // up shorter than eight and the display shows "--".
                        if (lstRet1_2.Count >= 3)
                        {
                            // Masks bit 5 and shifts it down to 0 or 1. For example, 0x3A masks to
                            // 0x20 and shifts to 1.
                            int inc2_3 = ((byte)lstRet1_2[1] & Convert.ToByte("00100000", 2)) >> 5;
                            lstbits.Add(inc2_3);
                        }
                    }

                }
            }

            //1、判断数值正确性
            //2、解析数值
            //3、显示
            if (cRet)
            {
                this.Text = "";


                // Fewer than eight bits means at least one channel answered short, so no partial
                // byte is shown.
                if (lstbits.Count >= 8)
                {
                    // Each bit is weighted by its position. For example, bits 1,0,1,0,0,0,0,0 for
                    // channels 16 to 23 give 1+4 = 5, shown as 0x05. The sum is at most 255, so
                    // the byte cast cannot wrap.
                    byte s1 = ((byte)(lstbits[7] * (byte)Math.Pow(2, 7) +
                                      lstbits[6] * (byte)Math.Pow(2, 6) +
                                      lstbits[5] * (byte)Math.Pow(2, 5) +
                                      lstbits[4] * (byte)Math.Pow(2, 4) +
                                      lstbits[3] * (byte)Math.Pow(2, 3) +
                                      lstbits[2] * (byte)Math.Pow(2, 2) +
                                      lstbits[1] * (byte)Math.Pow(2, 1) +
                                      lstbits[0] * (byte)Math.Pow(2, 0)));

                    this.Text = "0x" + s1.ToString("X2");
                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                // After a failed read, Text stays empty and false goes back to the update
                // override.
                this.Text = "";
            }

            return cRet;
        }

        /// <summary>
        /// Reads the whole byte in one TcpPara03_R_1byte request instead of eight channel reads.
        /// The channel and a one-based slot (slave_tslot + 1) are sent as bytes, together with the
        /// fixed parameter code and type.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara03_R_1byte aCmd2_81 = new TcpPara03_R_1byte();
            bool cRet = true;

            //参数定义
            List<object> lstRet = new List<object>();
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;

            byte parancode = 0x08;
            byte ptype = (byte)0;



                //设置参数
                cRet = aCmd2_81._DoCmd(cRet, 
                    new List<object> { new byte[] { (byte)slave_channel, 
                                                    (byte)(slave_tslot + 1) }, 
                                       parancode, 
                                       ptype }, 
                    lstRet);

                if (cRet)
                {
                    // Only the first returned element is shown as hex. An empty response leaves
                    // Text blank while still returning true.
                    if (lstRet.Count >= 1)
                    {
                            byte value = (byte)lstRet[0];

                            this.Text = "0x" + value.ToString("X2");

                    }
                }



            return cRet;
        }

        private bool _dosaveslot()
        {

            bool cRet = true;
            //参数定义
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;

            string cBuf = "";
            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                // The prefix is assumed to be the first two characters, which are dropped; "0x05"
                // becomes "05" and parses to 5.
                cBuf = this.TextValue.Substring(2);
            }

            byte selval = Convert.ToByte(cBuf, 16);

            if (selval >= 0 && selval <= byte.MaxValue)
            {
                // Splits the byte into eight 0/1 values, with val_bit[k] destined for channel
                // 16+k. For 0x05, val_bit[0] and val_bit[2] are 1 and the rest are 0.
                byte[] val_bit = new byte[8];
                val_bit[0] = (byte)(selval & 0x01);
                val_bit[1] = (byte)((selval & 0x02) >> 1);
                val_bit[2] = (byte)((selval & 0x04) >> 2);
                val_bit[3] = (byte)((selval & 0x08) >> 3);
                val_bit[4] = (byte)((selval & 0x10) >> 4);
                val_bit[5] = (byte)((selval & 0x20) >> 5);
                val_bit[6] = (byte)((selval & 0x40) >> 6);
                val_bit[7] = (byte)((selval & 0x80) >> 7);


                Cmd2_75 aCmd2_75 = new Cmd2_75();

                //修改Ch16-23 25比特内容
                Cmd2_74 aCmd2_74 = new Cmd2_74();

                // Each channel is read before it is written, so the write can carry that channel's
                // other bits unchanged; only bit 5 of the second byte changes.
                for (int i = 16; i < 24; i++)
                {
                    List<object> lstRet1_2 = new List<object>();
                    lstRet1_2.Clear();


                    cRet = aCmd2_75._DoCmd(cRet,
                        new List<object> { slave_channel, slave_tslot, i },
                        lstRet1_2);


                    if (cRet)
                    {
                        if (lstRet1_2.Count >= 3)
                        {
                            // Masking with 0xDF clears bit 5, and the shifted value sets it again
                            // when needed. For example, 0x3F becomes 0x1F, then 0x3F for a 1 or
                            // stays 0x1F for a 0. Because bit 5 is already clear, the addition
                            // cannot carry into other bits.
                            byte inc2_1 = (byte)((byte)lstRet1_2[1] & 0xDF);
                            byte inc2_2 = (byte)(inc2_1 + (byte)(val_bit[i - 16] << 5));
                            // The third response byte is written back exactly as it was read.
                            byte inc2_3 = (byte)lstRet1_2[2];

                            List<object> lstRetx2_74 = new List<object>();
                            lstRetx2_74.Clear();

                            // The write takes the same channel, slot and index as the read,
                            // followed by the two rebuilt bytes.
                            cRet = aCmd2_74._DoCmd(cRet,
                                new List<object> { slave_channel, slave_tslot, i, inc2_2, inc2_3 },
                                lstRetx2_74);

                            if (cRet)
                            {
                                if (lstRetx2_74.Count >= 0)
                                {
                                    // TextValue is cleared after a successful write. Later passes
                                    // do not need it because val_bit was computed before the loop.
                                    this.TextValue = "";
                                }
                                else
                                {
                                    this.TextValue = this.TextValue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed read clears Text but keeps the entered TextValue.
                        this.Text = "";
                        this.TextValue = this.TextValue;
                    }

                }
            }
            else
            {
                cRet = false;
            }

            return cRet;

        }

        /// <summary>
        /// Writes the entered byte in one TcpPara03_W_1byte request, addressed like the TCP read
        /// with a one-based slot. It clears TextValue when the response list is empty.
        /// </summary>
        private bool _dosaveslottcp()
        {

            TcpPara03_W_1byte aCmd2_81 = new TcpPara03_W_1byte();
            bool cRet = true;
            //参数定义
            List<object> lstRet = new List<object>();
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;

            byte parancode = 0x08;
            byte ptype = (byte)0;

            string sref = "";
            // Only a lowercase "0x" prefix is recognised here; anything else sets cRet to false
            // before the command.
            if (this.TextValue.Contains("0x"))
            {
                sref = this.TextValue.Substring(2);
            }
            else
            {
                cRet = false;
            }

            byte Ref = Convert.ToByte(sref, 16);

            //设置参数
            cRet = aCmd2_81._DoCmd(cRet, 
                new List<object>{ new byte[] { (byte)slave_channel, 
                                               (byte)(slave_tslot + 1) }, 
                                  parancode, 
                                  ptype, 
                                  Ref }, 
                lstRet);

            if (cRet)
            {
                if (lstRet.Count == 0)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            return cRet;
        }

        /// <summary>
        /// Returns false when there is no prefix, or when the text is not hex or is longer than
        /// one byte.
        /// </summary>
        private bool _checkinput()
        {
            bool bRet = false;
            if (this.TextValue.Contains("0x") || this.TextValue.Contains("0X"))
            {
                // Hex parsing ignores letter case, so "0x7f" passes as 0x7F. "0x1FF" overflows a
                // byte and "0xG1" is not hex; the exceptions from both are caught and give false.
                string buf = this.TextValue.Substring(2);
                try
                {
                    byte bufbyte = Convert.ToByte(buf, 16);
                    if (bufbyte >= 0 && bufbyte <= byte.MaxValue)
                    {
                        bRet = true;
                    }
                }
                catch (Exception)
                {
                    bRet = false;
                }
            }
            else
            {
            }

            return bRet;
        }

        /// <summary>
        /// No follow-up step is needed after a refresh, so this reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {

            bool bRet = true;

            return bRet;
        }
    }
}
