/*
 * Shows and edits a two-bit value made from bit 1 of the items at indexes 0 and 1 on the selected
 * channel and slot. The slot update overrides call _doupdateslot. It fetches both items with
 * Cmd2_83 and packs their bit 1 into Text, from "0x00" to "0x03". The slot save overrides run
 * _checkinput and then _dosaveslot. That method clears bit 1 of each fetched byte, sets it from
 * bit 0 or bit 1 of the entered byte and sends it back with Cmd2_78. The non-slot overrides return
 * false and the TCP overrides hand their flag back; the TCP helpers use TcpPara00_R and
 * TcpPara00_W.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Controls;
using System.Windows.Forms;

using System.Windows;


namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7HoldStateforFieldbusIdleAYA : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch7-0:Hold State for Fieldbus Idle(0xXX)";
            }
        }

        /// <summary>
        /// Returns false whatever flag comes in, so a non-slot master update here reports failure
        /// every time.
        /// </summary>
        override protected bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads only when the incoming flag is true; otherwise the flag is handed back and nothing
        /// is sent.
        /// </summary>
        override protected bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        override protected bool _updateMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Hands the incoming flag straight back and sends no TCP command, so Text keeps whatever
        /// it held.
        /// </summary>
        override protected bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        override protected bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        /// <summary>
        /// The non-slot saves return false for any input.
        /// </summary>
        override protected bool _saveMaster(bool ret)
        {
            return false;
        }
        override protected bool _saveMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// _checkinput runs first because _dosaveslot parses TextValue with no error handling.
        /// Invalid text stops here with false.
        /// </summary>
        override protected bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if(ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }
        override protected bool _saveSlotMSlave(bool ret)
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
        override protected bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        override protected bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        override protected bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds Text from the device. Text and TextValue are cleared first, so a failed read
        /// leaves both empty.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int mslot = (int)TDIInfo_List.SlotIndex.Content;

            List<int> ls_Value = new List<int>();

            ls_Value.Clear();

            Quabelix.AddCommand.Cmd2_83 cmd2_83 = new Quabelix.AddCommand.Cmd2_83();
            // Indexes 0 and 1 map straight to bits 0 and 1 of the shown value. After a failure,
            // ret stays false and the next iteration is skipped.
            for (int i = 0; i < 2; i++)
            {
                if (ret)
                {
                    List<object> ls_ret = new List<object>();
                    ls_ret.Clear();

                    ret = cmd2_83._DoCmd( 
														ret, 
														new List<object> { channel, mslot, i },
														ls_ret);
                    if (ret)
                    {
                        // A short reply adds no entry, which leaves fewer than two values and
                        // shows "--".
                        if (ls_ret.Count >= 3)
                        {
                            // Mask 00000010 keeps bit 1 and the shift moves it to bit 0. A reply
                            // byte of 0x03 gives 1.
                            ls_Value.Add((((byte)ls_ret[2] & Convert.ToByte("00000010", 2)) >> 1));
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";

                // Entries 1,1 give 1 + 2 = 3, shown as "0x03".
                if (ls_Value.Count >= 2)
                {
                    byte _b = (byte)(
                                      ls_Value[0] + (ls_Value[1] << 1));

                    Text = "0x" + _b.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A failed command shows an empty Text instead of a partial value.
                Text = "";
            }

            return ret;
        }
        /// <summary>
        /// Reads one byte with TcpPara00_R, parameter id 0 and array index 0, sending the slot as
        /// SlotIndex + 1, so slot index 2 goes out as 3. The first reply item becomes Text as
        /// "0xNN".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara00_R cmd_r = new Quabelix.TCPParameterComand.TcpPara00_R();

            bool ret = true;

            List<object> ls_ret = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int mslot = (int)TDIInfo_List.SlotIndex.Content;

            byte paraid = 0x00;
            byte arrindex = 0x00;

            ret = cmd_r._DoCmd( 
                                     ret,
                                     new List<object>() 
									    { 
											new byte[] { (byte)channel, (byte)(mslot + 1) }, 
											paraid, 
											arrindex 
										},
									ls_ret);

            if (ret)
            {
                if (ls_ret.Count >= 1)
                {
                    byte _bvalue = (byte)ls_ret[0];

                    Text = "0x" + _bvalue.ToString("X2");
                }
            }

            return ret;
        }
        /// <summary>
        /// Writes bits 0 and 1 of the entered byte into bit 1 of items 0 and 1, keeping all other
        /// bits as fetched.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int mslot = (int)TDIInfo_List.SlotIndex.Content;

            string _text = "";
            // Substring(2) drops the prefix, so "0x01" leaves "01". Callers reach this method only
            // after _checkinput has accepted the text.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                _text = TextValue.Substring(2);
            }

            byte _bvalue = Convert.ToByte(_text, 16);

            if ((_bvalue >= 0) && (_bvalue <= 0xFF))
            {
                // Only the low two bits are used. "0x01" gives _value 1,0.
                byte[] _value = new byte[2];

                _value[0] = (byte)(_bvalue & 0x01);
                _value[1] = (byte)((_bvalue & 0x02) >> 1);

                Quabelix.AddCommand.Cmd2_83 cmd2_83 = new Quabelix.AddCommand.Cmd2_83();

                Quabelix.AddCommand.Cmd2_78 cmd2_78 = new Quabelix.AddCommand.Cmd2_78();


                // The loop index is also the _value index, so no offset is applied. The running
                // ret is handed into every call, and both indexes are visited.
                for (int i = 0; i < 2; i++)
                {
                    List<object> ls_ret1 = new List<object>();
                    ls_ret1.Clear();

                    ret = cmd2_83._DoCmd( 
															ret, 
															new List<object> { channel, mslot, i },
															ls_ret1);
                    if (ret)
                    {
                        if (ls_ret1.Count >= 3)
                        {
                            // Mask 11111101 (0xFD) clears bit 1 only. For "0x01", a fetched 0x00
                            // at index 0 becomes 0x02, and a fetched 0x02 at index 1 becomes 0x00.
                            byte _bOldValue = (byte)(((byte)ls_ret1[2]) & Convert.ToByte("11111101", 2));
                            // The second reply item is passed back unchanged in the write request.
                            byte _bRW = (byte)ls_ret1[1];
                            byte _bNew = (byte)(_bOldValue + (_value[i] << 1));

                            List<object> ls_ret2 = new List<object>();
                            ls_ret2.Clear();

                            ret = cmd2_78._DoCmd( 
																ret, 
																new List<object> { channel, mslot, i, _bRW, _bNew},
																ls_ret2);
                            // A successful write clears TextValue; otherwise the entered text
                            // stays.
                            if (ret && ls_ret2.Count >= 0)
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
                        // A failed fetch clears Text and leaves TextValue as it was entered.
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
        /// Writes one byte with TcpPara00_W, rw 0 and parameter id 0, to SlotIndex + 1. Only a
        /// lowercase "0x" prefix is recognised; without it, ret is set false before the call.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara00_W cmd_w = new Quabelix.TCPParameterComand.TcpPara00_W();

            bool ret = true;

            List<object> ls_ret = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int mslot = (int)TDIInfo_List.SlotIndex.Content;

            int rw = 0x00;
            byte paraid = 0x00;
            string _text = "";
            if (TextValue.Contains("0x"))
            {
                _text = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }

            byte _bIndex = Convert.ToByte(_text, 16);

            ret = cmd_w._DoCmd( 
                                    ret, 
                                    new List<object> { 
												new byte[] { (byte)channel, (byte)(mslot + 1) }, 
												(byte)rw, 
												paraid, 
												_bIndex},
									ls_ret);
            if(ret)
            {
                // An empty reply counts as success and clears TextValue; any reply items keep the
                // entered text.
                if (ls_ret.Count == 0)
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
        /// Accepts text starting with 0x or 0X followed by hex that fits a byte. Any other text
        /// returns false, including bad or missing hex after the prefix.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string _text = TextValue.Substring(2);

                // The range test sits inside the try, so ret becomes true only when parsing
                // succeeds. For example, "0x02" gives 2 and true, while "0xG1" throws
                // FormatException and leaves false.
                try
                {
                    byte _bTextValue = Convert.ToByte(_text, 16);

                    if ((_bTextValue >= 0x00) && (_bTextValue <= 0xFF))
                    {
                        ret = true;
                    }
                }
                catch (FormatException) { ret = false; }
                catch (OverflowException) { ret = false; }
                catch (ArgumentException) { ret = false; }
            }
            else
            {

            }
            return ret;
        }
        /// <summary>
        /// Returns true and does no further work after an update.
        /// </summary>
        override protected bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }

    }
}
