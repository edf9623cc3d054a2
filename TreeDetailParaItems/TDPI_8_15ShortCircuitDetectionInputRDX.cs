/*
 * Shows one byte whose bit k is bit 7 of the second item that Cmd2_81 returns for IO8+k, read IO
 * by IO on both serial slot levels. On the MSlave TCP slot level the byte is read in one
 * TcpPara07_R_1byte command, addressed by the channel, the slot index plus one, and the bytes 0x08
 * and 0x00. No save path in the class sends a command. The master-slot save returns false, the
 * MSlave-slot save hands back ret, and the master-level and MSlave-level updates and saves return
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using System.Windows.Documents;
using System.Windows.Controls;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_8_15ShortCircuitDetectionInputRDX : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "Ch 15-8:Short Circuit Detection(INPUT)";
            }
        }
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Both serial slot levels share the same per-IO read.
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
        /// Saving at the master slot level is refused, while the MSlave slot level below reports
        /// ret unchanged without writing.
        /// </summary>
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
            if (ret) ret = _doupdateslot();
            return ret;
        }
        /// <summary>
        /// Only Text is cleared here, unlike the TCP read, so TextValue keeps whatever it held.
        /// After the first failed Cmd2_81 the remaining IOs are skipped. A reply with fewer than
        /// three items adds no entry and ends in "--".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Quabelix.AddCommand.Cmd2_81 Cmd2_81_1 = new Quabelix.AddCommand.Cmd2_81();
            bool ret = true;
            int chindex = TDIInfo_List.Channel.Content;
            int slot = TDIInfo_List.SlotIndex.Content;
            List<int> IO15toIO8Data = new List<int>();
            IO15toIO8Data.Clear();
            for (int io = Quabelix.AddCommand.Cmd2_81.IO8; io < Quabelix.AddCommand.Cmd2_81.IO16; io++)
            {
                if (ret)
                {
                    List<Object> ReceiveData = new List<Object>();
                    ReceiveData.Clear();

                    ret = Cmd2_81_1._DoCmd(ret, new List<object> { chindex, slot, io }, ReceiveData);
                    if (ret)
                    {
                        if (ReceiveData.Count < 3) { }
                        else
                        {
                            // Mask 10000000 then shift by 7: a setting of 0x80 or more gives 1,
                            // anything lower gives 0.
                            IO15toIO8Data.Add(((((Byte)ReceiveData[1]) & Convert.ToByte("10000000", 2)) >> 7));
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
                    // Entry k becomes bit k: entries 0,0,0,0,1,1,1,1 give 16 + 32 + 64 + 128 =
                    // 240, shown as "0xF0".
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
        /// One TCP read returns the byte as the first received item. An empty reply keeps ret true
        /// and leaves Text empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara07_R_1byte comdtcp7_read = new Quabelix.TCPParameterComand.TcpPara07_R_1byte();
            bool ret = true;
            List<Object> ReceiveData = new List<Object>();
            int swclotindex = TDIInfo_List.Channel.Content;
            int swclslot = TDIInfo_List.SlotIndex.Content;
            byte swcliostart = 0x08;
            byte swclioend = 0x00;
            List<Object> datatoset = new List<Object>();
            // Address bytes are the channel and the slot index plus one, so slot 0 is sent as 1.
            datatoset.Add(new byte[] { (byte)swclotindex, (byte)(swclslot + 1) });

            datatoset.Add(swcliostart);
            datatoset.Add(swclioend);
            ret = comdtcp7_read._DoCmd(ret, datatoset, ReceiveData);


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

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
