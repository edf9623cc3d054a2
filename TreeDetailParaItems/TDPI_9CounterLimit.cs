using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Parameter item for the 16-bit counter limit of channel 9, entered and shown in decimal.
    /// </summary>
    public class TDPI_9CounterLimit:TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch9:Counter Limit Value(1k-65000k)";
            }
        }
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
        bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_84 cmd_2_84 = new AddCommand.Cmd2_84();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int ch_index = 9;    //总通道号9
            ret = cmd_2_84._DoCmd(ret,
                new List<object>() { channel, slot_index,ch_index },
                recvdata);
            if (ret)
            {

                List<Prop_Text> ValueList = new List<Prop_Text>();
                Text = "";


                if (recvdata.Count>= 3)
                {
                    // The limit arrives high byte first in reply bytes 1 and 2; byte 0 is skipped.
                    // Example: 0x03, 0xE8 gives 1000.
                    int value = ((byte)recvdata[1] << 8) + ((byte)recvdata[2]);
                    Text = value.ToString();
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

        bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte cmd_tcp = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            byte ch_index = 9;    //总通道号9
            byte ble_para = 0;        //固定为0
            ret = cmd_tcp._DoCmd(ret,
                new List<object>()
                                {new byte[]{(byte)channel, (byte)(slot_index+1)},
                                (byte)ch_index, ble_para},
                recvdata);
            if (ret)
            {
                if (recvdata.Count>= 2)
                {
                    // Over TCP the reply holds only the two value bytes, high byte first.
                    int value = ((byte)recvdata[0] << 8) + ((byte)recvdata[1]);
                    Text = value.ToString();
                }
            }

            return ret;
        }

        bool _dosaveslot()
        {
            AddCommand.Cmd2_79 cmd_2_79 = new AddCommand.Cmd2_79();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int ch_index = 9;    //总通道号9
            // Parsing as UInt16 throws for text outside 0 to 65535 or non-decimal text.
            int dot_time = Convert.ToUInt16(TextValue);    
            byte dot_time_l = (byte)(dot_time & 0xff);
            // Sent high byte first to match the read order. Example: 65000 splits into 0xFD, 0xE8.
            byte dot_time_h = (byte)((dot_time & 0xff00) >> 8);

            ret = cmd_2_79._DoCmd(ret,
                new List<object>
                                {
                                    channel, slot_index, ch_index,
                                    (byte)dot_time_h, (byte)dot_time_l 
                                },
                recvdata);
            if (ret)
            {


                List<Prop_Text> ValueList = new List<Prop_Text>();
                Text = "";


                // A reply of at least one byte counts as success and clears the entry field.
                if (recvdata.Count >=1)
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
        bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd_tcp = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int ch_index = 9;    //总通道号9
            byte ble_para = 0;        //固定为0
            int value = Convert.ToUInt16(TextValue);
            byte value_l = (byte)(value&0xff);
            byte value_h = (byte)((value&0xff00)>>8);

            ret = cmd_tcp._DoCmd(ret,
                new List<object>()
                                {new byte[]{(byte)channel, (byte)(slot_index+1)},
                                (byte)ch_index, ble_para,  
                                (byte)value_h, (byte)value_l 
                                },
                recvdata);
            if (ret)
            {
                // For the TCP write an empty reply means success, the opposite of the serial
                // check.
                if (recvdata.Count == 0)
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
        /// Allowed range is 1 to 65000; non-numeric text returns false.
        /// </summary>
        bool _checkinput()
        {
            bool ret = false;
            int data;
            if (int.TryParse(TextValue, out data) && data >= 1 && data <= 65000)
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
