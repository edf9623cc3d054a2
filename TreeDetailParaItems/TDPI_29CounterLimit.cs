/*
 * Reads and writes a 16-bit counter limit, parameter 29, for one channel and slot over a slot
 * command path or a TCP path. The base class drives the overridden hooks, and each working hook
 * acts only when the incoming ret is true. Every save hook that writes runs _checkinput first, so
 * TextValue reaches the conversion only as a number from 1 to 65000. Read workers put the value
 * into Text. Write workers split TextValue into high and low bytes and send the high byte first.
 * Master and MSlave hooks always return false, and the SlotMaster TCP hooks only forward ret.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_29CounterLimit : TreeDetailParaItem
    {
        public TDPI_29CounterLimit()
            : base()
        {
            
        }
        public override string Collection_Name { get { return "Ch29:Counter Limit Value(1k-65000k)"; } }

        /// <summary>
        /// Master updates are not handled by this item, so this step fails whatever ret was.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // A false ret from an earlier step skips the device call and is passed on unchanged.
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
            return ret;
        }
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
                // _checkinput must run before _dosaveslot. It limits TextValue to 1 to 65000,
                // which Convert.ToUInt16 can hold, so the conversion there neither throws on text
                // nor overflows.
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
            // No device work is done for a SlotMaster TCP save; ret is simply forwarded.
            return ret;
        }
        /// <summary>
        /// This TCP save calls _checkinput before the write, like the slot save paths.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
            }
            return ret;
        }
       
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Clears both properties, asks the command for parameter 29 at Channel and SlotIndex, and
        /// rebuilds a big-endian 16-bit value from reply items 1 and 2; item 0 is not used.
        /// Example: 0x03, 0xE8 give 1000.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Quabelix.AddCommand.Cmd2_84 cmd = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;
            List<object> pub_List = new List<object>();
            // Content must hold a boxed int, or this unboxing cast throws; the same holds for
            // SlotIndex.
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Slotparam = 29;
            ret = cmd._DoCmd(ret,
            new List<object>() { Channel, SlotIndex,Slotparam }, pub_List);

            if (ret)
            {
                List<Prop_Text> list = new List<Prop_Text>();

                Text = ""; // Property
                // A successful reply with fewer than three items shows "--"; a failed command
                // leaves Text empty.
                if (!(pub_List.Count < 3))
                {
                    // Each reply item must be a boxed byte for the (byte) casts to succeed.
                    int Value = ((byte)pub_List[1] << 8) + (byte)pub_List[2];
                    Text = Value.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";// Property
            }
            return ret;
        }
        /// <summary>
        /// The TCP read sends SlotIndex + 1 as the second address byte and takes the two value
        /// bytes from reply index 0, high byte first. A reply under two items or a failed call
        /// leaves Text empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> pub_List = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Slotparam = 29;
            byte item1 = (byte)0x0;
            ret = cmd._DoCmd(ret,
            new List<object>() { new byte[]{(byte)Channel,(byte)(SlotIndex + 1) }, Slotparam, item1
            }, pub_List);

            if (ret)
            {
                if (!(pub_List.Count < 2))
                {
                    int Value = ((byte)pub_List[0] << 8) + (byte)pub_List[1];
                    this.Text = Value.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// Writes TextValue as two bytes. Example: "65000" is 0xFDE8, so Value2 = 0xFD and Value1 =
        /// 0xE8 are sent in that order, high byte first.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 cmd = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;
            List<object> pub_List = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Slotparam = 29;
            // Convert.ToUInt16 throws on non-numeric text or on values outside 0 to 65535; the
            // save hooks call _checkinput first so this cannot happen.
            int temp = Convert.ToUInt16(this.TextValue);
            byte Value1 = (byte)(temp & 0x00ff);
            byte Value2 = (byte)((temp & 0xff00) >> 8);
            ret = cmd._DoCmd(ret,
            new List<object>() { Channel, SlotIndex, Slotparam, Value2, Value1}, pub_List);

            if (ret)
            {
                List<Prop_Text> list = new List<Prop_Text>();

                this.Text = ""; // Property
                // On success, any reply item clears TextValue; an empty reply or a failed call
                // keeps the entered text.
                if (!(pub_List.Count < 1))
                {
                    this.TextValue = "" ;// Property
                }
                else
                {
                    this.TextValue = this.TextValue;// Property
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return ret;
        }
        /// <summary>
        /// The TCP write sends Channel with SlotIndex + 1, then parameter 29, item1 and the two
        /// value bytes, high byte first. Example: 1000 goes out as 0x03, 0xE8.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> pub_List = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Slotparam = 29;
            byte item1 = (byte)0x0;
            int temp = Convert.ToUInt16(this.TextValue);
            byte Slotparamvalue1 = (byte)(temp & 0x00ff);
            byte Slotparamvalue2 = (byte)((temp & 0xff00) >> 8);
            ret = cmd._DoCmd(ret,
            new List<object>() { new byte[]{(byte)Channel,(byte)(SlotIndex + 1) }, Slotparam, item1  ,
                Slotparamvalue2,Slotparamvalue1}, pub_List);

            if (ret)
            {
                // Only success with an empty reply clears both Text and TextValue; every other
                // outcome keeps TextValue.
                if (pub_List.Count == 0)
                {
                    this.Text = "";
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
        /// No follow-up work is done after an update; success is always reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            
            return ret;
        }
        /// <summary>
        /// A null, empty or non-numeric TextValue fails the check. The check accepts 1 to 65000
        /// inclusive.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            Int32 tempvalue;
            // Example: "65001" parses but fails the upper bound, "0" fails the lower bound, and
            // "1000" passes.
            if (Int32.TryParse(this.TextValue, out tempvalue) && (tempvalue >= 1) && (tempvalue <= 65000))
            {
                ret = true;
            }
            return ret;
        }
    }
}
