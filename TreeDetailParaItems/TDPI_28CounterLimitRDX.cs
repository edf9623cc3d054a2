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
    public class TDPI_28CounterLimitRDX : TreeDetailParaItem
    {
        /// <summary>
        /// The RDX channel 28 limit uses the same TCP commands as channel 27 RDX, with channel byte
        /// 28.
        /// </summary>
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

        //----------save
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The range check runs before the serial write.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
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
        /// Serial read; both fields are cleared up front so a failure leaves them empty.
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
                if (OutValues.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // Bytes 1 and 2 big-endian after a skipped byte 0, e.g. 0x00,0x0A gives 10.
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
            // The RDX variant uses TcpPara02 for reads, where the non-RDX page uses TcpPara08.
            TcpPara02_R_2byte cmd1 = new TcpPara02_R_2byte();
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
                if (OutValues.Count >= 2)
                {
                    // High byte then low byte.
                    int h = ((byte)OutValues[0] << 8) + (byte)OutValues[1];
                    Text = h.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            Cmd2_79 cmd1 = new Cmd2_79();
            bool ret = true;
            List<object> OutValues = new List<object>();
            byte Channel = (byte)TDIInfo_List.Channel.Content;
            byte Slot = (byte)TDIInfo_List.SlotIndex.Content;
            byte MasterOrSlave = (byte)28;
            // Throws on empty or out-of-range text; callers on the serial path check first.
            UInt32 _value = System.Convert.ToUInt16(TextValue);
            // Bytes go out high first: 300 is sent as 0x01,0x2C.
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
                // A non-empty reply clears the entry; an empty one leaves it.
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
            // The RDX variant writes over TCP with TcpPara02_W_2byte.
            TcpPara02_W_2byte cmd1 = new TcpPara02_W_2byte();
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

                // An empty reply clears both fields; otherwise the typed value is kept.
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
        private bool _checkinput()
        {
            bool ret = false;

            // Non-numeric text is rejected; the accepted range is 1 to 65000 inclusive.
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

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    
}
