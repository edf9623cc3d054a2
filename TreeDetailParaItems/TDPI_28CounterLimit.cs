/*
 * Reads and writes a 16-bit limit value for one channel and slot, with 28 as the third field of
 * every request. On the command path it uses Cmd2_84 to read and Cmd2_79 to write, and over TCP it
 * uses TcpPara08_R_2byte and TcpPara08_W_2byte. Apart from that constant and the TCP classes, it
 * works like TDPI_27CounterLimitRDX. Hooks chain a ret flag and act only when it is true, and the
 * non-slot hooks return false. Saves check TextValue in _checkinput before sending it high byte
 * first, while reads decode the reply into Text.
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
    //---------------- counter limit
    public class TDPI_28CounterLimit : TreeDetailParaItem
    {
        override public string Collection_Name
        {
            get
            {
                return "Ch28:Counter Limit Value(1k-65000k)";
            }
        }

        //--------- update 
        protected override bool _updateMaster(bool ret)
        {
            // Always false, whatever ret holds, so a chained caller treats this step as failed.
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
            // The slot Master TCP case sends nothing; ret is returned untouched.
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
                // An entry outside 1 to 65000, or one that is not an integer, returns false here
                // and no command is built.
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
        /// The value is validated with _checkinput before the TCP write, so out-of-range input is never sent.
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
        /// Reads through Cmd2_84 with the channel, slot index and 28. Text and TextValue are
        /// cleared first, so a failed read shows a blank value.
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
            byte MasterOrSlave = (byte)28;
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
                // A reply with fewer than three items shows "--". Item 0 is skipped, and items 1
                // and 2 are the high and low bytes.
                if (OutValues.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // Example: items 1 and 2 of 0xFD and 0xE8 give 64768 + 232 = 65000. Each
                    // (byte) cast unboxes, so every item must be a boxed byte.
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
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // The TCP read uses an address array of the channel and the slot index plus one, then
            // 28 and a zero StorageZel byte.
            TcpPara08_R_2byte cmd1 = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)28;
            byte StorageZel = (byte)0x00;
            ret = cmd1._DoCmd(ret, new List<object> 
            {
                 new byte[]{Channel, (byte)(Slot+1)},
                MasterOrSlave,
                StorageZel
              
            }, OutValues);
            if (ret)
            {
                // Over TCP the value begins at item 0. With fewer than two items Text stays empty
                // instead of showing "--". Example: 0x00, 0x64 gives 100.
                if (OutValues.Count >= 2)
                {
                    int h = ((byte)OutValues[0] << 8) + (byte)OutValues[1];
                    Text = h.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            // Convert.ToUInt16 throws on non-numeric text or values above 65535. The callers'
            // _checkinput keeps such text from reaching it.
            Cmd2_79 cmd1 = new Cmd2_79();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)28;
            UInt32 _value = System.Convert.ToUInt16(TextValue);
            // VH receives the low byte and VL the high byte, and VL goes first. Example: 65000 is
            // 0xFDE8, giving VL 0xFD and VH 0xE8.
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
                // After success Text is cleared. TextValue is cleared only if the command returned
                // output, and stays as entered otherwise or on failure.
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

        private bool _dosaveslottcp()
        {
            // TCP write with the same address array, 28, zero StorageZel byte and high-then-low
            // value bytes used by the read and command-path write.
            TcpPara08_W_2byte cmd1 = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)28;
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

                // The opposite of _dosaveslot: an empty successful reply clears Text and
                // TextValue, while any output or a failure keeps TextValue.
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
        /// Serves as the gate before both the command-path and TCP writes. Its 65000 ceiling stays
        /// below the 65535 limit of the UInt16 conversion in those writes.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            // Non-numeric text or a value outside 1 to 65000 returns false.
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
        /// No post-update step; true is always returned.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    
}
