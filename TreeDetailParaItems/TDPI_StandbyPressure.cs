/*
 * Handles one 16-bit slot parameter through the TcpPara02 read and write commands, and only in the
 * slot-slave TCP mode; every other update and save hook in this file returns false. An update
 * clears Text and TextValue, reads two bytes for the channel and slot, and shows them joined as a
 * big-endian number. A save accepts TextValue only as an integer from 0 to 1050. It then writes
 * the value as a high byte followed by a low byte. A false ret passed into either hook skips the
 * command and is returned unchanged.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_StandbyPressure : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Standby Pressure"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // Runs only when the caller's ret is still true.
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
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // The range check guards the later Convert.ToUInt16 call, which would throw on
                // text it cannot parse. When the check fails, no write is sent.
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
            return false;
        }

        private bool _doupdateslottcp()
        {
            // Clearing first means a failed read or a short reply leaves an empty display rather
            // than an old value.
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara02_R_2byte cmd2_2A = new Quabelix.TCPParameterComand.TcpPara02_R_2byte();
              bool ret = true;
            List<object> str = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte rw1 = 254;
            byte rw2 = 0;
            // Channel and slot index plus one form the two-byte address; rw1 and rw2 go in as
            // given.
            ret = cmd2_2A._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, rw1, rw2 }, str);
            
            if (ret)
            {
                if (str.Count >= 2)
                {
                    // Example: str[0]=0x04, str[1]=0x1A gives 4*256+26 = 1050, the top of the
                    // accepted range. Entries must be boxed bytes for the casts to succeed.
                    int value = ((byte)str[0] << 8) + (byte)str[1];

                    Text = value.ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara02_W_2byte cmd2_2B = new Quabelix.TCPParameterComand.TcpPara02_W_2byte();
            bool ret = true;
            List<object> str = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte rw1 = 254;
            byte rw2 = 0;

            // For "1050", tmp_Value4_3 is 0x04 and tmp_Value4_4 is 0x1A. The high byte is placed
            // before the low byte in the command list.
            Int32 tmp_Value = Convert.ToUInt16(TextValue);
            Byte tmp_Value4_4 = (Byte)(tmp_Value & 0xFF);
            Byte tmp_Value4_3 = (Byte)((tmp_Value & 0xFF00) >> 8);
            ret = cmd2_2B._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, rw1, rw2, tmp_Value4_3, tmp_Value4_4 }, str);
            
            if (ret)
            {
                // An empty reply is treated as success and clears both text fields.
                if (str.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
           
            return ret;
        }

        private bool _checkinput()
        {
            bool ret = false;
            Int32 value;
            if (!Int32.TryParse(TextValue, out value))
            {
                return false;
            }

            // Values from 0 to 1050 inclusive pass; anything else returns false.
            if ((value >= 0) && (value <= 1050))
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }
   
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
