/*
 * Shows the short-circuit detection state of input channels 8 to 15 for one slot as a single hex
 * byte in Text. Only the slave slot updates do any work. The serial path asks the device once per
 * channel with Cmd2_81 and packs bit 7 of each reply into one byte, while the TCP path reads a
 * ready-made byte. Master and non-slot overrides return false, and the slot save overrides send
 * nothing.
 */
using System;
using System.Collections.Generic;

using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_8_15ShortCircuitDetectionInputRDXSpecia : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch 15-8:Short Circuit Detection(INPUT)"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            ret = false;

            return ret;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            ret = false;

            return ret;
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
            ret = false;
            return ret;
        }
        protected override bool _saveMSlave(bool ret)
        {
            ret = false;
            return ret;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            ret = false;
            return ret;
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
        /// Issues up to eight requests for channel numbers 8 through 15 in order, each with the
        /// slot's channel and slot index. After the first failure the loop keeps running but sends
        /// nothing more.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";

            Quabelix.AddCommand.Cmd2_81 comm = new Quabelix.AddCommand.Cmd2_81();
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;

            List<int> xxvalue = new List<int>();
            xxvalue.Clear();
            for (int i = 8; i <= 15; i++)
            {
                if (ret)
                {
                    List<object> outList = new List<object>();
                    outList.Clear();
                    ret = comm._DoCmd(ret, new List<object> { ch, sIndex, i }, outList);
                    if (ret)
                    {
                        // A reply shorter than three elements adds no bit, which later drops the
                        // count below eight.
                        if (outList.Count >= 3)
                        {
                            // The mask 0b10000000 keeps bit 7 of element 1, and the shift turns it
                            // into 0 or 1.
                            xxvalue.Add(((byte)outList[1] & Convert.ToByte("10000000", 2)) >> 7);
                        }
                    }
                }
            }
            if (ret)
            {
                Text = "";
                // Channel 8 becomes bit 0 and channel 15 becomes bit 7. Example: if only channels
                // 8 and 10 report 1, the byte is 1 + 4 = 5, shown as "0x05". If any channel is
                // missing, "--" is shown instead.
                if (xxvalue.Count >= 8)
                {
                    byte xxyy = (byte)(xxvalue[0] + (xxvalue[1] << 1) + (xxvalue[2] << 2) + (xxvalue[3] << 3) + (xxvalue[4] << 4) + (xxvalue[5] << 5) + (xxvalue[6] << 6) + (xxvalue[7] << 7));
                    Text = "0x" + xxyy.ToString("X2");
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
        /// TCP read of parameter 0x08 as one byte, addressed by the channel and the slot index plus
        /// one. The first reply element is shown as two hex digits; an empty reply leaves Text
        /// empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara07_R_1byte comm = new Quabelix.TCPParameterComand.TcpPara07_R_1byte();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte parameterNo = 0x08;
            byte numberofdata = 0x00;

            ret = comm._DoCmd(ret
                , new List<object> { new byte[] { (byte)ch, (byte)(sIndex + 1) }, parameterNo, numberofdata }
                , outList);

            if (ret)
            {
                if (outList.Count >= 1)
                {
                    byte xxx = (byte)outList[0];
                    Text = "0x" + xxx.ToString("X2");
                }
            }
            return ret;
        }

        /// <summary>
        /// Makes no device call and reports success.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;

            return ret;
        }

        /// <summary>
        /// No follow-up work after an update; always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
