/*
 * Shows the short-circuit detection flags of output channels 24 to 31 as one hex byte. On the slot
 * update paths, Cmd2_81 is sent once per index 24..31. Bit 6 of each reply's second element
 * becomes one bit of the result, with index 24 as bit 0. Every save path and both TCP update
 * overrides send nothing. The one-byte TCP reader (TcpPara0D_R_1byte, command channel 0x08) shows
 * its first reply byte directly as hex.
 */
using System;
using System.Collections.Generic;

using Quabelix.AddCommand;
using Quabelix.Props;


namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24_31ShortCircuitDetectionOutput : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch 31-24:Short Circuit Detection(OUTPUT)"; }
        }
        protected override bool _updateMaster(bool ret) { return false; }
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        protected override bool _updateMSlave(bool ret) { return false; }

//TCP ---------------------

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
            }
            return ret;
        }

        protected override bool _saveMaster(bool ret) { return false; }
        protected override bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// The master slot save returns false and the slave slot save passes ret through; neither
        /// writes anything.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret) { return false; }
        protected override bool _saveSlotMSlave(bool ret) { return ret; }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        private bool _doupdateslot()
        {
            Text = "";
            Quabelix.AddCommand.Cmd2_81 Rxx = new Quabelix.AddCommand.Cmd2_81();
            bool ret = true;
            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;
            List<int> Out_NUM = new List<int>();

            Out_NUM.Clear();
            // Once one query fails, ret stays false and the remaining indices are skipped, which
            // leaves fewer than eight bits collected.
            for (int i = 24; i < 32; i++)
            {
                if (ret)
                {
                    int index_no = i;

                    List<object> Recv = new List<object>();
                    Recv.Clear();
                    ret = Rxx._DoCmd(ret, new List<object>() { Slot, Channel, index_no }, Recv);
                    if (ret)
                    {
                        // A reply shorter than three elements adds no bit. With fewer than eight
                        // bits, the display falls to "--".
                        if (Recv.Count >= 3)
                        {
                            // The binary string "01000000" is 0x40, so after the shift each entry
                            // is 0 or 1: Recv[1] = 0x4C gives 1.
                            Out_NUM.Add((((byte)Recv[1] & Convert.ToByte("01000000", 2)) >> 6));
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";
                if (Out_NUM.Count >= 8)
                {
                    // Entry k is shifted left by k, so flags set only at indices 24 and 31 give
                    // 0x81, shown as "0x81".
                    byte val = (byte)(Out_NUM[0]
                        + (Out_NUM[1] << 1)
                        + (Out_NUM[2] << 2)
                        + (Out_NUM[3] << 3)
                        + (Out_NUM[4] << 4)
                        + (Out_NUM[5] << 5)
                        + (Out_NUM[6] << 6)
                        + (Out_NUM[7] << 7));
                    Text = "0x" + val.ToString("X2");
                }
                else
                {
                    Text = "--";
                }

            }
            else
            {
                // A failed query leaves Text empty rather than "--".
                Text = "";
            }

            return ret;
        }


//TCP ----------------
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara0D_R_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0D_R_1byte();
            bool ret = true;
            List<object> Recv = new List<object>();

            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;

            byte commanandchannel = (byte)0x08;
            byte index_no = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Slot, (byte)(Channel + 1) }, commanandchannel, index_no }, Recv);

            if (ret)
            {
                if (Recv.Count >= 1)
                {
                    byte value1 = (byte)Recv[0];
                    Text = "0x" + value1.ToString("X2"); 
                }
            }
            return ret;
        }


        private bool _dosaveslot() { bool ret = true; return ret; }













        protected override bool _doAfterUpdate() { bool ret = true; return ret; }
    }
}
