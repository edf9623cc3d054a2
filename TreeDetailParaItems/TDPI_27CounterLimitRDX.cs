/*
 * Reads and writes a 16-bit limit value for one channel and slot. It uses one of two paths: a
 * command path built on Cmd2_84 (read) and Cmd2_79 (write), or a TCP path built on
 * TcpPara02_R_2byte and TcpPara02_W_2byte. Each overridden update or save hook receives the result
 * of an earlier step in ret and acts only when it is true. The non-slot hooks return false, and
 * the slot Master TCP hooks pass ret through unchanged. Reads put the decoded number in Text,
 * while saves take TextValue, range-check it in _checkinput and send it high byte first, with 27
 * after the channel and slot.
 */
using System ;
using System . Collections . Generic ;
using System . Linq ;
using System . Text ;
using Quabelix . AddCommand ;
using Quabelix . TCPParameterComand ;

using Quabelix . Props ;

namespace Quabelix . TreeDetailParaItems
{
    //---------------- counter limit rdx
    public class TDPI_27CounterLimitRDX : TreeDetailParaItem
    {
        override public string Collection_Name
        {
            get
            {
                return "Ch27:Counter Limit Value(1k-65000k)";
            }
        }

        //--------- update 
        protected override bool _updateMaster(bool ret)
        {
            // Returns false whatever ret holds, so a caller chaining ret sees this step as failed.
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                // Both slot update hooks, this one and _updateSlotMSlave, go to the same
                // command-path read.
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
            // No request is made for the slot Master TCP case; ret comes back exactly as received.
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

        //----------save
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
                // Validation comes first, so an entry that is not an integer from 1 to 65000
                // returns false and nothing is sent.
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
        /// The range check runs before the TCP write.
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

        //----- private
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Sends the channel, slot index and 27 through Cmd2_84 and decodes the reply into Text.
        /// Text and TextValue are cleared first, so a failed read leaves no earlier value on
        /// display.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_84 cmd1 = new Cmd2_84();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)27;
            ret = cmd1._DoCmd(ret, new List<object> 
            {
                Channel,
                Slot,
                MasterOrSlave
              
            }, OutValues);
            if (ret)
            {
                List<Prop_Text> CfgGridList = new List<Prop_Text>();
                Text = "";
                // A reply shorter than three items shows "--". Item 0 is not used, and items 1 and
                // 2 hold the value high byte first.
                if (OutValues.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // Example: items 1 and 2 of 0x01 and 0x2C give 256 + 44 = 300. Each (byte)
                    // cast unboxes an object, so every reply item must be a boxed byte.
                    int h = ((UInt16)((byte)OutValues[1] << 8) + (byte)OutValues[2]);
                    Text = h.ToString();
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }
        /// <summary>
        /// The TCP read addresses the slot with a two-byte array of the channel and the slot index
        /// plus one, followed by 27 and a zero StorageZel byte.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara02_R_2byte cmd1 = new TcpPara02_R_2byte();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)27;
            byte StorageZel = (byte)0x00;
            ret = cmd1._DoCmd(ret, new List<object> 
            {
                 new byte[]{Channel, (byte)(Slot+1)},
                MasterOrSlave,
                StorageZel
              
            }, OutValues);
            if (ret)
            {
                // Here the value starts at item 0, and a reply with fewer than two items leaves
                // Text empty instead of "--". Example: 0x03, 0xE8 gives 768 + 232 = 1000.
                if (OutValues.Count >= 2)
                {
                    int h = ((byte)OutValues[0] << 8) + (byte)OutValues[1];
                    Text = h.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// Convert.ToUInt16 throws on text that is not a number or lies outside 0 to 65535. The
        /// callers' 1 to 65000 check in _checkinput keeps such text from reaching it.
        /// </summary>
        private bool _dosaveslot()
        {
           
            Cmd2_79 cmd1 = new Cmd2_79();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)27;
            UInt32 _value = System.Convert.ToUInt16(TextValue);
            // VH takes the low byte and VL the high byte, and VL is sent first. Example: 1000 is
            // 0x03E8, giving VL 0x03 and VH 0xE8.
            byte VH = (byte)(_value & 0xff);
            byte VL = (byte)((_value & 0xff00) >> 8);
            ret = cmd1._DoCmd(ret, new List<object> 
            {
                Channel,
                Slot,
                MasterOrSlave,
                VL,
                VH
              
            }, OutValues);
            if (ret)
            {
                List<Prop_Text> CfgGridList = new List<Prop_Text>();
                Text = "";
                // After a successful write Text is cleared. TextValue is cleared only when the
                // command returned output and otherwise stays as entered, as it also does after a
                // failure.
                if (OutValues.Count < 1)
                {
                    TextValue = TextValue;
                }
                else
                {

                    TextValue = "";
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// Writes over TCP with the same address array, 27, zero StorageZel byte and high-then-low
        /// value bytes as the read and command-path write.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte cmd1 = new TcpPara02_W_2byte();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)27;
            byte StorageZel = (byte)0x00;

            UInt32 _value = System.Convert.ToUInt16(TextValue);
            byte VH = (byte)(_value & 0xff);
            byte VL = (byte)((_value & 0xff00) >> 8);
            ret = cmd1._DoCmd(ret, new List<object> 
            {
                new byte[]{Channel, (byte)(Slot+1)},
                MasterOrSlave,
                StorageZel,
                VL,
                VH
              
            }, OutValues);
            if (ret)
            {

                // This reply test runs the other way from _dosaveslot: an empty reply clears both
                // Text and TextValue, while a non-empty reply or a failure keeps TextValue.
                if (OutValues.Count == 0)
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
        /// Acts as the gate for every saving hook that sends TextValue. The upper bound of 65000
        /// stays below the UInt16 maximum of 65535 that both save paths convert to.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            // Non-numeric or null text fails the test.
            int _vh;
            if (int.TryParse(TextValue, out _vh) && _vh >= 1 && _vh <= 65000)
            {
                ret = true;
            }
            else
            {
            }

            return ret;
        }

        /// <summary>
        /// No follow-up work after an update; the result is always true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    
}
