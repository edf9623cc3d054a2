/*
 * Only the MSlave TCP slot level does work. It reads the byte with TcpPara05_R and writes it with
 * TcpPara05_W, each addressed by the channel, the slot index plus one, and the bytes 0x08 and
 * 0x00. The serial slot updates and saves send nothing and return ret unchanged. The master-level
 * and MSlave-level updates and saves return false. Text shows the value read as "0x" plus two
 * uppercase hex digits, and a successful write empties TextValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using System.Windows.Documents;
using System.Windows.Controls;
using Quabelix.NoWire;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_8_15OutputStateforRFTimeout : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "Ch15-8:OUTPUT State for RF Timeout(0xXX)";
            }
        }

        /// <summary>
        /// False is returned whatever ret holds, refusing this item at the master level.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // The serial slot levels send nothing; ret is simply handed back.
            if (ret) { }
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
            return ret;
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
                ret = _dosaveslottcp();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { }
            return ret;
        }
        private bool _doupdateslot()
        {
            bool ret = true;
            return ret;
        }


        /// <summary>
        /// Clears both fields, then reads the whole byte in one TCP command and shows the first
        /// received item. An empty reply returns true with Text left empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara05_R comdtcp5_read = new Quabelix.TCPParameterComand.TcpPara05_R();
            bool ret = true;
            List<Object> ReceiveData = new List<Object>();
            int swclotindex = TDIInfo_List.Channel.Content;
            int swclslot = TDIInfo_List.SlotIndex.Content;
            byte swcliostart = 0x08;
            byte swclioend = 0x00;
            List<Object> datatoset = new List<Object>();
            // The address is the channel, then the slot index plus one, followed by start byte
            // 0x08 and end byte 0x00.
            datatoset.Add(new byte[] { (byte)swclotindex, (byte)(swclslot + 1) });

            datatoset.Add(swcliostart);
            datatoset.Add(swclioend);
            ret = comdtcp5_read._DoCmd(ret, datatoset, ReceiveData);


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

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara05_W comdtcp5_write = new Quabelix.TCPParameterComand.TcpPara05_W();
            bool ret = true;
            List<Object> ReceiveData = new List<Object>();
            int swclotindex = TDIInfo_List.Channel.Content;
            int swclslot = TDIInfo_List.SlotIndex.Content;
            int swcliostart = 0x08;
            byte swclioend = 0x00;
            String hexstringbyprefix = "";
            // Only a lowercase "0x" prefix is accepted. Without it the empty string also fails to
            // parse, so ret is false and sitextvalue is 0.
            if (TextValue.Contains("0x"))
            {
                hexstringbyprefix = TextValue.Substring(2);
            }
            else
            {
                ret = false; 
            }
            Byte sitextvalue;
            // HexNumber also allows leading and trailing white space, so an entry of "0x 1F "
            // still parses as 0x1F.
            if (!Byte.TryParse(hexstringbyprefix, System.Globalization.NumberStyles.HexNumber, null, out sitextvalue)) ret = false;

            List<Object> datatoset = new List<Object>();
            datatoset.Add(new byte[] { (byte)swclotindex, (byte)(swclslot + 1) });

            datatoset.Add((byte)swcliostart);
            datatoset.Add(swclioend);
            datatoset.Add(sitextvalue);
            // The write is called with ret as it stands, false included, and its result replaces
            // ret.
            ret = comdtcp5_write._DoCmd(ret, datatoset, ReceiveData);
            
            if (ret)
            {
                // An empty reply counts as success and clears TextValue; a reply carrying data
                // keeps the entry.
                if (ReceiveData.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return ret;
        }
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                String hexstringbyprefix = TextValue.Substring(2);
                Byte sitextvalue = Convert.ToByte(hexstringbyprefix, 16);
                if ((sitextvalue >= 0) && (sitextvalue <= 0xFF)) ret = true;
            }
            else
            {
            }
            return ret;
        }
        protected override bool _doAfterUpdate()
        {
            // Nothing runs after an update; success is always reported.
            bool ret = true;
            return ret;
        }
    }
}
