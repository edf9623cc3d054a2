/*
 * Shows and sets a channel's counter limit as a decimal number held in two bytes. A slot update,
 * master or slave, reads it with Cmd2_84 command 0x08 and joins reply elements 1 and 2 big-endian
 * into Text. A slot save first runs _checkinput on TextValue. Only if that passes does it split
 * the number into high and low bytes and write them with Cmd2_79 command 0x08. On the slave TCP
 * path the save runs only the check and returns its result, and non-slot paths return false.
 */
using System;
using System.Collections.Generic;

using Quabelix.Props;

using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0CounterLimitDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch0:Counter Limit Value(1k-65000k) ";
            }
        }

        /// <summary>
        /// Non-slot master access is not offered: always false.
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
        /// The order matters: the range check must pass before _dosaveslot, whose Convert.ToUInt16
        /// would otherwise throw on text that is not a number.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // put all save Functions here...begin
                if (ret)
                {
                    ret = _checkinput();
                }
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
                    ret = _checkinput();
                }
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
        /// Only the input check runs here; its result is the return value.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // put all save Functions here...begin
                if (ret)
                {
                    ret = _checkinput();
                }
                // put all save Functions here...end
            }

            return ret;
        }
        /// <summary>
        /// The slave slot shares the master slot read.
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
            // Both Text and TextValue are emptied first, so a failed read leaves neither an old
            // value nor old input behind.
            this.Text = "";
            this.TextValue = "";
            //////////////////////////////// code for updating...
            // note: type of argu is object...
            Cmd2_84 cmd2_84 = new Cmd2_84();

            bool ret = true;
            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            // Read and write use the same command value, 0x08.
            int Command = 0x08;

            ret = cmd2_84._DoCmd(ret,
                new List<Object> { Channel, SlotIndex, Command }, cmdreturninfo
                );
            if (ret)
            {
                List<Prop_Text> itemsource = new List<Prop_Text>();
                Text = "";
                // Element 0 is not used. Example: a reply of [x, 0x03, 0xE8] gives (3 << 8) + 232
                // = 1000. A reply shorter than three elements shows "--" with ret still true.
                if (cmdreturninfo.Count >= 3)
                {
                    int data = ((byte)cmdreturninfo[1] << 8) + (byte)cmdreturninfo[2];

                    Text = data.ToString(); 
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--", and returns false.
                Text = "";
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

            // The address bytes are the channel and the slot index plus one.
            ret = tcpcmd._DoCmd(ret,
                new List<Object> { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, Parameter, exPara },
                cmdreturninfo
            );
            if (ret)
            {
                if (cmdreturninfo.Count >= 2)
                {
                    // Elements 0 and 1 form the value big-endian: 0xFD, 0xE8 gives 65000.
                    int data = ((byte)cmdreturninfo[0] << 8) + (byte)cmdreturninfo[1];

                    Text = data.ToString(); 
                }
            }
            /////////////////////////////////// end of updating

            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_79 cmd2_79 = new Cmd2_79();

            bool ret = true;
            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Command = 0x08;
            // In the save paths _checkinput has already passed, so the value is 1..65000 here.
            // Example: 65000 is 0xFDE8, giving HighValue 0xFD and LowValue 0xE8, sent high first.
            int Hvalue = Convert.ToUInt16(this.TextValue);
            byte LowValue = (byte)(Hvalue & 0xFF);
            byte HighValue = (byte)((Hvalue & 0xFF00) >> 8);

            ret = cmd2_79._DoCmd(ret,
                new List<Object> { Channel, SlotIndex, Command, HighValue, LowValue },
                cmdreturninfo
                );
            if (ret)
            {
                List<Prop_Text> itemsource = new List<Prop_Text>();
                // Text is cleared on any successful command, but TextValue only when the reply has
                // at least one element.
                Text = "";
                if (cmdreturninfo.Count >= 1)
                {
                    this.TextValue = "";
                }
                else
                {
                    // An empty reply keeps the typed input while ret stays true.
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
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

            // The same split as the serial save: 1000 gives dstH 0x03 and dstL 0xE8.
            int src = System.Convert.ToUInt16(this.TextValue);
            byte dstL = (byte)(src & 0xFF);
            byte dstH = (byte)((src & 0xFF00) >> 8);

            ret = tcpcmd._DoCmd(ret,
                new List<Object> { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, Parameter, exPara, dstH, dstL }, cmdreturninfo
            );
            if (ret)
            {
                // Here an empty reply is the success case and clears both fields.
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
        /// <summary>
        /// Accepts 1 to 0xFDE8 (65000). Text that is not a number returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            int data;
            // int.TryParse also returns false for null and for numbers beyond int range, so no
            // exception reaches the save paths.
            if (int.TryParse(this.TextValue, out data) && (data >= 0x0001) && (data <= 0xFDE8))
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
