/*
 * Reads and writes a 16-bit limit value for one slot device, using Cmd2_84/Cmd2_79 or the
 * TcpPara02 read and write commands. The base class runs one hook per mode. The update hooks put
 * the device value in Text, and the save hooks first check TextValue with _checkInput and send it
 * only when it is in range. The value is carried as two bytes, high byte first. A hook works only
 * while ret is true. Master and MSlave report false, and SlotMasterTCP returns ret without
 * sending.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_4CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch4:Counter Limit Value(1k-65000k)"; }
        }

        /// <summary>
        /// Ignores ret and returns false, so no master update is possible here.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                //Query The Data From Slot Device
                //This Cmd has no Master formart
                ret = _doUpdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Sends nothing and hands ret back unchanged, so Text is left as it was.
        /// </summary>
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
                //Query The Data From Slot Device
                //This Cmd has no Master formart
                ret = _doUpdateslotTCP();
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
        /// Only a TextValue from 1 to 65000 reaches _doSaveSlot; otherwise false is returned and
        /// nothing is sent.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                //Save The Limit Value To Salve
                ret = _checkInput();
                if (ret)
                {
                    ret = _doSaveSlot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                //Save The Limit Value To Salve
                ret = _checkInput();
                if (ret)
                {
                    ret = _doSaveSlot();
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
        /// The TCP save calls _checkInput first, so a value out of range never reaches the device.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                //Save The Limit Value To Salve
                ret = _checkInput();
                if (ret)
                {
                    ret = _doSaveSlotTCP();
                }
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                //Query The Data From Slot Device
                ret = _doUpdateslot(); 
            }
            return ret;
        }

        /// <summary>
        /// Serial read with Cmd2_84. Text becomes the decimal limit, "--" when the reply is short,
        /// or "" when the command fails. TextValue is emptied first and stays empty.
        /// </summary>
        private bool _doUpdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();
            bool ret = true;
            List<Object> outData = new List<Object>();
            List<Object> inData = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int frameIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ucAddr = 0x04;

            inData.Add(ch);
            inData.Add(frameIndex);
            inData.Add(ucAddr);
            ret = cmd._DoCmd(ret, inData, outData);

            if (ret)
            {
                List<Prop_Text> limitList = new List<Prop_Text>();
              
                Text = "";
                if (outData.Count >= 3)
                {
                    // Items 1 and 2 hold the value, high byte first, after a skipped item 0.
                    // Example: 00 64 gives 100. Each item must unbox as a byte.
                    int v = ((byte)outData[1] << 8) + ((byte)outData[2]);
                    Text = v.ToString();
                }
                else
                {
                   
                    // A reply with under three items lacks a value byte, so the placeholder is
                    // shown.
                    Text = "--";
                }
            }
            else
            {

                //No response
                Text = "";
              
            }
            return ret;
        }

        /// <summary>
        /// TCP read with TcpPara02_R_2byte. The header is a two-byte channel/frame array, the
        /// address and a zero byte. If the reply is short or the command fails, Text stays "" with
        /// no placeholder.
        /// </summary>
        private bool _doUpdateslotTCP()
        {
            Text = "";
            TextValue = "";
            TcpPara02_R_2byte command = new TcpPara02_R_2byte();

            bool ret = true;
            List<Object> outData = new List<Object>();
            List<Object> inData = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int frameIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte ucAddr = (byte)0x04;
            byte ucValuetmp = (byte)0;
            // The frame byte is the slot index plus one, so slot 0 is addressed as 1.
            inData.Add(new byte[] { (byte)ch, (byte)(frameIndex + 1) });
            inData.Add((byte)ucAddr);
            inData.Add((byte)ucValuetmp);

            ret = command._DoCmd(ret, inData, outData);
            if (ret)
            {
                if (outData.Count >= 2)
                {
                    // The two value bytes start at item 0, high byte first. Example: 27 10 gives
                    // 10000.
                    int v = ((byte)outData[0] << 8) + ((byte)outData[1]);
                    Text = v.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial write with Cmd2_79. It sends the channel, slot index and address, then the limit
        /// from TextValue as a high and a low byte.
        /// </summary>
        private bool _doSaveSlot()
        {
            Cmd2_79 cmd = new Cmd2_79();

            bool ret = true;
            List<Object> outData = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int frameIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ucAddr = 0x04;
            // _checkInput must succeed before this point. Convert.ToUInt16 throws for text that is
            // not a number or is above 65535. Example: 300 gives high byte 0x01 and low byte 0x2C.
            Int32 val = Convert.ToUInt16(TextValue);
            byte lowbyte = (byte)((((Int32)val) & 0xFF));
            byte highbyte = (byte)((((Int32)val) >> 8) & 0xFF);

            ret = cmd._DoCmd(ret, new List<Object>() { ch, frameIndex, ucAddr, highbyte, lowbyte }, outData);
           
            if (ret)
            {
                List<Prop_Text> limitList = new List<Prop_Text>();
              

                // Success clears Text, and clears TextValue when the reply holds at least one
                // item. Otherwise TextValue keeps the entry.
                Text = "";
                if (outData.Count >= 1)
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

                //No response
                TextValue = TextValue;
               
            }
            return ret;
        }

        /// <summary>
        /// TCP write with TcpPara02_W_2byte. TextValue supplies the bytes to write, so it is left
        /// intact until the reply is known.
        /// </summary>
        private bool _doSaveSlotTCP()
        {
            TcpPara02_W_2byte command = new TcpPara02_W_2byte();

            bool ret = true;
            List<Object> outData = new List<Object>();
            List<Object> inData = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int frameIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte ucAddr = (byte)0x04;
            byte ucValuetmp = (byte)0;

            Int32 val = Convert.ToUInt16(TextValue);
            byte lowbyte = (byte)((((Int32)val) & 0xFF));
            byte highbyte = (byte)((((Int32)val) >> 8) & 0xFF);
            inData.Add(new byte[] { (byte)ch, (byte)(frameIndex + 1) });
            inData.Add((byte)ucAddr);
            inData.Add((byte)ucValuetmp);
            // High byte first, matching the decode order of the TCP read.
            inData.Add((byte)highbyte);
            inData.Add((byte)lowbyte);  
            ret = command._DoCmd(ret, inData, outData);
            if (ret)
            {
                // Both texts are cleared only on a successful, empty reply. Any other outcome
                // keeps TextValue.
                if (outData.Count == 0)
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
        /// Returns true only for values from 1 to 65000. Text that is not a number fails the check.
        /// </summary>
        private bool _checkInput()
        {
            bool ret = false;
            Int32 val;
            // Example: "0" and "-5" parse but fail the lower bound, and "65000" is the largest
            // value accepted.
            if (Int32.TryParse(TextValue, out val) && val >= 1 && val <= 65000)
            {
                ret = true;

            }
            return ret;
        }

        /// <summary>
        /// Always returns true and does nothing else.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
