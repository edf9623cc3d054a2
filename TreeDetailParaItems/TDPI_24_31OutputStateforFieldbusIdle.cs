/*
 * Reads and writes bit 5 of the second reply item for channels 24 through 31 of a slot, and shows
 * the eight bits as one hex byte in which bit n belongs to channel 24+n. An update clears Text and
 * TextValue, then _doupdateslot runs eight Cmd2_75 reads and packs the bits into Text. Both slot
 * save paths validate TextValue with _checkinput, then _dosaveslot reads each channel with Cmd2_75
 * and writes it back through Cmd2_74 with only bit 5 replaced. The non-slot overrides return
 * false, and the TCP overrides hand ret back untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24_31OutputStateforFieldbusIdle : TreeDetailParaItem
    {
        /// <summary>
        /// Read left to right, the hex digits cover channels 31 down to 24.
        /// </summary>
        public override string Collection_Name { get { return "Ch31-24:OUTPUT State for Fieldbus Idle(0xXX)"; } }

        #region update

        /// <summary>
        /// Non-slot master updates are not handled here and always report false.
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

        protected override bool _updateMSlave(bool ret) { return false; }
        protected override bool _updateSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        protected override bool _updateSlotMSlaveTCP(bool ret) { if (ret) { } return ret; }

        #endregion

        #region save
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// The slot-master and slot-mslave saves are identical, and both rely on _checkinput
        /// running before the Convert.ToByte parse in _dosaveslot.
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
        protected override bool _saveSlotMasterTCP(bool ret) { if (ret) { } return ret; }
        protected override bool _saveSlotMSlaveTCP(bool ret) { if (ret) { } return ret; }
        #endregion

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Example: channels 25, 27, 29 and 31 set give st [0,1,0,1,0,1,0,1], data is 2 + 8 + 32 +
        /// 128 = 170, and Text becomes "0xAA".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_75 cmd = new Cmd2_75();
            bool ret = true;
            int ch = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slotindex = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);
            List<int> st = new List<int>(); st.Clear();
            for (int i = 24; i < 32; i++)
            {
                // A failed read ends the queries for the remaining channels, and Text is set to
                // "".
                if (ret)
                {
                    List<object> retlist = new List<object>(); retlist.Clear();
                    ret = cmd._DoCmd(ret, new List<object>() { ch, slotindex, i }, retlist);
                    if (ret)
                    {
                        // A reply under three items is ignored, so fewer than eight bits produce
                        // "--" rather than a byte with shifted bits.
                        if (retlist.Count >= 3)
                        {
                            st.Add(((byte)retlist[1] & Convert.ToByte("00100000", 2)) >> 5);
                        }
                    }
                }
            }
            if (ret)
            {
                Text = "";
                if (st.Count >= 8)
                {
                    byte data = (byte)(st[0] + (st[1] << 1) + (st[2] << 2) + (st[3] << 3) + (st[4] << 4) + (st[5] << 5) + (st[6] << 6) + (st[7] << 7));
                    Text = "0x" + data.ToString("X2");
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
        /// Reads the whole byte with one TcpPara03_R_1byte call, sending slotindex+1 as the slot
        /// number, and shows the first reply item.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_1byte cmd = new TcpPara03_R_1byte();
            bool ret = true;
            List<object> retlist = new List<object>();
            int ch = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slotindex = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);

            byte Str = 0x08;
            byte Reg = 0x00;
            ret = cmd._DoCmd(ret,
                new List<object>() { new[] {
            (byte)ch,//channel
            (byte)(slotindex+1),//slot no
            },
            Str,
            Reg  },
           retlist);
            if (ret)
            {
                if (retlist.Count >= 1)
                {
                    byte data = (byte)retlist[0];
                    Text = "0x" + data.ToString("X2");
                }
            }
            return ret;
        }
        /// <summary>
        /// item[n] holds the entered bit for channel 24+n. Each channel's bytes are read first, so
        /// a write leaves its other bits as they were.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int ch = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slotindex = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);

            string v = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                // Removes the first two characters as the prefix; the rest is parsed as base-16.
                v = TextValue.Substring(2);
            }
            byte vv = Convert.ToByte(v, 16);

            if (vv >= 0x00 && vv <= 0xFF)
            {
                byte[] item = new byte[8];
                item[0] = (byte)((vv) & 0x01);
                item[1] = (byte)((vv & 0x02) >> 1);
                item[2] = (byte)((vv & 0x04) >> 2);
                item[3] = (byte)((vv & 0x08) >> 3);
                item[4] = (byte)((vv & 0x10) >> 4);
                item[5] = (byte)((vv & 0x20) >> 5);
                item[6] = (byte)((vv & 0x40) >> 6);
                item[7] = (byte)((vv & 0x80) >> 7);

                Cmd2_75 cmd2_75 = new Cmd2_75();
                Cmd2_74 cmd2_74 = new Cmd2_74();
                for (int i = 24; i < 32; i++)
                {
                    List<object> retlist = new List<object>(); retlist.Clear();
                    // No outer ret guard applies here. ret is passed into each _DoCmd, and the
                    // method's result is that of the last command run.
                    ret = cmd2_75._DoCmd(ret, new List<object>() { ch, slotindex, i }, retlist);
                    if (ret)
                    {
                        if (retlist.Count >= 3)
                        {
                            //D5 : Output state for fieldbus idle
                            byte readd1 = (byte)((byte)((byte)retlist[1]) & 0xDF);
                            // & 0xDF clears bit 5, and item << 5 adds 0x20 when the bit is wanted.
                            // Example: a stored 0x60 becomes 0x40 with item 0 and stays 0x60 with
                            // item 1.
                            byte readd2 = (byte)(readd1 + (byte)(item[i - 24] << 5));
                            // Reply item 2 is sent back unchanged alongside the modified first
                            // byte.
                            byte readd3 = (byte)retlist[2];
                            List<object> retlist2 = new List<object>(); retlist2.Clear();
                            ret = cmd2_74._DoCmd(ret, new List<object>() { ch, slotindex, i, readd2, readd3 }, retlist2);
                            if (ret && retlist2.Count >= 0)
                            {
                                // TextValue is emptied after each write reported as successful.
                                TextValue = "";
                            }
                            else { TextValue = TextValue; }
                        }
                    }
                    else { Text = ""; TextValue = TextValue; }
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Writes the byte with one TcpPara03_W_1byte call. Only a lowercase "0x" is recognised,
        /// and otherwise ret is false when the call receives it.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara03_W_1byte cmd = new TcpPara03_W_1byte();
            bool ret = true;
            List<object> retlist = new List<object>();
            int ch = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slotindex = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);

            byte Str = 0x08;
            byte Reg = 0x00;

            string v = "";
            if (TextValue.Contains("0x"))
            {
                v = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            byte vv = Convert.ToByte(v, 16);
            ret = cmd._DoCmd(ret,
                new List<object>() { new[] {
            (byte)ch,//channel
            (byte)(slotindex+1),//slot no
            },
            (byte)Str,
            Reg,
            (byte)vv},
            retlist);
            if (ret)
            {
                // The entry is cleared only when the reply list is empty.
                if (retlist.Count == 0) { TextValue = ""; }
                else { TextValue = TextValue; }
            }
            return ret;
        }
        /// <summary>
        /// Returns true for any prefixed hex byte. Input that cannot be parsed returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string v = TextValue.Substring(2);
                try
                {
                    // Unlike the TryParse checks in the sibling items, this one parses with
                    // Convert.ToByte and turns the three caught exception types into false.
                    // Example: "0xZZ" raises FormatException, and "0x1FF" raises OverflowException
                    // because 511 exceeds a byte.
                    byte vv = Convert.ToByte(v, 16);
                    if (vv >= 0x00 && vv <= 0xFF)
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
        /// Nothing runs after an update; success is always reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
