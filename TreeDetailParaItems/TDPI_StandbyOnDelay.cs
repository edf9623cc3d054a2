/*
 * Reads and writes one 16-bit slot parameter over the TCP parameter commands, and only in the
 * slot-slave TCP mode; every other update and save hook in this file returns false whatever ret it
 * is given. An update clears the shown text, sends a TcpPara06 read addressed by channel and slot,
 * and joins two big-endian reply bytes into a decimal number in Text. A save first checks that
 * TextValue is an integer from 0 to 9999. It then splits the number into a high and a low byte and
 * sends them with the TcpPara06 write.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_StandbyOnDelay : TreeDetailParaItem 
    {
        public override string Collection_Name
        {
            get { return "Standby On Delay"; }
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
        /// <summary>
        /// The incoming ret gates the read: when an earlier step already failed, no command is sent
        /// and false passes straight through.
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
            // Validation must come first, because _dosaveslottcp converts TextValue with
            // Convert.ToUInt16, which throws on non-numeric or out-of-range text. A failed check
            // returns false without sending anything.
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
            return false;
        }

        private bool _doupdateslottcp()
        {
            // Both fields are cleared before the read, so a failed command or a reply shorter than
            // two bytes leaves the display empty instead of showing an old value.
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara06_R_2byte cmd2_2A = new Quabelix.TCPParameterComand.TcpPara06_R_2byte();
            bool ret = true;
            List<object> str = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;

            byte rw1 = 254;
            byte rw2 = 0;

            // The address is a two-byte array of channel and slot index plus one; rw1 and rw2 are
            // passed unchanged.
            ret = cmd2_2A._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, rw1, rw2 }, str); 

            if (ret)
            {
                if (str.Count >= 2)
                {
                    // Reply bytes are big-endian: str[0]=0x03 and str[1]=0xE8 give 3*256+232 =
                    // 1000. Each entry must be a boxed byte, or the unboxing cast throws.
                    int value = ((byte)str[0] << 8) + (byte)str[1];

                    Text = value.ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara06_W_2byte cmd2_2B = new Quabelix.TCPParameterComand.TcpPara06_W_2byte();
            bool ret = true;
            List<object> str = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;

            byte rw1 = 254;
            byte rw2 = 0;

            // For TextValue "1000", the high byte is 0x03 and the low byte is 0xE8. They are sent
            // high first, in the same order the read decodes them.
            Int32 tmp_Value = Convert.ToUInt16(TextValue);
            Byte tmp_Value4_4 = (Byte)(tmp_Value & 0xFF);
            Byte tmp_Value4_3 = (Byte)((tmp_Value & 0xFF00) >> 8);

            ret = cmd2_2B._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, rw1, rw2, tmp_Value4_3, tmp_Value4_4 }, str);
           
            if (ret)
            {
                // An empty reply counts as success and clears both the shown text and the input.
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
            // Empty or non-numeric text returns false.
            Int32 value;
            if (!Int32.TryParse(TextValue, out value))
            {
                return false;
            }

            // Accepted range is 0 to 9999 inclusive, so the value always fits the two bytes
            // written.
            if ((value >= 0) && (value <= 9999))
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
