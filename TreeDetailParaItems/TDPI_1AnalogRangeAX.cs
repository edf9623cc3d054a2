/*
 * Reads and writes the channel 1 analog range of a slot device as one of five labelled choices.
 * The slot update overrides call _doupdateslot, which rebuilds the choice list in Itemm, sends
 * Cmd2_37 and turns the returned code into an Itemm label shown in Text. The slot save overrides
 * call _dosaveslot, which needs Item_Selected set from that list. It reads the current record with
 * Cmd2_37, then writes the chosen code with Cmd2_107, passing back the first two bytes it read.
 * The slot overrides run their step only when the incoming ret is true, so a false from an earlier
 * step is returned unchanged.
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
    public class TDPI_1AnalogRangeAX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch1:Analog Range"; }
        }

        /// <summary>
        /// This item has no non-slot read, so this path reports false whatever ret holds.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// A false ret is passed straight back, so no command goes to the device after an earlier
        /// failure.
        /// </summary>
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
        /// Because the inner check repeats the outer one, _dosaveslot runs exactly when ret arrives
        /// true. No input check runs first; _dosaveslot refuses the write itself when nothing is
        /// picked.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            //down data to slave
            if (ret)
            {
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
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            //down data to slave
            if (ret)
            {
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
        /// Rebuilds the list on every read so that each entry's index equals the device code minus
        /// 3. Item_Selected is reset to -1, so a save without a fresh pick is refused.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            // The order of these five labels is the code order 3 to 7 used both when reading and
            // when writing.
            Itemm = new List<string>();
            {
            Itemm.Add("0..10V");
            Itemm.Add("0..5V");
            Itemm.Add("1..5V");
            Itemm.Add("0..20mA");
            Itemm.Add("4..20mA");
            }
            Text = "";
            Item_Selected = -1;
            Cmd2_37 cmd = new Cmd2_37();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            // The same start value 1 is used for the read in _dosaveslot, so both read the same
            // record.
            int CmdStartValue = 1;
            ret = cmd._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue }, rec);
            if (ret)
            {
                List<Prop_Text> updateitemlist = new List<Prop_Text>();
                Text = "";
                // The code is in the third received element. A shorter reply shows "--" but still
                // returns true.
                if (rec.Count >= 3)
                {
                    var l1 = (byte)rec[2];
                    // Codes 3 to 7 map to Itemm[0] to Itemm[4]. For example, code 5 gives
                    // Itemm[2], "1..5V". Any other code shows "--" and sets ret to false.
                    if ((l1 >= 0x03) && (l1 <= 0x07))
                    {
                        Text = Itemm[(int)l1-3];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
                }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }

            return ret;
        }
        /// <summary>
        /// Reads two bytes over TCP and shows them, high byte first, as an unsigned number. Bytes
        /// 0x01, 0x2C give 256 + 44 = 300.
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
            // The slot is addressed here as SlotIndex + 1, packed with the channel into a two-byte
            // array.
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
        /// <summary>
        /// Works as read-modify-write. The record is read first so that its first two bytes can be
        /// sent back unchanged, with the new code in place of the third.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_37 cmd37 = new Cmd2_37();
            Cmd2_107 cmd107 = new Cmd2_107();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int CmdStartValue2 = 1;

            // This adds the same offset of 3 back: choice 4 (4..20mA) is sent as 7. With
            // Item_Selected at -1 no choice was made, so nothing is sent.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte l2 = (byte)((byte)Item_Selected + 3);

            // The reply list from this read is replaced before the write, so rec[0] and rec[1]
            // must be taken out here.
            ret = cmd37._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue2 }, rec);
            if (ret)
            {
                // With fewer than three elements, nothing is written. Text shows "--" and the pick
                // is kept for another try, while ret stays true.
                if (rec.Count >= 3)
                {
                    byte l3 = (byte)rec[0];
                    byte l4 = (byte)rec[1];
                    byte l5 = l2;

                    // A fresh list is used so that the write's reply is counted on its own, not
                    // added after the read's elements.
                    rec = new List<object>();
                    rec.Clear();
                    ret = cmd107._DoCmd(ret, new List<object>() { Channel, SlotIndex, (int)l3, l4, l5 }, rec);
                    if (ret)
                    {
                        // A reply of at least one element clears Text and the pick, so the next
                        // read shows the device's value. An empty reply leaves both as they are.
                        if (rec.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }
        /// <summary>
        /// Parses TextValue as a base-10 UInt16 and sends it high byte first. For example, 300 goes
        /// out as l2 = 0x01, l1 = 0x2C. Convert.ToUInt16 throws on text that is not a number from 0
        /// to 65535.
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

            int v1 = Convert.ToUInt16(TextValue, 10);
            byte l1 = (byte)(v1 & 0x00FF);
            byte l2 = (byte)((v1 & 0xFF00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, DevNo, NullPara, l2, l1 }, rec);
            if (ret)
            {
                // For this TCP write, an empty reply counts as success and clears both texts.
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
        /// Accepts 1 to 65000 from TextValue. Convert.ToInt32 throws on non-numeric text instead of
        /// returning false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            Int32 v1 = Convert.ToInt32(TextValue);
            if ((v1 >= 1) && (v1 <= 65000))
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
