/*
 * Reads and writes the channel 2 lower limit of a slot device as a signed 16-bit number entered as
 * text. The slot update overrides call _doupdateslot, which sends Cmd2_35 and joins the second and
 * third returned bytes, high byte first, into an Int16 shown in Text. The slot save overrides run
 * _checkinput on TextValue first, and only then _dosaveslot. That method splits the value into a
 * high and a low byte and writes them with Cmd2_114. A write with a non-empty reply clears
 * TextValue, so the entry starts empty again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_2LowerLimitValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch2:Lower Limit Value(-32766-32767)"; }
        }

        /// <summary>
        /// There is no non-slot read for this item; false is returned whatever ret holds.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            //recv data from slave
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
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            //recv data from slave
            if (ret)
            {
                
            }
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            //recv data from slave
            if (ret)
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
        /// _checkinput gates the write, so Convert.ToInt16 in _dosaveslot only sees text that has
        /// already parsed. A rejected entry returns false without contacting the device.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            //down data to slave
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
            //down data to slave
            if (ret)
            {
               
            }
            return ret;
        }
        /// <summary>
        /// On this path only the input check runs, so with ret true its result is what is returned.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            //down data to slave
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    
                }
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            //recv data from slave
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Text and TextValue are both cleared before the read, so a failed read leaves no stale
        /// value on screen.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_35 cmd = new Cmd2_35();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int CmdStartValue = 2;
            ret = cmd._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue }, rec);
            if (ret)
            {
                List<Prop_Text> updateitemlist = new List<Prop_Text>();
                Text = "";
                // rec[0] is skipped. The value sits in rec[1] (high byte) and rec[2] (low byte).
                if (rec.Count >= 3)
                {
                    var l1 = (byte)rec[1];
                    var l2 = (byte)rec[2];
                    // The cast to Int16 restores the sign. Bytes 0xFF, 0x9C make 65436, which
                    // reads as -100.
                    Int16 v1 = (Int16)((l1 << 8) + l2);
                    Text = v1.ToString();
                }
                else
                {
                    // A reply that is too short shows "--" but still returns true, while a failed
                    // command leaves Text empty.
                    Text = "--";
                }
                }
            else
                Text = "";

            return ret;
        }
        /// <summary>
        /// Joins two bytes into an int without a cast to Int16. Bytes 0xFF, 0x9C therefore show
        /// 65436 here, not -100.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte DevNo = 0x00;
            byte NullPara = 0x00;
            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, DevNo, NullPara}, rec);
            if (ret)
            {
                if (rec.Count >= 2)
                {
                        var l1 = (byte)rec[0];
                        var l2 = (byte)rec[1];
                        int v1 = (l1 << 8) + l2;
                        Text = v1.ToString();
                    }
                }

            return ret;
        }
        private bool _dosaveslot()
        {
            Cmd2_114 cmd = new Cmd2_114();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int CmdStartValue = 2;

            // Convert.ToInt16 throws on empty, non-numeric or out-of-range text; _checkinput has
            // already returned false for such text.
            Int16 v1 = Convert.ToInt16(TextValue);
            // Masking then shifting splits the two's complement value. For example, -100 is
            // 0xFF9C, so l2 = 0xFF and l1 = 0x9C, and l2 is sent first.
            byte l1 = (byte)(v1 & 0x00FF);
            byte l2 = (byte)((v1 & 0xFF00) >> 8);

            // The start value 2 matches the one the read sends with Cmd2_35.
            ret = cmd._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue, l2, l1 }, rec);
            if (ret)
            {
                List<Prop_Text> updateitemlist = new List<Prop_Text>();
                Text = "";
                // Text is cleared after any successful command, but TextValue only when the reply
                // has at least one element.
                if (rec.Count >= 1)
                {
                    TextValue = "";
                }
                else
                    TextValue = TextValue;
            }
            else
                TextValue = TextValue;
            return ret;
        }
        /// <summary>
        /// Convert.ToUInt16 throws on negative text, so this path sends only 0 to 65535. For
        /// example, 500 goes out as 0x01, 0xF4.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte DevNo = 0x00;
            byte NullPara = 0x00;

            int v1 = Convert.ToUInt16(TextValue);
            byte l1 = (byte)(v1 & 0x00FF);
            byte l2 = (byte)((v1 & 0xFF00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, DevNo, NullPara, l2, l1 }, rec);
            if (ret)
            {
                // Over TCP an empty reply is the success case, and it clears both texts.
                if (rec.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                    TextValue = TextValue;
            }
            else
                TextValue = TextValue;
            return ret;
        }
        /// <summary>
        /// Accepts -32766 to 32767, the range shown in Collection_Name. Text that is not a valid
        /// Int16 returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            Int16 v1;
            // TryParse keeps empty or overflowing text from throwing. -32767 and -32768 parse but
            // fall below the lower bound.
            if (Int16.TryParse(TextValue, out v1) && (v1 >= -32766) && (v1 <= 32767))
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }
        /// <summary>
        /// No extra work follows an update; true is returned.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
