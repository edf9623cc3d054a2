/*
 * Reads and writes a 16-bit counter limit at data index 2 for one channel and slot. It uses
 * Cmd2_84 and Cmd2_79 over serial, and the TcpPara02 read and write classes over TCP. Reads turn
 * two big-endian reply bytes into decimal text in Text. Each slot save validates TextValue with
 * _checkinput before splitting it into high and low bytes for the write. Slot overrides act only
 * on a true incoming ret, the non-slot master and slave overrides return false, and the master TCP
 * overrides send nothing and return ret as given.
 */
using System;
using System.Collections.Generic;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_2CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The label's 1 to 65000 range corresponds to the bounds in _checkinput.
                return "Ch2:Counter Limit Value(1k-65000k)";
            }
        }

        /// <summary>
        /// The non-slot update and save paths report failure whatever ret holds.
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
        /// The check runs before the write, so a value outside 1 to 65000 returns false without any
        /// command being sent.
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
        /// Clearing both fields before the Cmd2_84 request means a failed or short read cannot
        /// leave the previous value displayed.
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
                // Element 0 is skipped; elements 1 and 2 hold the value high byte first, so 0x00
                // and 0x64 give 100. Fewer than three elements shows "--". Elements must be boxed
                // bytes or the cast throws.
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
        /// Over TCP the slot is one-based, so slot index 2 is sent as byte 3, paired with the
        /// channel and followed by index 2 and group 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara02_R_2byte tcp = new TcpPara02_R_2byte();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte dataindex = 2;
            byte group = 0x00;

            ret=tcp._DoCmd(ret, new List<object>{new byte[]{(byte)ch,(byte)(slot+1)},dataindex,group}, retvalue);
            if (ret)
            {
                // The TCP reply carries the value from element 0. A failure or a reply under two
                // elements leaves Text as the empty string set on entry.
                if (retvalue.Count >= 2)
                {
                    int ivalue = ((byte)retvalue[0] << 8) + (byte)retvalue[1];
                    Text = ivalue.ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();
            bool ret=true;
            List<object> retvalue=new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;
            // Example: 1000 is 0x03E8, so bmsb is 0x03 and blsb is 0xE8, sent in that order.
            int i_datavalue = System.Convert.ToUInt16(TextValue);
            byte blsb = (byte)(i_datavalue&0xFF);
            byte bmsb = (byte)((i_datavalue&0xFF00)>>8);


            ret=cmd._DoCmd(ret, new List<object>{ch,slot,dataindex,bmsb,blsb}, retvalue);
            if (ret)
            {
                List<Prop_Text> presentvalue = new List<Prop_Text>();
                // Text is cleared on any successful write; TextValue is cleared only when the
                // reply has at least one element.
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
        /// The TCP write relies on _checkinput having passed, as _saveSlotMSlaveTCP ensures, and
        /// appends the high and low bytes after the one-based slot, index and group.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte tcp = new TcpPara02_W_2byte();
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
                // For the TCP write an empty reply counts as done and clears both fields; anything
                // else keeps TextValue.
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
        /// Inclusive 1 to 65000 range; text that is null, empty or not a number fails the check.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int ivalue;
            // Examples: "0" and "65001" fail the bounds, and "12.5" fails TryParse.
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
        /// No follow-up work after an update; reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
