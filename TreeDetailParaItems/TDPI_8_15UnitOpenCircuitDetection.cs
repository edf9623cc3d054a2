/*
 * Shows one byte whose bit k is bit 5 of the second item that Cmd2_81 returns for each IO in the
 * Cmd2_78 range from IO8, read IO by IO on both serial slot levels. On the MSlave TCP slot level
 * the byte comes from one TcpPara0C_R_1byte command, addressed by the channel, the slot index plus
 * one, and the bytes 0x08 and 0x00. None of the save paths send anything. The serial master slot
 * save returns false, and the MSlave slot and MSlave TCP slot saves return ret as given.
 * Master-level and MSlave-level calls return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using System.Windows.Documents;
using System.Windows.Controls;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_8_15UnitOpenCircuitDetection : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "Ch 15-8:Open Circuit Detection";
            }
        }
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Both serial slot levels run the same per-IO read.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret) ret = _doupdateslot();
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
        /// <summary>
        /// Refused at the master slot level; the MSlave slot level below passes ret through without
        /// writing.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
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
                // _dosaveslottcp sends nothing and returns true, so this save returns the ret it
                // was given.
                ret = _dosaveslottcp();
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        /// <summary>
        /// Clears only Text, leaving TextValue as it was. Once a Cmd2_81 call fails, the remaining
        /// IOs are skipped and Text ends empty. A reply with fewer than three items adds no entry,
        /// which shows "--".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Quabelix.AddCommand.Cmd2_81 Cmd2_81 = new Quabelix.AddCommand.Cmd2_81();
            bool ret = true;
            int chindex = TDIInfo_List.Channel.Content;
            int slot = TDIInfo_List.SlotIndex.Content;
            List<int> IO15toIO8Data = new List<int>();
            IO15toIO8Data.Clear();
            // The bounds come from Cmd2_78's IO8 and IO16 constants, while the command sent is
            // Cmd2_81.
            for (int io = Quabelix.AddCommand.Cmd2_78.IO8; io < Quabelix.AddCommand.Cmd2_78.IO16; io++)
            {
                if (ret)
                {
                    List<Object> ReceiveData = new List<Object>();
                    ReceiveData.Clear();

                    ret = Cmd2_81._DoCmd(ret, new List<object> { chindex, slot, io }, ReceiveData);
                    if (ret)
                    {
                        if (ReceiveData.Count < 3) { }
                        else
                        {
                            // Mask 00100000 then shift by 5: a setting of 0x2A gives 1, 0x0A gives
                            // 0.
                            IO15toIO8Data.Add(((((Byte)ReceiveData[1]) & Convert.ToByte("00100000", 2)) >> 5));
                        }
                    }
                }
            }
            if (ret)
            {
                Text = "";
                if (IO15toIO8Data.Count < 8) { Text = "--"; }
                else
                {
                    Byte temp;
                    // Entry k becomes bit k: entries 1,1,0,0,0,0,0,0 give 1 + 2 = 3, shown as
                    // "0x03".
                    temp = (Byte)(IO15toIO8Data[0] + (IO15toIO8Data[1] << 1) + (IO15toIO8Data[2] << 2) + (IO15toIO8Data[3] << 3) + (IO15toIO8Data[4] << 4) + (IO15toIO8Data[5] << 5) + (IO15toIO8Data[6] << 6) + (IO15toIO8Data[7] << 7));
                    Text = "0x" + temp.ToString("X2");
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }
        /// <summary>
        /// Fetches the whole byte in one TCP read and shows the first received item. An empty reply
        /// returns true with Text left empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara0C_R_1byte comdtcp0c_read = new Quabelix.TCPParameterComand.TcpPara0C_R_1byte();
            bool ret = true;
            List<Object> ReceiveData = new List<Object>();
            int swclotindex = TDIInfo_List.Channel.Content;
            int swclslot = TDIInfo_List.SlotIndex.Content;
            byte swcliostart = 0x08;
            byte swclioend = 0x00;
            List<Object> datatoset = new List<Object>();
            // The address is the channel, then the slot index plus one, followed by 0x08 and 0x00.
            datatoset.Add(new byte[] { (byte)swclotindex, (byte)(swclslot + 1) });

            datatoset.Add(swcliostart);
            datatoset.Add(swclioend);
            ret = comdtcp0c_read._DoCmd(ret, datatoset, ReceiveData);


            if (ret)
            {
                if (ReceiveData.Count < 1)
                {
                }
                else
                {
                    Byte temp = (Byte)ReceiveData[0];
                    Text = "0x" + temp.ToString("X2");
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            bool ret = true;
            return ret;
        }
        /// <summary>
        /// Sends nothing and reports success.
        /// </summary>
        private bool _dosaveslottcp()
        {
            bool ret = true;
            return ret;
        }
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
