/*
 * Reads and writes the channel 3 analog filter of a slot device as one of four labelled choices.
 * An update rebuilds Itemm, sends Cmd2_109 and shows the label whose index equals the returned
 * code 0 to 3. A save needs Item_Selected set from that list. It reads the record again with
 * Cmd2_109, then writes the chosen index with Cmd2_110 along with the first two bytes it read.
 * Item_Selected goes back to -1 after a successful read and after a successful write, so each save
 * needs a fresh pick.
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
    public class TDPI_3AnalogFilter : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch3:Analog Filter"; }
        }

        /// <summary>
        /// This item has no non-slot read; false is returned regardless of ret.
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
        /// No input check runs here; _dosaveslot itself refuses when nothing is picked. The inner
        /// test repeats the outer one, so the write runs exactly when ret is true.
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
        /// Rebuilds the four labels on every read so that each index equals the device code.
        /// Item_Selected is set to -1 so that the shown value is not taken as a pick.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            {
            Itemm.Add("None");
            Itemm.Add("2AVG");
            Itemm.Add("4AVG");
            Itemm.Add("8AVG");
            }
            Text = "";
            Item_Selected = -1;
            Cmd2_109 cmd = new Cmd2_109();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            // Start value 3 is also the one the save uses for its read with the same command.
            int CmdStartValue = 3;
            ret = cmd._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue }, rec);
            if (ret)
            {
                List<Prop_Text> updateitemlist = new List<Prop_Text>();
                Text = "";
                // The code is in the third element. A shorter reply shows "--" but still returns
                // true.
                if (rec.Count >= 3)
                {
                    var l1 = (byte)rec[2];
                    // Only codes 0 to 3 have an entry in Itemm, which holds four entries.
                    if ((l1 >= 0x00) && (l1 <= 0x03))
                    {
                        // Code 2 gives Itemm[2], "4AVG".
                        Text = Itemm[(int)l1];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // An unknown code shows "--" and makes the update return false.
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
                // A failed command shows "--" and returns the false from _DoCmd.
                Text = "--";
                Item_Selected = -1;
            }

            return ret;
        }
        /// <summary>
        /// Reads two bytes over TCP and shows them as an unsigned number, high byte first: 0x00,
        /// 0x03 shows 3.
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
        /// <summary>
        /// Works as read-modify-write. The record is read with Cmd2_109 so its first two bytes can
        /// go back with Cmd2_110, with the new code in place of the third.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_109 cmd109 = new Cmd2_109();
            Cmd2_110 cmd110 = new Cmd2_110();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int CmdStartValue2 = 3;

            // Item_Selected is -1 when nothing is picked; then there is no code to write.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Here the index is the code itself: "8AVG" at index 3 is sent as 3.
            byte l2 = (byte)Item_Selected;

            ret = cmd109._DoCmd(ret, new List<object>() { Channel, SlotIndex, CmdStartValue2 }, rec);
            if (ret)
            {
                // With fewer than three elements, nothing is written. Text shows "--" and the pick
                // is kept, while ret stays true.
                if (rec.Count >= 3)
                {
                    byte l3 = (byte)rec[0];
                    byte l4 = (byte)rec[1];
                    byte l5 = l2;

                    // The read's reply is discarded so that the write's reply count stands on its
                    // own. rec[0] and rec[1] have already been copied.
                    rec = new List<object>();
                    rec.Clear();
                    ret = cmd110._DoCmd(ret, new List<object>() { Channel, SlotIndex, (int)l3, l4, l5 }, rec);
                    if (ret)
                    {
                        // A reply of at least one element clears Text and the pick, so the next
                        // read shows the device value.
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
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();
            bool ret = true;

            List<object> rec = new List<object>();
            var Channel = (int)TDIInfo_List.Channel.Content;
            var SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte DevNo = 0x00;
            byte NullPara = 0x00;

            // Parses TextValue as a base-10 UInt16 and sends it high byte first, so 4 goes out as
            // 0x00, 0x04. Non-numeric text or a value outside 0 to 65535 throws.
            int v1 = Convert.ToUInt16(TextValue, 10);
            byte l1 = (byte)(v1 & 0x00FF);
            byte l2 = (byte)((v1 & 0xFF00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, DevNo, NullPara, l2, l1 }, rec);
            if (ret)
            {
                // An empty reply counts as success here and clears both texts.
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
        /// Accepts 1 to 65000. Convert.ToInt32 throws on non-numeric text instead of returning
        /// false.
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
