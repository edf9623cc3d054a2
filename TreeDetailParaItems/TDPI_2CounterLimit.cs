/*
 * Reads and writes a 16-bit counter limit at data index 2 for one channel and slot, over serial
 * commands or TCP commands depending on which slot override the base class calls. Reads decode two
 * big-endian reply bytes into decimal text in Text. Saves first run _checkinput on TextValue, then
 * split the number into high and low bytes and send them. Every slot override acts only when the
 * incoming ret is true. The non-slot master and slave overrides return false, and the master TCP
 * overrides send nothing and return ret unchanged.
 */
using System;
using System.Collections.Generic;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_2CounterLimit : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The range in the label matches the 1 to 65000 bounds that _checkinput enforces.
                return "Ch2:Counter Limit Value(1k-65000k)";
            }
        }

        /// <summary>
        /// The non-slot update and save overrides report failure regardless of ret.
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
        /// <summary>
        /// Order matters here: _checkinput must pass before _dosaveslot converts TextValue. A
        /// failed check returns false, sends no command and leaves TextValue as typed.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret =_checkinput();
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
        /// The TCP save applies the same range check as the serial paths before writing.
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
                ret= _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Serial read through Cmd2_84. Both fields are cleared first, so a failure never shows a
        /// stale value.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Cmd2_84 cmd = new Cmd2_84();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;

            ret = cmd._DoCmd(ret, new List<object> { ch, slot, dataindex }, retvalue);
            if (ret)
            {
                List<Prop_Text> presentvalue = new List<Prop_Text>();
                Text = "";
                // Element 0 of the reply is skipped, and elements 1 and 2 are the high and low
                // bytes, so boxed 0x03 and 0xE8 give 1000. A shorter reply shows "--". Each
                // element must be a boxed byte for the unboxing cast.
                if (retvalue.Count >= 3)
                {
                    int ivalue = ((byte)retvalue[1] << 8) + (byte)retvalue[2];
                    Text = ivalue.ToString();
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
        /// The TCP read sends the slot one-based (index 0 becomes byte 1) together with the
        /// channel, then index 2 and group 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara08_R_2byte tcp = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte dataindex = 2;
            byte group = 0x00;

            ret=tcp._DoCmd(ret, new List<object>{new byte[]{(byte)ch,(byte)(slot+1)},dataindex,group}, retvalue);
            if (ret)
            {
                // The value starts at element 0 here. A failed or short reply leaves Text empty
                // rather than "--".
                if (retvalue.Count >= 2)
                {
                    int ivalue = ((byte)retvalue[0] << 8) + (byte)retvalue[1];
                    Text = ivalue.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// ToUInt16 throws on empty, non-numeric or over-65535 text; _checkinput has already returned
        /// false for text that is not a number.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();
            bool ret=true;
            List<object> retvalue=new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;
            // Worked split: 65000 is 0xFDE8, giving bmsb 0xFD and blsb 0xE8. The high byte is sent
            // first, matching the order the read decodes.
            int i_datavalue = System.Convert.ToUInt16(TextValue);
            byte blsb = (byte)(i_datavalue&0xFF);
            byte bmsb = (byte)((i_datavalue&0xFF00)>>8);


            ret=cmd._DoCmd(ret, new List<object>{ch,slot,dataindex,bmsb,blsb}, retvalue);
            if (ret)
            {
                List<Prop_Text> presentvalue = new List<Prop_Text>();
                // A successful write clears Text. TextValue is cleared only if the reply has at
                // least one element; otherwise it keeps the typed value.
                Text = "";
                if (retvalue.Count >= 1)
                {
                    TextValue = "";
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
        /// The TCP write sends the same high-then-low byte pair after the one-based slot, index 2
        /// and group 0. It depends on _checkinput having run first, as _saveSlotMSlaveTCP does.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte tcp = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;
            byte group = 0x00;
            int i_datavalue = System.Convert.ToUInt16(TextValue);
            byte blsb = (byte)(i_datavalue & 0xFF);
            byte bmsb = (byte)((i_datavalue & 0xFF00) >> 8);

            ret=tcp._DoCmd(ret, new List<object>{new byte[]{(byte)ch,(byte)(slot+1)},(byte)dataindex,group,bmsb,blsb}, retvalue);
            if (ret)
            {
                // Unlike the serial save, success here is an empty reply, which clears both Text
                // and TextValue.
                if (retvalue.Count == 0)
                {
                    Text = "";
                    TextValue = "";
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
        /// Accepts 1 to 65000 inclusive. Text that is null, empty or not a number returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int ivalue;
            // TryParse rejects decimals and values beyond int range, so "65000.5" fails, and 0
            // fails the lower bound.
            if (int.TryParse(TextValue, out ivalue) && (ivalue >= 1) && ivalue<=65000)
            {
                ret = true;
            }
            else
            {
            }
            return ret;
    }
        /// <summary>
        /// Nothing to do after an update; returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
