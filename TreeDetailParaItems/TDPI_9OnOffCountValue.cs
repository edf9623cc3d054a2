/*
 * Reads a 32-bit counter for channel 9 of the selected slot and shows it in decimal, and its save
 * path sends zero values for that channel. The AddCommand path reads with Cmd2_80 and writes with
 * Cmd2_76; the TCP path uses TcpPara09_R_4byte to read and TcpPara0A_W_1byte to write. Neither
 * save uses the contents of Text or TextValue. The non-slot master and MSlave paths return false,
 * and the slot master TCP paths pass ret through unchanged.
 */
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_9OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch9:ON/OFF Counter Value";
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
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }
        /// <summary>
        /// Reply item 0 is skipped, and items 1 to 4 form the counter with the most significant
        /// byte first. A reply shorter than five items shows "--".
        /// </summary>
        bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_80 cmd_2_80 = new AddCommand.Cmd2_80();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int ch_index = 9;    //总通道号9
            ret = cmd_2_80._DoCmd(ret,
                new List<object>() { channel, slot_index,ch_index },
                recvdata);
            if (ret)
            {
                Text = "";
                if (recvdata.Count>= 5)
                {
                    // Example: items 1 to 4 of 0x00, 0x01, 0x02, 0x03 give 65536 + 512 + 3 =
                    // 66051. Because the sum is an int, a top byte of 0x80 or more yields a
                    // negative number.
                    int value = ((byte)recvdata[1] << 24) +((byte)recvdata[2] << 16) +((byte)recvdata[3] << 8) +((byte)recvdata[4]);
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
        /// <summary>
        /// The TCP reply has no leading item, so bytes 0 to 3 hold the counter with the most
        /// significant byte first. The slot is sent as slot_index plus one, and a reply shorter
        /// than four items leaves Text as "".
        /// </summary>
        bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara09_R_4byte cmd_tcp = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int ch_index = 9;    //总通道号9
            byte ble_para = 0;        //固定为0
            ret = cmd_tcp._DoCmd(ret,
                new List<object>() { new byte[] { (byte)channel, (byte)(slot_index + 1) }, 
                    (byte)ch_index, ble_para },
                recvdata);
            if (ret)
            {
                if (recvdata.Count>= 4)
                {
                    int value = ((byte)recvdata[0] << 24) + ((byte)recvdata[1] << 16) + ((byte)recvdata[2] << 8) + ((byte)recvdata[3]);
                    Text = value.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// Sends Cmd2_76 for channel 9 with four zero bytes whatever the user entered. Any reply
        /// item clears TextValue, and an empty reply keeps it.
        /// </summary>
        bool _dosaveslot()
        {
            AddCommand.Cmd2_76 cmd_2_75 = new AddCommand.Cmd2_76();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int ch_index = 9;    //总通道号9
            ret = cmd_2_75._DoCmd(ret,
                new List<object>
                                {
                                    channel, slot_index, ch_index,
                                    (byte)0x00, (byte)0, (byte)0,(byte)0
                                },
                recvdata);
            if (ret)
            {
                // Text is cleared after a successful send, so the counter only shows again after a
                // new update.
                Text = "";


                if (recvdata.Count>= 1)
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
        /// Clears TextValue before sending a single zero byte for channel 9 with the fixed
        /// parameter 0. An empty reply counts as success and blanks Text until the next read.
        /// </summary>
        bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara0A_W_1byte cmd_tcp = new TcpPara0A_W_1byte();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int ch_index = 9;    //总通道号9
            byte ble_para = 0;        //固定为0
            ret = cmd_tcp._DoCmd(ret,
                new List<object>() { new byte[] { (byte)channel, (byte)(slot_index + 1) }, 
                    (byte)ch_index, ble_para, (byte)0 },
                recvdata);
            if (ret)
            {
                if (recvdata.Count == 0)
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
        /// <summary>
        /// No follow-up work after an update; always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
