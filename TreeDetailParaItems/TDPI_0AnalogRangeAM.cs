/*
 * Shows and sets one channel's analog input range as a choice among five voltage and current
 * ranges. On a slot update, master or slave, a Cmd2_37 read with command 0x02 returns a code in
 * 0x03..0x07, and the matching label goes into Text while the selection stays at -1. On a slot
 * save, the chosen list index plus 3 becomes the code. A second Cmd2_37 read supplies the
 * device-type and function-item ids, and Cmd2_107 writes the code with them. The non-slot master
 * and slave paths return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.Props;

using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0AnalogRangeAM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch0:Analog Range";
            }
        }

        /// <summary>
        /// Non-slot master access is not offered for this item: it returns false whatever ret is.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The slot read runs only when the caller passes true; a false ret comes back unchanged
        /// and nothing is sent.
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
        /// Like the non-slot master path, this always reports failure.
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

        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Save through the master slot: writes the selected list index as a range code. A code
        /// outside 0x03..0x07 is not written.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // put all save Functions here...begin
                if (ret)
                {
                    ret = _dosaveslot();
                }
                // put all save Functions here...end
            }

            return ret;
        }

        /// <summary>
        /// The same save as the master slot, since both slot roles share _dosaveslot.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                // put all save Functions here...begin
                if (ret)
                {
                    ret = _dosaveslot();
                }
                // put all save Functions here...end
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
            }

            return ret;
        }
        /// <summary>
        /// The slave slot shares _doupdateslot with the master slot, so both show the same labels
        /// for the same codes.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        /////////////////////
        // end of fixed
        /////////////////////

        #region Put Deference Processing Functions Here...begin

        private bool _doupdateslot()
        {
            // The list order fixes the code mapping: index i stands for device code i + 3, so
            // 0..10V is 0x03 and 4..20mA is 0x07. _dosaveslot relies on the same order when it
            // adds 3 to the selection.
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("0..10V");
            this.Itemm.Add("0..5V");
            this.Itemm.Add("1..5V");
            this.Itemm.Add("0..20mA");
            this.Itemm.Add("4..20mA");

            this.Text = "";
            // The selection is reset to -1, so the read only fills Text; a save that follows
            // without a fresh choice produces code 0x02 and is refused.
            this.Item_Selected = -1;
            //////////////////////////////// code for updating...
            // note: type of argu is object...
            Cmd2_37 cmd2_37 = new Cmd2_37();

            bool ret = true;
            List<Object> cmdreturninfo = new List<Object>();

            // Channel and slot are unboxed as int from the tree item's info on every call, so
            // those contents must hold boxed int values or the cast throws.
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Command = 0x02;

            ret = cmd2_37._DoCmd(ret,
                new List<Object> { Channel, SlotIndex, Command }, cmdreturninfo
                );
            if (ret)
            {
                List<Prop_Text> itemsource = new List<Prop_Text>();
                Text = "";
                // A reply shorter than three elements shows "--" but leaves ret true. An
                // out-of-range code, by contrast, also sets ret false.
                if (cmdreturninfo.Count < 3) { Text = "--"; this.Item_Selected = -1; }
                else
                {
                    // The third reply element must be a boxed byte; the double cast unboxes it and
                    // widens it to int. For 0x05 the label is Itemm[2], "1..5V".
                    int data = (int)(byte)cmdreturninfo[2];
                    if ((data >= 0x03) && (data <= 0x07))
                    {
                        Text = Itemm[data - 0x03];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }
            else
            {
                // A failed command shows "--" and returns false with the selection cleared.
                Text = "--";
                this.Item_Selected = -1;
            }
            /////////////////////////////////// end of updating

            return ret;
        }

        private bool _doupdateslottcp()
        {

            this.Text = "";
            this.TextValue = "";
            //////////////////////////////// code for updating...
            // note: type of argu is object...
            Quabelix.TCPParameterComand.TcpPara08_R_2byte tcpcmd = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();

            bool ret = true;
            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Parameter = 0x00;
            byte exPara = 0x00;

            // The TCP address is the channel and the slot index plus one, each cut to a byte, so
            // slot index 0 is sent as 1.
            ret = tcpcmd._DoCmd(ret,
                new List<Object> { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, Parameter, exPara },
                cmdreturninfo
            );
            if (ret)
            {
                if (cmdreturninfo.Count >= 2)
                {
                    // The two reply bytes are joined big-endian: 0x01 then 0x2C gives 256 + 44 =
                    // 300.
                    int data = (((byte)cmdreturninfo[0]) << 8) + (byte)cmdreturninfo[1]; Text = data.ToString();
                }
            }
            /////////////////////////////////// end of updating

            return ret;
        }

        /// <summary>
        /// Works as a read followed by a write: the Cmd2_37 reply gives the ids that Cmd2_107
        /// needs, and the written value comes from the current selection.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;

            Cmd2_37 cmd2_37 = new Cmd2_37();
            Cmd2_107 cmd2_107 = new Cmd2_107();

            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            // The same command as the read, so the ids belong to the same item that _doupdateslot
            // shows.
            int Command = 0x02;
            // With no selection, Item_Selected is -1 and this gives 0x02, which is outside the
            // accepted 0x03..0x07 range, so the save fails without writing.
            byte recvedip = (byte)(this.Item_Selected + 0x03);
            if ((recvedip < 0x03) || (recvedip > 0x07))
            {
                ret = false;
            }

            ret = cmd2_37._DoCmd(ret,
                new List<Object> { Channel, SlotIndex, Command }, cmdreturninfo
                );
            if (ret)
            {
                if (cmdreturninfo.Count >= 3)
                {
                    // Reply elements 0 and 1 go back unchanged as the device-type and
                    // function-item ids of the write; only the value byte is replaced. Example:
                    // selection 4 gives Value 0x07, "4..20mA".
                    byte Devicetype_id = (byte)cmdreturninfo[0];
                    byte Functionitem_id = (byte)cmdreturninfo[1];
                    byte Value = recvedip;

                    // The list is cleared so the write's reply is checked on its own and not mixed
                    // with the read's three elements.
                    cmdreturninfo.Clear();
                    ret = cmd2_107._DoCmd(ret,
                        new List<Object> { Channel, SlotIndex, (int)Devicetype_id, Functionitem_id, Value }, cmdreturninfo
                        );

                    if (ret)
                    {
                        // Only a reply with at least one element clears Text and the selection. An
                        // empty reply leaves both as they were while ret stays true.
                        if (cmdreturninfo.Count >= 1)
                        {
                            Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // The selection is kept, so the user can save again without choosing anew.
                    Text = "--";
                    this.Item_Selected = this.Item_Selected;
                }
            }
            else
            {
                Text = "--";
                this.Item_Selected = this.Item_Selected;
            }

            return ret;
        }


        private bool _dosaveslottcp()
        {
            bool ret = true;
            Quabelix.TCPParameterComand.TcpPara08_W_2byte tcpcmd = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();

            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Parameter = 0x00;
            byte exPara = 0x00;

            // Convert.ToUInt16 with base 10 throws a FormatException or OverflowException for text
            // that is not a whole number in 0..65535.
            int src = System.Convert.ToUInt16(this.TextValue, 10);
            byte dstL = (byte)(src & 0xFF);
            // The high byte is sent before the low byte: 300 becomes 0x01 and 0x2C.
            byte dstH = (byte)((src & 0xFF00) >> 8);

            ret = tcpcmd._DoCmd(ret,
                new List<Object> { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, Parameter, exPara, dstH, dstL }, cmdreturninfo
            );
            if (ret)
            {
                // An empty reply counts as success here and clears both Text and TextValue.
                if (cmdreturninfo.Count == 0)
                {
                    Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }

            return ret;
        }
        private bool _checkinput()
        {
            bool ret = false;

            // Convert.ToInt32 throws, rather than returning false, when TextValue is not a number;
            // the accepted range is 1..0xFDE8 (65000).
            int data = Convert.ToInt32(this.TextValue);
            if ((data >= 0x0001) && (data <= 0xFDE8))
            {
                ret = true;
            }
            else
            {
            }

            return ret;
        }

        /// <summary>
        /// No work follows an update; this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        #endregion Put Deference Processing Functions Here...end

        //END_OF_CLASS
    }

}
