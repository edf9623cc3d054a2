/*
 * Reads the short-circuit detection bit for channels 8 to 15 of the selected slot and shows the
 * eight bits as one hex byte. The AddCommand path queries each channel with Cmd2_81 and takes bit
 * 6 of reply item 1; the TCP path gets the whole byte from one TcpPara0D read. Nothing is written:
 * the save overrides either return false or pass ret through unchanged, and _dosaveslot only
 * returns true.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_8_15ShortCircuitDetectionOutput : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch 15-8:Short Circuit Detection(OUTPUT)";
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
        /// <summary>
        /// Master, MSlave and slot master saves return false, while _saveSlotMSlave returns the
        /// incoming ret without writing anything.
        /// </summary>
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
        /// Uses the same per-channel query and packing as the fieldbus idle item, but masks 0100
        /// 0000 and shifts by 6. For example, reply byte 0x40 gives 1 and 0xBF gives 0.
        /// </summary>
        bool _doupdateslot()
        {
            //                    Act                          2_81 : out current short-circuit detection state
            Text = "";
            AddCommand.Cmd2_81 cmd_2_81 = new AddCommand.Cmd2_81();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            List<int> ch_status = new List<int>();
            ch_status.Clear();
            for (var ch_index = 8; ch_index < 16; ch_index++)
            {
                // Once a query fails, no later channels are queried, and Text ends empty.
                if (ret)
                {
                    List<object> recvdata = new List<object>();
                    recvdata.Clear();
                    ret = cmd_2_81._DoCmd(ret,
                        new List<object>() { channel, slot_index, ch_index }, recvdata);
                    if (ret)
                    {
                        // A reply with fewer than three items adds no status, which leaves fewer
                        // than eight entries and produces "--".
                        if (recvdata.Count >= 3)
                        {
                            ch_status.Add(((byte)recvdata[1] & Convert.ToByte("01000000", 2))>>6);    //  short-circuit detection status
                        }
                    }
                }
            }
            if (ret)
            {
                Text = "";
                if (ch_status.Count >= 8)
                {
                    // Example: if only channel 15 reports 1, the sum is 1 << 7 = 0x80 and the text
                    // is "0x80".
                    byte obj = (byte)(ch_status[0] + (ch_status[1] << 1) + (ch_status[2] << 2) + (ch_status[3] << 3) + (ch_status[4] << 4) + (ch_status[5] << 5) + (ch_status[6] << 6) + (ch_status[7] << 7));

                    Text = "0x" + obj.ToString("X2");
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
        /// One TCP read with para1 8 and para2 0 returns the packed byte in reply item 0, with the
        /// slot sent as slot_index plus one; an empty reply leaves Text as "".
        /// </summary>
        bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara0D_R_1byte cmd_tcp = new TcpPara0D_R_1byte();
            bool ret = true;
            List<object> recvdata = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            byte para1 = 8;
            byte para2 = 0;
            ret = cmd_tcp._DoCmd(ret,
                new List<object>() { new byte[]{(byte)channel, (byte)(slot_index+1)}, 
                                    para1, para2 },
                recvdata);
            if (ret)
            {
                if (recvdata.Count >= 1)
                {
                    byte data = (byte)recvdata[0];
                    Text = "0x" + data.ToString("X2");
                }
            }

            return ret;
        }
        bool _dosaveslot()
        {
            bool ret = true;


            return ret;
        }

        /// <summary>
        /// Nothing follows an update, so it returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }   
}
