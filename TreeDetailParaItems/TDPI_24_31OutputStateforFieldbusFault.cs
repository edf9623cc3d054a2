/*
 * Reads and writes bit 6 of the second reply item for channels 24 through 31 of a slot, and shows
 * them as one hex byte with channel 24 in bit 0 and channel 31 in bit 7. Reads use Cmd2_75 once
 * per channel. Writes go through Cmd2_74 after a fresh Cmd2_75 read of the same channel, so both
 * data bytes are sent back with only bit 6 changed. The slot-master and slot-mslave saves both run
 * _checkinput on TextValue and then _dosaveslot. The non-slot overrides return false, and the TCP
 * overrides pass ret through without acting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24_31OutputStateforFieldbusFault : TreeDetailParaItem
    {
        /// <summary>
        /// Reading the hex digits left to right covers channels 31 down to 24.
        /// </summary>
        public override string Collection_Name { get { return "Ch31-24:OUTPUT State for Fieldbus Fault(0xXX)"; } }

        #region update

        /// <summary>
        /// A non-slot master update is unsupported and returns false.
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
        /// Both slot save paths share the same check-then-write sequence, so a change to one
        /// usually belongs in the other.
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
        /// Example: if only channel 30 has bit 6 set, st[6] is 1, data is 1 &lt;&lt; 6 = 64, and
        /// Text becomes "0x40".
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
                // The first failed read stops further queries, and the method leaves Text as "".
                if (ret)
                {
                    List<object> retlist = new List<object>(); retlist.Clear();
                    ret = cmd._DoCmd(ret, new List<object>() { ch, slotindex, i }, retlist);
                    if (ret)
                    {
                        // Short replies are skipped, so any missing channel turns the displayed
                        // value into "--".
                        if (retlist.Count >= 3)
                        {
                            st.Add(((byte)retlist[1] & Convert.ToByte("01000000", 2)) >> 6);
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
        /// Reads all eight bits at once with TcpPara01_R, sending slotindex+1 as the slot number,
        /// and displays the first reply item as "0xNN".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara01_R cmd = new TcpPara01_R();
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
        /// Channel 24+n receives bit n of the entry. Each channel is read and written back in turn,
        /// so its stored bits other than bit 6 survive.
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
            // Parses the text after the first two characters as hex. _checkinput has already
            // confirmed that this text fits in one byte.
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
                    // No outer ret check guards this read. The current ret goes into _DoCmd, and
                    // the final result is whatever the last command returned.
                    ret = cmd2_75._DoCmd(ret, new List<object>() { ch, slotindex, i }, retlist);
                    if (ret)
                    {
                        if (retlist.Count >= 3)
                        {
                            //D6:Output state for fieldbus fault
                            byte readd1 = (byte)((byte)((byte)retlist[1]) & 0xBF);
                            // & 0xBF clears bit 6, and item << 6 puts the new value there.
                            // Example: a stored 0x01 with item 1 becomes 0x01 then 0x41; a stored
                            // 0xC3 with item 0 becomes 0x83.
                            byte readd2 = (byte)(readd1 + (byte)(item[i - 24] << 6));
                            // Reply item 2 is returned as read, so the second data byte is
                            // preserved.
                            byte readd3 = (byte)retlist[2];
                            List<object> retlist2 = new List<object>(); retlist2.Clear();
                            ret = cmd2_74._DoCmd(ret, new List<object>() { ch, slotindex, i, readd2, readd3 }, retlist2);
                            // A write that reports success empties TextValue.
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
        /// Writes the byte with one TcpPara01_W call. Only a lowercase "0x" counts as a prefix
        /// here, and without it ret is false going into the call.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara01_W cmd = new TcpPara01_W();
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
                // An empty reply list clears the entered text; any returned items leave it in
                // place.
                if (retlist.Count == 0) { TextValue = ""; }
                else { TextValue = TextValue; }
            }
            return ret;
        }
        /// <summary>
        /// Returns true for any prefixed hex byte. Hex that cannot be parsed as one byte returns
        /// false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            ////D6:Output state for fieldbus fault
            if (TextValue.Contains("0x")|| TextValue.Contains("0X"))
            {
                string v = TextValue.Substring(2);
                byte vv;
                // AllowHexSpecifier takes hex digits without a prefix, which is why the prefix is
                // stripped first. "0xAB" yields 171, and "0x1AB" is too big for a byte and fails.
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
        /// No post-update step exists, and the method always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
