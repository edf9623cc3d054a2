/*
 * Shows and sets an analog input range as one of five voltage and current ranges, both through
 * serial slot commands and on the TCP slave path. Serial reads use Cmd2_128 in EX600 mode with
 * command 0x00 and take the code from the third reply element; the TCP read takes it from the
 * first. Codes 0x03..0x07 map to list indexes 0..4 in both directions. A serial save re-reads
 * through Cmd2_128 to get device-type and function-item ids and writes the code with Cmd2_107. A
 * TCP save sends the code as one byte through TcpPara00_W, and non-slot paths return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.Props;

using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0AnalogRangeEXW1AX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Analog Range";
            }
        }

        /// <summary>
        /// Non-slot master access is not offered for this item: always false.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The serial read runs only when ret is true; otherwise false is passed straight back.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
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
            if (ret)
            {
            }

            return ret;
        }

        /// <summary>
        /// On the slave TCP path the read goes through _doupdateslottcp instead of the serial
        /// command.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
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

        /// <summary>
        /// The slave TCP save runs only when the caller passes true.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // put all save Functions here...begin
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
                // put all save Functions here...end
            }

            return ret;
        }
        /// <summary>
        /// The slave slot uses the same Cmd2_128 read as the master slot.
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
            // Index i in this list stands for range code i + 3; both reads and both saves depend
            // on this order.
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("0..10V");
            this.Itemm.Add("0..5V");
            this.Itemm.Add("1..5V");
            this.Itemm.Add("0..20mA");
            this.Itemm.Add("4..20mA");

            this.Text = "";
            // The read fills only Text and clears the selection, so a save needs a new choice or
            // it is refused.
            this.Item_Selected = -1;
            //////////////////////////////// code for updating...
            // note: type of argu is object...
            Cmd2_128 cmd2_128 = new Cmd2_128();
            // SlotType is set on each new instance before _DoCmd, and _dosaveslot sets it the same
            // way, so read and save use the same mode.
            cmd2_128.SlotType = Cmd2_128.SlotTypes.EX600;

            bool ret = true;
            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            // Command 0x00 serves both this read and the id lookup in _dosaveslot.
            int Command = 0x00;

            ret = cmd2_128._DoCmd(ret,
                new List<Object> { Channel, SlotIndex, Command }, cmdreturninfo
                );
            if (ret)
            {
                List<Prop_Text> itemsource = new List<Prop_Text>();
                Text = "";
                // A short reply shows "--" with ret still true; an out-of-range code shows "--"
                // with ret false.
                if (cmdreturninfo.Count < 3) { Text = "--"; this.Item_Selected = -1; }
                else
                {
                    // The third reply element must be a boxed byte. Code 0x03 gives Itemm[0],
                    // "0..10V".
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
                // A failed command shows "--" and returns false.
                Text = "--";
                this.Item_Selected = -1;
            }
            /////////////////////////////////// end of updating

            return ret;
        }
        private bool _doupdateslottcp()
        {
            // The TCP read builds its own list, because _updateSlotMSlaveTCP calls it without the
            // serial read having run.
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("0..10V");
            this.Itemm.Add("0..5V");
            this.Itemm.Add("1..5V");
            this.Itemm.Add("0..20mA");
            this.Itemm.Add("4..20mA");

            this.Item_Selected = -1;
            //////////////////////////////// code for updating...
            // note: type of argu is object...
            Quabelix.TCPParameterComand.TcpPara00_R tcpcmd = new Quabelix.TCPParameterComand.TcpPara00_R();

            bool ret = true;
            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Parameter = 0x00;
            byte exPara = 0x00;

            // The address bytes are the channel and the slot index plus one; Parameter and exPara
            // are both 0x00.
            ret = tcpcmd._DoCmd(ret,
                new List<Object> { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, Parameter, exPara },
                cmdreturninfo
            );
            if (ret)
            {
                // Here the code is the only byte needed, at index 0; 0x06 gives "0..20mA". An
                // empty reply leaves Text empty and ret true.
                if (cmdreturninfo.Count >= 1)
                {
                    int data = (int)(byte)cmdreturninfo[0];
                    if ((data >= 0x03) && (data <= 0x07))
                    {
                        Text = Itemm[data - 0x03];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        // A code outside 0x03..0x07 shows "--" and returns false.
                        ret = false;
                        Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }
            /////////////////////////////////// end of updating

            return ret;
        }
        /// <summary>
        /// The serial save reads the ids first and then writes the code.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;

            Cmd2_128 cmd2_128 = new Cmd2_128();
            cmd2_128.SlotType = Cmd2_128.SlotTypes.EX600;
            Cmd2_107 cmd2_107 = new Cmd2_107();

            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Command = 0x00;
            // With no selection, Item_Selected is -1 and this gives 0x02, which is outside the
            // accepted 0x03..0x07 range, so the save fails without writing.
            byte recvedip = (byte)(this.Item_Selected + 0x03);
            if ((recvedip < 0x03) || (recvedip > 0x07))
            {
                ret = false;
            }

            // This read only supplies ids; its range code in element 2 is ignored, and the written
            // value comes from the selection.
            ret = cmd2_128._DoCmd(ret,
                new List<Object> { Channel, SlotIndex, Command }, cmdreturninfo
                );
            if (ret)
            {
                if (cmdreturninfo.Count >= 3)
                {
                    // The ids go back unchanged and only Value is replaced: selection 1 gives
                    // 0x04, "0..5V".
                    byte Devicetype_id = (byte)cmdreturninfo[0];
                    byte Functionitem_id = (byte)cmdreturninfo[1];
                    byte Value = recvedip;

                    // Cleared so the write's reply is judged alone.
                    cmdreturninfo.Clear();
                    ret = cmd2_107._DoCmd(ret,
                        new List<Object> { Channel, SlotIndex, (int)Devicetype_id, Functionitem_id, Value }, cmdreturninfo
                        );

                    if (ret)
                    {
                        // At least one reply element clears Text and the selection. An empty reply
                        // leaves them as they were while ret stays true.
                        if (cmdreturninfo.Count >= 1)
                        {
                            Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // The selection is kept for another attempt.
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
            Quabelix.TCPParameterComand.TcpPara00_W tcpcmd = new Quabelix.TCPParameterComand.TcpPara00_W();

            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Parameter = 0x00;
            byte exPara = 0x00;
            // The selected index is cast to a byte first, so -1 becomes 0xFF and the sum wraps to
            // 0x02, which is not written.
            byte dstL = (byte)((byte)this.Item_Selected + 0x03);
            if ((dstL < 0x03) || (dstL > 0x07))
            {
                ret = false;
            }

            // One code byte follows Parameter and exPara; for selection 2 that byte is 0x05.
            ret = tcpcmd._DoCmd(ret,
                new List<Object> { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, Parameter, exPara, dstL }, cmdreturninfo
            );
            if (ret)
            {
                // An empty reply counts as success here, unlike the serial save, which needs at
                // least one element.
                if (cmdreturninfo.Count == 0)
                {
                    Text = "";
                    this.Item_Selected = -1;
                }
                else
                {
                    // A reply with data keeps the selection and still returns true.
                    this.Item_Selected = this.Item_Selected;
                }
            }

            return ret;
        }

        private bool _checkinput()
        {
            bool ret = false;

            // Convert.ToInt32 throws on text that is not a number; the accepted range is 1..65000.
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
        /// No work follows an update; always true.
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
