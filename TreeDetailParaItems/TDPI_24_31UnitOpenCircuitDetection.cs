/*
 * Shows the open-circuit detection flags of channels 24 to 31 as one hex byte. The slot update
 * paths send Cmd2_81 for each index 24..31 and keep bit 5 of the second reply element. The bits
 * are packed with index 24 as the lowest, and the result is formatted as "0x" plus two hex digits.
 * The save paths and all TCP overrides only pass ret through or return false, so nothing is ever
 * written. The one-byte TCP reader (TcpPara0C_R_1byte, command channel 0x08) formats its first
 * reply byte the same way.
 */
using System;
using System.Collections.Generic;

using Quabelix.AddCommand;
using Quabelix.Props;


namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24_31UnitOpenCircuitDetection : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch 31-24:Open Circuit Detection"; }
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
        /// The master slot save always reports false; the slave slot save returns ret unchanged.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret) { return false; }
        protected override bool _saveSlotMSlave(bool ret) { return ret; }

        /// <summary>
        /// Neither TCP save override contacts the device; each returns the incoming value.
        /// </summary>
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
        private bool _doupdateslot()
        {
            Text = "";
            Quabelix.AddCommand.Cmd2_81 Rxx = new Quabelix.AddCommand.Cmd2_81();
            bool ret = true;
            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;
            List<int> Out_NUM = new List<int>();

            Out_NUM.Clear();
            // Each index is queried separately, and a failed query stops the rest through the
            // shared ret.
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
                        // A reply of fewer than three elements contributes no bit, so the count
                        // check below can fail and show "--".
                        if (Recv.Count >= 3)
                        {
                            // "00100000" is 0x20, so each bit is 0 or 1: Recv[1] = 0x2C gives 1
                            // and Recv[1] = 0x0C gives 0.
                            Out_NUM.Add((((byte)Recv[1] & Convert.ToByte("00100000", 2)) >> 5));
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";
                if (Out_NUM.Count >= 8)
                {
                    // Index 24 lands in bit 0 and index 31 in bit 7: bits only at 25 and 26 give
                    // 0x06, shown as "0x06".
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
                // On failure Text is left empty, not "--".
                Text = "";
            }

            return ret;
            
        }
//TCP(Start) ---------

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara0C_R_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0C_R_1byte();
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
//TCP(End)----------
        private bool _dosaveslot() { bool ret = true; return ret; }


//TCP -------------
        private bool _dosaveslottcp() { bool ret = true; return ret; }


        protected override bool _doAfterUpdate(){ bool ret = true; return ret; }
    }
}
