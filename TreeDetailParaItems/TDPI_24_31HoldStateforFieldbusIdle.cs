/*
 * Reads and writes one bit per channel, bit 1 of the third reply item, for channels 24 through 31
 * of a slot, and shows the eight bits as one hex byte. Bit 0 of the byte is channel 24 and bit 7
 * is channel 31. An update clears Text and TextValue, and _doupdateslot then sends one Cmd2_83
 * read per channel and packs the bits into Text. A slot-mslave save checks the entered TextValue
 * with _checkinput first. _dosaveslot then reads each channel with Cmd2_83 and writes it back with
 * Cmd2_78, changing only that bit. The non-slot paths return false, and the TCP overrides hand ret
 * back without acting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24_31HoldStateforFieldbusIdle : TreeDetailParaItem
    {
        /// <summary>
        /// Display name. The digits of the hex byte, read left to right, cover channels 31 down to
        /// 24.
        /// </summary>
        public override string Collection_Name { get { return "Ch31-24:Hold State for Fieldbus Idle(0xXX)"; } }

        #region update

        /// <summary>
        /// A non-slot master update always returns false, whatever ret comes in.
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
        /// A slot-master save writes nothing and returns ret unchanged.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret) {}
            return ret;
        }
        /// <summary>
        /// Input is checked before _dosaveslot, whose Convert.ToByte parse would otherwise receive
        /// unchecked text.
        /// </summary>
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
        /// Example: if only channels 24 and 27 have the bit set, st is [1,0,0,1,0,0,0,0], data is 1
        /// + 8 = 9, and Text becomes "0x09".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_83 cmd = new Cmd2_83();
            bool ret = true;
            int ch = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slotindex = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);
            List<int> st = new List<int>(); st.Clear();
            for (int i = 24; i < 32; i++)
            {
                // After a failed read, no later channel is queried and Text ends as "".
                if (ret)
                {
                    List<object> retlist = new List<object>(); retlist.Clear();
                    ret = cmd._DoCmd(ret, new List<object>() { ch, slotindex, i }, retlist);
                    if (ret)
                    {
                        // A reply with fewer than three items adds no entry, so st falls short of
                        // eight and Text shows "--" instead of a byte with misplaced bits.
                        if (retlist.Count >= 3)
                        {
                            st.Add(((byte)retlist[2] & Convert.ToByte("00000010", 2)) >> 1);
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
        /// One TcpPara02_R call reads the whole byte. The slot number sent is slotindex+1, and the
        /// first reply item is shown as "0xNN".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara02_R cmd = new TcpPara02_R();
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
        /// item[n] holds the entered bit for channel 24+n. Each channel is read and then rewritten,
        /// so its other stored bits survive the save.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int ch = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slotindex = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);

            string v = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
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

                Cmd2_83 cmd2_83 = new Cmd2_83();
                Cmd2_78 cmd2_78 = new Cmd2_78();
                for (int i = 24; i < 32; i++)
                {
                    // No outer ret check guards this read. The current ret is handed to _DoCmd,
                    // and the method returns whatever the last command in the chain returned.
                    List<object> retlist = new List<object>(); retlist.Clear();
                    ret = cmd2_83._DoCmd(ret, new List<object>() { ch, slotindex, i }, retlist);
                    if (ret)
                    {
                        if (retlist.Count >= 3)
                        {
                            //D1:Fieldbus idle hold
                            byte readd1 = (byte)((byte)retlist[2] & 0xFD);
                            // & 0xFD clears bit 1, and the new bit is added back at that position.
                            // Example: for entry 0x05, channel 24 (item 1) reading 0x07 stays
                            // 0x07, and channel 25 (item 0) reading 0x07 is written as 0x05.
                            byte readd2 = (byte)(readd1 + (byte)(item[i - 24] << 1));
                            List<object> retlist2 = new List<object>(); retlist2.Clear();
                            // Reply item 1 goes back exactly as it was read. Only the second data
                            // byte carries the change.
                            ret = cmd2_78._DoCmd(ret, new List<object>() { ch, slotindex, i, (byte)retlist[1], readd2 }, retlist2);
                            if (ret && retlist2.Count >= 0) { TextValue = ""; }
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
        /// One TcpPara02_W call writes the whole byte. This method looks only for a lowercase "0x",
        /// and a missing prefix sets ret to false before the call receives it.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara02_W cmd = new TcpPara02_W();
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
                // Only an empty reply list clears the entered text.
                if (retlist.Count == 0) { TextValue = ""; }
                else { TextValue = TextValue; }
            }
            return ret;
        }
        /// <summary>
        /// Accepts only text with a "0x" or "0X" prefix. Text that cannot be parsed as one hex
        /// byte returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string v = TextValue.Substring(2);
                byte vv;
                // "0x1F" leaves "1F", which parses to 31. "0x100" leaves "100", which is too big
                // for a byte, so TryParse returns false. InvariantCulture keeps the parse the same
                // under any locale.
                if (byte.TryParse(v, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out vv) && vv >= 0x00 && vv <= 0xFF)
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
        /// No follow-up work runs after an update, and it always succeeds.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
