/*
 * Reads and writes the channel 2 upper limit of a slot device as a signed 16-bit number entered as
 * text. An update sends Cmd2_34 and shows reply bytes 1 and 2, high byte first, as an Int16. A
 * save first checks TextValue with _checkinput, then splits the number into two bytes and writes
 * them with Cmd2_113. The read and the write both use start value 2. A write with a non-empty
 * reply clears TextValue for the next entry.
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
    public class TDPI_2UpperLimitValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch2:Upper Limit Value(-32766-32767)"; }
        }

        /// <summary>
        /// There is no non-slot read for this item, so false is returned regardless of ret.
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
        /// The check runs before the write, so an entry outside -32766 to 32767 or not a number
        /// returns false and nothing is sent.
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
        /// Only the check runs on this path, so with ret true its result is the return value.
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
        /// Clearing both texts first keeps an old limit from showing when the read fails.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_34 cmd = new Cmd2_34();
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
                // The limit is in rec[1] and rec[2]. rec[0] is not used here.
                if (rec.Count >= 3)
                {
                    var l1 = (byte)rec[1];
                    var l2 = (byte)rec[2];
                    // The cast keeps the sign: 0x7F, 0xFF give 32767, and 0x80, 0x00 give -32768.
                    Int16 v1 = (Int16)((l1 << 8) + l2);
                    Text = v1.ToString();
                }
                else
                {
                    // A reply that is too short shows "--" while ret stays true, and a failed
                    // command leaves Text empty.
                    Text = "--";
                }
                }
            else
                Text = "";

            return ret;
        }
        /// <summary>
        /// The TCP read joins the bytes without the Int16 cast, so 0x80, 0x00 shows 32768 here.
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
            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, DevNo, NullPara }, rec);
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
            Cmd2_113 cmd = new Cmd2_113();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int CmdStartValue = 2;

            // This throws on empty or non-numeric text. The save paths run _checkinput before
            // this, so that check returns false first.
            Int16 v1 = Convert.ToInt16(TextValue);
            // For example, 1000 is 0x03E8: l2 = 0x03 goes first, then l1 = 0xE8.
            byte l1 = (byte)(v1 & 0x00FF);
            byte l2 = (byte)((v1 & 0xFF00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue, l2, l1 }, rec);
            if (ret)
            {
                List<Prop_Text> updateitemlist = new List<Prop_Text>();
                Text = "";
                // Text is cleared on any successful command, and TextValue only when the reply
                // holds at least one element.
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
        /// Sends TextValue over TCP as two bytes, high first, to slot SlotIndex + 1 with device
        /// number 0.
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

            // Negative text makes Convert.ToUInt16 throw, so this path can only carry 0 to 65535.
            int v1 = Convert.ToUInt16(TextValue);
            byte l1 = (byte)(v1 & 0x00FF);
            byte l2 = (byte)((v1 & 0xFF00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, DevNo, NullPara, l2, l1 }, rec);
            if (ret)
            {
                // For this TCP write, an empty reply means success and clears both texts.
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
        /// Accepts -32766 to 32767. Text that is not a valid Int16 returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            Int16 v1;
            // -32767 and -32768 are valid Int16 values, but the lower bound refuses them.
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
