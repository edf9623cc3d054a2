/*
 * Reads and writes item 1, a 16-bit counter limit, on a slot. The serial path uses Cmd2_84 to read
 * and Cmd2_79 to write; the TCP path uses TcpPara08_R_2byte and TcpPara08_W_2byte. Each slot-level
 * override acts only while the incoming ret is true. Every save hook calls _checkinput before its
 * worker, and that order is what lets the workers call Convert.ToUInt16 on TextValue without a
 * format or overflow exception. Reads show the limit in Text as a decimal number; writes split
 * TextValue into a high and a low byte. The non-slot master and MSlave overrides return false.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Ch1:Counter Limit Value(1k-65000k)
    /// </summary>
    public class TDPI_1CounterLimit : TreeDetailParaItem
    {
        public override string Collection_Name
        {

            get { return "Ch1:Counter Limit Value(1k-65000k)"; }

        }
        /// <summary>
        /// The non-slot master update is not supported and returns false regardless of ret.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // The read runs only if no earlier step has failed.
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
                // Validation comes first. Empty text, non-numeric text or a value outside 1..65000
                // fails the save without contacting the device.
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
            if (ret)
            {                
            }
            return ret;
        }

        /// <summary>
        /// This TCP save validates the range with _checkinput before calling the write.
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
        /// Serial read of item 1. Text and TextValue are blanked first, so a failed command shows
        /// nothing.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_84 cmd = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 1;
            // The arguments are channel, slot index as stored and item 1.
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od }, Rev);
            if (ret)
            {
                Text = "";
                // Three elements are needed: one leading element, then the high and low byte.
                // Example: Rev[1]=0xFD and Rev[2]=0xE8 give 65000.
                if (Rev.Count >= 3)
                {
                    int code = (((byte)Rev[1] << 8) + (byte)Rev[2]);
                    Text = code.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }
        /// <summary>
        /// TCP read. A reply shorter than two elements leaves Text empty rather than "--".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara08_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();
            bool ret = true;
            List<object> Rev = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            byte od = 1;
            byte dummy1 = 0;
            // The address array carries channel and slot + 1, so slot index 0 is sent as 1. Item 1
            // and a zero byte follow.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1 }, Rev);
            if (ret)
            {
                if (Rev.Count >= 2)
                {
                    // The value starts at Rev[0]: 0x03,0xE8 gives 1000. Each element must be a
                    // boxed byte for the unboxing cast.
                    int code = (((byte)Rev[0] << 8) + (byte)Rev[1]);
                    Text = code.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial write of the limit. It relies on _checkinput having passed; on empty or
        /// unparseable text Convert.ToUInt16 would throw.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 cmd = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 1;
            // The value is split high byte first. Example: 65000 is 0xFDE8, so hi is 0xFD and lo
            // is 0xE8, sent after channel, slot and item.
            UInt16 value = Convert.ToUInt16(TextValue);
            byte lo = (byte)(value & 0xFF);
            byte hi = (byte)((value & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od, hi, lo }, Rev);
            if (ret)
            {
                Text = "";
                // Text is cleared on any successful command; TextValue is cleared only when the
                // reply is non-empty.
                if (Rev.Count >= 1)
                {
                    TextValue =""; ;
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// Accepts 1..65000 inclusive. Empty, non-numeric or out-of-range text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int v1;
            if (int.TryParse(TextValue, out v1) && (v1 >= 1) &&(v1 <= 65000)) 
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// TCP write. It uses the same byte split and depends on the same earlier validation.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            byte od = 1;
            byte dummy1 = 0;
            UInt16 value = Convert.ToUInt16(TextValue);
            byte lo = (byte)(value & 0xFF);
            byte hi = (byte)((value & 0xFF00) >> 8);
            // The payload is address, item 1, a zero byte, then hi and lo; a limit of 1000 goes
            // out as 0x03, 0xE8.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1,hi,lo }, Rev);
            if (ret)
            {
                // On this path an empty reply means success and clears both Text and TextValue.
                if (Rev.Count == 0)
                {
                    Text = "";
                    TextValue = ""; ;
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }
       
        /// <summary>
        /// There is no post-update work; the method always reports true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;

        }
    }
}
