/*
 * Shows and sets one slot parameter, the analog range, as one of five fixed range labels. The
 * master and slave slot read overrides both call _doupdateslot, which sends Cmd2_37 for the item's
 * channel and slot and turns the third reply byte (3..7) into a label. The master and slave slot
 * save overrides both call _dosaveslot, which sends Cmd2_37 again and then passes its first two
 * reply bytes, with the chosen code, to Cmd2_107. Text, Itemm and Item_Selected are the shared
 * state. Each read leaves Item_Selected at -1, so a save goes ahead only after something sets an
 * index between a read and the save.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{

    public class TDPI_2AnalogRangeAX : TreeDetailParaItem
    {
        /// <summary>
        /// Fixed caption for this parameter. The range labels themselves come from the list that
        /// _doupdateslot builds.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch2:Analog Range"; }
        }



        /// <summary>
        /// Non-slot master reads are not handled by this item; the result is false whatever flag
        /// comes in.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The device is queried only while the incoming flag is still true. A false flag from an
        /// earlier step passes straight through with no command sent.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        /// <summary>
        /// Non-slot slave reads are not handled either and always give false.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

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
            }
            return ret;
        }
        //---------------------------------------------
        protected override bool _saveMaster(bool ret)
        {
            // Non-slot master saves are refused with false regardless of the incoming flag.
            return false;
        }


        protected override bool _saveMSlave(bool ret)
        {
            // Non-slot slave saves are refused the same way.
            return false;
        }

        /// <summary>
        /// There is no separate input check for this item. The guard inside _dosaveslot, which
        /// returns false when Item_Selected is negative, stands in for one.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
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


        /// <summary>
        /// The slave slot save uses exactly the same read-then-write sequence as the master slot
        /// save.
        /// </summary>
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
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                }
            }
            return ret;
        }

        /// <summary>
        /// The slave slot read uses the same Cmd2_37 query as the master slot read; nothing differs
        /// by role.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        /// <summary>
        /// Rebuilds the label list on every call and then asks the device for the current range
        /// code. It returns false when the command fails or when the code is outside 3..7, and
        /// shows "--" in both cases.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            // The order of the list is the mapping: list index equals device code minus 3. So
            // 0..10V is code 3 and 4..20mA is code 7. Reordering these lines changes both what is
            // shown and what _dosaveslot writes.
            Itemm.Add("0..10V");
            Itemm.Add("0..5V");
            Itemm.Add("1..5V");
            Itemm.Add("0..20mA");
            Itemm.Add("4..20mA");
            Text = "";
            // The current range appears only in Text; no list entry is marked as selected after a
            // read.
            Item_Selected = -1;
            Cmd2_37 mCmd2_37 = new Cmd2_37();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot =(int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x02; //cq key; work around
            // _DoCmd is given the running flag and fills outputs. Its result decides whether the
            // reply is parsed at all.
            ret = mCmd2_37._DoCmd(ret, new List<Object>(new Object[] { cha, slot, feature }), outputs);
            if (ret)
            {
                List<Prop_Text> retP = new List<Prop_Text>();
                Text = "";
                // With fewer than three reply items the range byte is missing, so "--" is shown
                // and the flag stays true.
                if (outputs.Count < 3)
                {
                    Text = "--";
                    Item_Selected = -1;
                }
                else
                {
                    // The third item is unboxed as a byte. For example, code 5 gives Itemm[2],
                    // which is "1..5V".
                    int retV = (byte)outputs[2];
                    if (retV >= 3 && retV <= 7)
                    {
                        Text = Itemm[retV - 3];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // A code outside 3..7 counts as a failed read: the result becomes false
                        // even though the command itself succeeded.
                        ret = false;  
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            else
            {
                // If the command fails, the display shows "--" and no label.
                Text = "--";
                Item_Selected = -1;
            }

            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte mTcpPara08_R_2byte = new TcpPara08_R_2byte();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte feature = 0x00;//cq key; work around
            byte type = 0x00;
            ret = mTcpPara08_R_2byte._DoCmd(ret, new List<Object>(new Object[] { new byte[] { (byte)cha, (byte)(slot + 1) }, feature, type }), outputs);
            if (ret)
            {
                if (outputs.Count >= 2) //2byte
                {
                    Int32 retV = ((byte)outputs[0] << 8) + (byte)outputs[1];
                    Text = retV.ToString();
                }
            }

            return ret;
        }


        /// <summary>
        /// Writes the selected range. It reads the slot with Cmd2_37 first, because that reply
        /// supplies the two bytes Cmd2_107 needs. It returns false without sending anything when no
        /// range is selected.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_37 mCmd2_37 = new Cmd2_37();
            Cmd2_107 mCmd2_107 = new Cmd2_107();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x02; //cq key; work around
            // Item_Selected 0..4 maps to codes 3..7. With Item_Selected at -1 no range was picked,
            // so nothing is sent.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Converts the list index back to a device code. For example, Item_Selected 4
            // (4..20mA) gives code 7.
            byte feature2 = (byte)((byte)Item_Selected + 3);
            // The same channel, slot and feature as in the read path are sent, so this reply has
            // the same layout.
            ret = mCmd2_37._DoCmd(ret, new List<Object>(new Object[] { cha, slot, feature }), outputs);
            if (ret)
            {
                if (outputs.Count >= 3)
                {
                    byte cha2 = (byte)outputs[0];
                    byte slot2 = (byte)outputs[1];
                    // outputs is cleared first, so the write's reply is not appended after the
                    // three items of the read.
                    outputs.Clear();
                    // Cmd2_107 receives the item's own channel and slot, followed by the first two
                    // bytes from the Cmd2_37 reply and the new range code.
                    ret = mCmd2_107._DoCmd(ret, new List<Object>(new Object[] { cha, slot, (int)cha2, slot2, feature2 }), outputs);
                    
                    if (ret)
                    {
                        // Any reply item counts as done: Text and the selection are reset, so the
                        // next save needs a fresh pick. An empty reply leaves both untouched, yet
                        // the method still returns true.
                        if (outputs.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }

                    }
                }
                else
                {
                    // A short Cmd2_37 reply stops the write without turning the flag false. "--"
                    // is shown and the current selection is kept.
                    Text = "--";
                    Item_Selected = Item_Selected; //cur
                }
            }
            else
            {
                // If the read fails, nothing is written, "--" is shown and the selection stays as
                // it was.
                Text = "--";
                Item_Selected = Item_Selected; //cur
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte mTcpPara08_W_2byte = new TcpPara08_W_2byte();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x00;//cq key; work around
            byte type = 0x00;
            int valueLow = System.Convert.ToUInt16(TextValue, 10);
            byte retLow = (byte)(valueLow & 0xFF); //low
            byte retHigh = (byte)((valueLow & 0xFF00) >> 8);//high
            ret = mTcpPara08_W_2byte._DoCmd(ret,
                new List<Object>(new Object[] { new byte[] { (byte)cha, (byte)(slot + 1) }, (byte)feature, type, retHigh, retLow }), outputs);
            if (ret)
            {
                if (outputs.Count == 0)
                {
                    Text = ""; //cur
                    TextValue = ""; //cur
                }
                else
                {
                    TextValue = TextValue; //cur
                }
            }
            else
            {
                TextValue = TextValue; //cur
            }
            return ret;
        }

        private bool _checkinput()
        {
            bool result = false;

            int newValue = System.Convert.ToInt32(TextValue);
            if (newValue >= 1 && newValue <= 65000)
            {
                result = true;
            }
            else
            {
            }
            return result;
        }

        /// <summary>
        /// Nothing extra runs after an update for this item; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }



    }



}
