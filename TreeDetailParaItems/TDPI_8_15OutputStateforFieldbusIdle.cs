/*
 * Reads and writes one bit per channel for channels 8 to 15 of the selected slot, and shows the
 * eight bits as a single hex byte such as "0x05". The AddCommand path queries every channel on its
 * own with Cmd2_75, takes bit 5 of reply item 1, and writes back through Cmd2_74. The TCP path
 * reads or writes the whole byte in one TcpPara03 request. Text holds the value read for display,
 * while TextValue holds the user's entry and is cleared after a write succeeds. Each override only
 * does work when the incoming ret flag is true.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Quabelix.Props;
using Quabelix.TCPParameterComand;
using System;
using System.Windows;

//                                                   Output State for Fieldbus Idle
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_8_15OutputStateforFieldbusIdle : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch15-8:OUTPUT State for Fieldbus Idle(0xXX)";
            }
        }
        /// <summary>
        /// The non-slot master and MSlave paths, for both update and save, return false outright,
        /// so this item is only handled at slot level.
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
        /// Slot master TCP update and save neither read nor write; they hand back the incoming ret
        /// unchanged.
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
        /// _checkinput has to run first because _dosaveslot converts TextValue with Convert.ToByte
        /// and catches nothing, so a bad entry would throw instead of returning false.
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
            }
            return ret;
        }
        /// <summary>
        /// No _checkinput call here, because _dosaveslottcp checks the prefix itself and parses
        /// with TryParse.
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
        /// Sends one Cmd2_75 query per channel from 8 to 15, keeps bit 5 of reply item 1 as 0 or 1,
        /// then packs the results with channel 8 as bit 0 and channel 15 as bit 7.
        /// </summary>
        bool _doupdateslot()
        {
            //                    Act                          2_75 : 8_15 out Current Fieldbus Idle
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_75 cmd_2_75 = new AddCommand.Cmd2_75();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            List<int> ch_status = new List<int>();
            ch_status.Clear();
            for (var ch_index = 8; ch_index < 16; ch_index++)
            {
                // Once a query fails, no further channels are queried and the display ends up
                // empty.
                if (ret)
                {
                    List<object> recvdata = new List<object>();
                    recvdata.Clear();
                    ret = cmd_2_75._DoCmd(ret,
                        new List<object>() { channel, slot_index, ch_index }, recvdata);
                    if (ret)
                    {
                        // A reply with fewer than three items adds no entry, so fewer than eight
                        // statuses are collected and "--" is shown.
                        if (recvdata.Count >= 3)
                        {
                            ch_status.Add(((byte)recvdata[1] & Convert.ToByte("00100000", 2))>>5);    //  OUT STATE status
                        }
                    }
                }
            }
            if (ret)
            {
                Text = "";
                if (ch_status.Count >= 8)
                {
                    // Example: channels 8 and 10 report 1 and the rest report 0, giving 1 + (1 <<
                    // 2) = 5 and the text "0x05".
                    byte obj = (byte)(ch_status[0] + (ch_status[1] << 1) + (ch_status[2] << 2) + (ch_status[3] << 3) + (ch_status[4] << 4) + (ch_status[5] << 5) + (ch_status[6] << 6) + (ch_status[7] << 7));

                    Text = "0x" + obj.ToString("X2");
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
        /// One TCP read with para1 8 and para2 0 returns the whole channel 8 to 15 byte in reply
        /// item 0; an empty reply leaves Text as "".
        /// </summary>
        bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_1byte cmd_tcp = new TcpPara03_R_1byte();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            byte para1 = 8;
            byte para2 = 0;
            ret = cmd_tcp._DoCmd(ret,
                new List<object>() { new byte[] { (byte)channel, (byte)(slot_index + 1) }, para1, para2 },
                recvdata);
            if (ret)
            {
                if (recvdata.Count >= 1)
                {
                    byte data = (byte)recvdata[0];
                    Text = "0x" + data.ToString("X2");
                }
            }

            return ret;
        }

        /// <summary>
        /// Read-modify-write for each channel: reads the current reply byte with Cmd2_75, replaces
        /// only bit 5 with the matching bit of the entered byte, and sends it back with Cmd2_74.
        /// </summary>
        bool _dosaveslot()
        {
            //                Act                          2_74 : 8_15 outProperty Setting
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;

            string data_string = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                data_string = TextValue.Substring(2);
            }
            // The "0x" or "0X" prefix is stripped before the hex conversion, which relies on
            // _checkinput having already accepted TextValue.
            byte data_t = Convert.ToByte(data_string, 16);


            if (data_t >= 0 && data_t <= 0xff)
            {

                // Example: entering 0xA5 (1010 0101) sets data_byte[0], [2], [5] and [7], so
                // channels 8, 10, 13 and 15 get a 1.
                byte[] data_byte = new byte[8];

                data_byte[0] = (byte)((data_t&0x01));
                data_byte[1] = (byte)((data_t & 0x02)>>1);
                data_byte[2] = (byte)((data_t & 0x04) >> 2);
                data_byte[3] = (byte)((data_t & 0x08) >> 3);
                data_byte[4] = (byte)((data_t & 0x10) >> 4);
                data_byte[5] = (byte)((data_t & 0x20) >> 5);
                data_byte[6] = (byte)((data_t & 0x40) >> 6);
                data_byte[7] = (byte)((data_t & 0x80) >> 7);

                AddCommand.Cmd2_75 cmd_2_75 = new AddCommand.Cmd2_75();
                AddCommand.Cmd2_74 cmd_2_74 = new AddCommand.Cmd2_74();
                for (int ch_index = 8; ch_index < 16; ch_index++)
                {
                    List<object> recvdata = new List<object>();
                    recvdata.Clear();
                    // Reading before writing keeps the other seven bits of the channel byte, and
                    // it also supplies reply item 2, which is sent back unchanged as BackType.
                    ret = cmd_2_75._DoCmd(ret,
                    new List<object> { channel, slot_index, ch_index }, recvdata);
                    if (ret)
                    {
                        if (recvdata.Count >= 3)
                        {
                            // Example: if the reply byte is 0x0F and channel 13 gets 1, then 0x0F
                            // & 0xDF = 0x0F, and adding 1 << 5 gives 0x2F.
                            byte bit = (byte)((byte)recvdata[1] & 0xDF);    //  0xDF=1101 1111
                            byte real_bit = (byte)(bit + (byte)(data_byte[ch_index - 8] << 5));
                            byte BackType = (byte)recvdata[2];
                            List<object> recvdata2 = new List<object>();
                            recvdata2.Clear();
                            ret = cmd_2_74._DoCmd(ret,
                                new List<object>
                                {
                                    channel, slot_index, ch_index, real_bit,BackType
                                },
                           recvdata2);
                            if (ret && recvdata2.Count >= 0)
                            {
                                // TextValue can be cleared here after the first channel because
                                // every later channel takes its bit from data_byte, which was
                                // filled before the loop.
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
                        // A failed read clears the displayed Text but keeps the user's entry in
                        // TextValue.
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
        /// Writes the whole channel 8 to 15 byte in one TCP request; a missing lowercase "0x"
        /// prefix or text that is not a hex byte marks the request as failed.
        /// </summary>
        bool _dosaveslottcp()
        {
            TcpPara03_W_1byte cmd_tcp = new TcpPara03_W_1byte();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int ch_index = 8;    //总通道号8
            byte ble_para = 0;        //固定为0
            string data_string = "";
            if (TextValue.Contains("0x"))
            {
                data_string = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            byte data = 0;
            if (ret)
            {
                ret = Byte.TryParse(data_string, System.Globalization.NumberStyles.AllowHexSpecifier, null, out data);
            }




            // The parse result goes into _DoCmd as its first argument rather than skipping the
            // call. The payload is the channel and one-based slot pair, channel index 8, a fixed
            // 0, and the parsed byte.
            ret = cmd_tcp._DoCmd(ret,
                new List<object>()
                                {
                                    new byte[]{(byte)channel, (byte)(slot_index+1)},
                                    (byte)ch_index, ble_para,
                                    (byte)data
                                },
                recvdata);
            if (ret)
            {
                // An empty reply counts as a completed write and clears the entry.
                if (recvdata.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns true only for an entry that starts with "0x" or "0X" and whose rest
        /// Convert.ToByte accepts in base 16. For example, "0x1F" passes, "0x100" raises
        /// OverflowException and fails, and "1F" fails without being parsed.
        /// </summary>
        bool _checkinput()
        {
            bool ret = false;
            if(TextValue.Contains("0x")|| TextValue.Contains("0X"))
            {
                string temp = TextValue.Substring(2);
                try
                {
                    byte data = Convert.ToByte(temp, 16);
                    if(data>=0 &&data <= 0xff)
                    {
                        ret = true;
                    }
                }
                catch (FormatException)
                {
                    ret = false;
                }
                catch (OverflowException)
                {
                    ret = false;
                }
                catch (ArgumentException)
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
        /// Nothing to do after an update, so it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    } 
    
}
