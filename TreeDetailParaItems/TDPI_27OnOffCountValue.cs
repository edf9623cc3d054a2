/*
 * Reads a 32-bit ON/OFF counter value for one channel and slot and writes a fixed zero to it. The
 * command path uses Cmd2_80 and Cmd2_76, and the TCP path uses TcpPara09_R_4byte and
 * TcpPara0A_W_1byte. The hooks chain a ret flag and act only when it is true: the non-slot hooks
 * return false, and the slot Master TCP hooks do nothing. Reads decode the reply high byte first
 * into Text. No save reads TextValue, so no input check runs before a write, and 27 follows the
 * channel and slot in every request.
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
    //---------------- onoff count value
    public class TDPI_27OnOffCountValue : TreeDetailParaItem
    {
        override public string Collection_Name
        {
            get
            {
                return "Ch27:ON/OFF Counter Value";
            }
        }

        //--------- update 
        protected override bool _updateMaster(bool ret)
        {
            // Returns false whatever ret holds.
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
            // No request for the slot Master TCP case; ret is returned unchanged.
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
                    // No validation is needed before this call because _dosaveslot sends constant
                    // zero bytes rather than user input.
                    ret = _dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                    ret = _dosaveslot();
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

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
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
        /// Command-path read through Cmd2_80 with the channel, slot index and 27. Text and
        /// TextValue are cleared first, so a failed read shows nothing.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_80 cmd1 = new Cmd2_80();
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
                Text = "";
                // A reply with fewer than five items shows "--". Item 0 is skipped, and items 1 to
                // 4 form the value high byte first.
                if (OutValues.Count < 5)
                {
                    Text = "--";
                }
                else
                {
                    // Example: items 1 to 4 of 0x00, 0x00, 0x01, 0x2C give 256 + 44 = 300. Each
                    // (byte) cast unboxes, so every item must be a boxed byte.
                    int h = ((byte)OutValues[1] << 24) + ((byte)OutValues[2] << 16) + ((byte)OutValues[3] << 8) + ((byte)OutValues[4]);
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
        /// The TCP read sends a two-byte address of the channel and the slot index plus one, then
        /// 27 and a zero StorageZel byte.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara09_R_4byte cmd1 = new TcpPara09_R_4byte();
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
                // Here the value starts at item 0. A reply with fewer than four items leaves Text
                // empty rather than showing "--".
                if (OutValues.Count >= 4)
                {
                    int h =  ((byte)OutValues[0] << 24) + ((byte)OutValues[1] << 16) + ((byte)OutValues[2] << 8) + (byte)OutValues[3];
                    Text = h.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            // Sends the channel, slot index, 27 and four zero bytes through Cmd2_76, whatever
            // TextValue holds.
            Cmd2_76 cmd1 = new Cmd2_76();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)27;
            ret = cmd1._DoCmd(ret, new List<object> 
            {
                Channel,
                Slot,
                MasterOrSlave,
                (byte)0,
                (byte)0,
                (byte)0,
                (byte)0
              
            }, OutValues);
            if (ret)
            {
                Text = "";
                // After success Text is cleared, and TextValue is cleared only if the command
                // returned output. On failure TextValue is kept.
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
        /// Sends a single zero byte through TcpPara0A_W_1byte. Because TextValue is cleared before
        /// sending, it ends up empty whatever the outcome.
        /// </summary>
        private bool _dosaveslottcp()
        {
            this.TextValue = "";
            TcpPara0A_W_1byte cmd1 = new TcpPara0A_W_1byte();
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
                StorageZel,
                (byte)0
            }, OutValues);
            if (ret)
            {
                // Only a successful reply with no items clears Text; any other outcome leaves Text
                // as it was.
                if (OutValues.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text =  Text;
                }
            }
            else
            {
                Text = Text;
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
