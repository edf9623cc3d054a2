/*
 * Reads a 32-bit ON/OFF counter value for one channel and slot and writes a fixed zero to it. The
 * command path uses Cmd2_80 and Cmd2_76, and the TCP path uses TcpPara03_R_4byte and TcpPara04_W.
 * Its code and display label match TDPI_27OnOffCountValue except for those two TCP command
 * classes. The update and save hooks pass a ret flag along and act only while it is true. The
 * non-slot hooks return false, and the slot Master TCP hooks leave ret unchanged. Every request
 * carries 27 after the channel and slot.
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
    public class TDPI_27OnOffCountValueRDX : TreeDetailParaItem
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
            // Returns false regardless of the incoming ret.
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
            // Slot Master over TCP performs no read; ret is passed straight back.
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
                // No range check precedes this call because the write carries only constant zero
                // bytes.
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
        /// Reads over the command path with Cmd2_80. Text and TextValue are emptied first, so a
        /// failed request leaves the display blank.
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
                // Fewer than five reply items gives "--". Otherwise item 0 is ignored and items 1
                // to 4 are combined high byte first.
                if (OutValues.Count < 5)
                {
                    Text = "--";
                }
                else
                {
                    // Example: 0x00, 0x01, 0x00, 0x00 in items 1 to 4 give 65536. The (byte) casts
                    // unbox, so each item must be a boxed byte.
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
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // The TCP read uses TcpPara03_R_4byte, addressed by a byte array of the channel and
            // the slot index plus one, with 27 and a zero StorageZel byte.
            TcpPara03_R_4byte cmd1 = new TcpPara03_R_4byte();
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
                // The TCP reply value starts at item 0. A reply shorter than four items leaves
                // Text empty, with no "--" marker.
                if (OutValues.Count >= 4)
                {
                    int h = ((byte)OutValues[0] << 24) + ((byte)OutValues[1] << 16) + ((byte)OutValues[2] << 8) + (byte)OutValues[3];
                    Text = h.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            // Writes four zero bytes after the channel, slot index and 27 through Cmd2_76;
            // TextValue is not read.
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
                // Text is cleared after success, and TextValue only when the command returned
                // output. A failed write keeps TextValue.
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
            // TextValue is emptied before the TCP write, so it ends blank whether or not
            // TcpPara04_W succeeds.
            this.TextValue = "";
            TcpPara04_W cmd1 = new TcpPara04_W();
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
                // Text is cleared only by a successful, empty reply; a non-empty reply or a
                // failure keeps it.
                if (OutValues.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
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
