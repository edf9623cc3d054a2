/*
 * Shows the channel 2 ON/OFF counter of a slot device and resets it. The slot update overrides
 * call _doupdateslot, which sends Cmd2_80 and builds a signed 32-bit value from reply elements 1
 * to 4, high byte first, into Text. The slot save overrides call _dosaveslot. It takes no user
 * input and writes four zero bytes with Cmd2_76 at the same start value 10, so a save resets the
 * count to zero. There is no input check on any save path.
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
    public class TDPI_2OnOffCountValueDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch2:ON/OFF Counter Value "; }
        }

        /// <summary>
        /// This item has no non-slot read; false is returned whatever ret holds.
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
        /// The write ignores Text and TextValue, so any entry, even an empty one, leads to the same
        /// reset.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            //down data to slave
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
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
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            //down data to slave
            if (ret)
            {
                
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
        /// Both texts are cleared first, so a failed command leaves the field empty.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int CmdStartValue = 10;
            ret = cmd._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue }, rec);
            if (ret)
            {
                Text = "";
                // Five elements are needed: rec[0] is skipped and rec[1] to rec[4] hold the count.
                if (rec.Count >= 5)
                {
                    var l1 = (byte)rec[1];
                    var l2 = (byte)rec[2];
                    var l3 = (byte)rec[3];
                    var l4 = (byte)rec[4];
                    // Bytes 0x00, 0x01, 0x86, 0xA0 give 65536 + 34304 + 160 = 100000. A first byte
                    // of 0x80 or more overflows into a negative Int32.
                    Int32 v1 = (Int32)((l1 << 24) + (l2 << 16) + (l3 << 8) + l4);
                    Text = v1.ToString();
                }
                else
                {
                    // A reply that is too short shows "--" but still returns true.
                    Text = "--";
                }
            }
            else
                Text = "";

            return ret;
        }
        /// <summary>
        /// Does the same 32-bit join over TCP, with device number 0x0A. The four bytes start at
        /// rec[0] instead of rec[1].
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara09_R_4byte cmd = new TcpPara09_R_4byte();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte DevNo = 0x0A;
            byte NullPara = 0x00;
            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, DevNo, NullPara}, rec);
            if (ret)
            {
                if (rec.Count >= 4)
                {
                    var l1 = (byte)rec[0];
                    var l2 = (byte)rec[1];
                    var l3 = (byte)rec[2];
                    var l4 = (byte)rec[3];
                    Int32 v1 = (Int32)((l1 << 24) + (l2 << 16) + (l3 << 8) + l4);
                    Text = v1.ToString();
                }
                }

            return ret;
        }
        /// <summary>
        /// Sends the four count bytes as zero, high to low, after the start value 10 that the read
        /// also uses.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int CmdStartValue = 10;

            ret = cmd._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue, (byte)0, (byte)0,(byte)0,(byte)0 }, rec);
            if (ret)
            {
                Text = "";
                // Text is cleared after a successful command, and TextValue too once the reply has
                // at least one element.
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
        /// Clears TextValue before sending, then writes a single zero byte with device number 0x0A.
        /// An empty reply clears Text.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara0A_W_1byte cmd = new TcpPara0A_W_1byte();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte DevNo = 0x0A;
            byte NullPara = 0x00;
            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }
                , DevNo,NullPara, (byte)0x00 }, rec);
            if (ret)
            {
                if (rec.Count == 0)
                {
                    Text = "";
                }
                else
                    Text = Text;
            }
            else
                Text = Text;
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
