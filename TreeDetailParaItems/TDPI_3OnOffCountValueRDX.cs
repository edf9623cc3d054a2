/*
 * Reads a four-byte counter from one slot device and writes zero to it, using the Cmd2_80/Cmd2_76
 * pair or the TcpPara03/TcpPara04 pair. The base class calls one hook per mode. The slot hooks
 * call the private workers, which read the channel and slot index from TDIInfo_List and run a
 * single _DoCmd. The read result lands in Text, and the writes clear Text or TextValue. A hook
 * does its work only while ret is true, so a false ret is returned as is. Master and MSlave report
 * false, and SlotMasterTCP sends nothing.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_3OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch3:ON/OFF Counter Value"; }
        }

        /// <summary>
        /// Ignores ret and returns false, so this mode always fails for this item.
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
        /// Returns ret unchanged; no request goes out and Text is left as it was.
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

        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doSaveSlot();
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doSaveSlot();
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
                ret = _doSaveSlotTCP();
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
        /// Serial read with Cmd2_80. It clears Text and TextValue, sends the channel, slot index
        /// and address as boxed ints, and decodes the reply. It returns the command's result, so a
        /// failed read shows an empty Text.
        /// </summary>
        private bool _doUpdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<Object> outData = new List<Object>();
            List<Object> inData = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int frameIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ucAddr = 0x03;

            inData.Add(ch);
            inData.Add(frameIndex);
            inData.Add(ucAddr);
            ret = cmd._DoCmd(ret, inData, outData);

            if (ret)
            {
              
                Text = "";
                if (outData.Count >= 5)
                {
                    // Items 1 to 4 form the value, high byte first, and item 0 is skipped. For
                    // example, 00 00 27 10 gives 10000. Each item must be a boxed byte, or the
                    // unboxing cast throws.
                    int v = ((byte)outData[1] << 24) + ((byte)outData[2] << 16) + ((byte)outData[3] << 8) + ((byte)outData[4]);
                    Text = v.ToString();
                }
                else
                {
                    // Fewer than five reply items means the value is incomplete, so "--" is shown
                    // rather than a partial number.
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
        /// TCP read with TcpPara03_R_4byte. Only a reply of at least four items sets Text.
        /// Otherwise Text stays "" as cleared at the start, with no "--" placeholder.
        /// </summary>
        private bool _doUpdateslotTCP()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_4byte command = new TcpPara03_R_4byte();

            bool ret = true;
            List<Object> outData = new List<Object>();
            List<Object> inData = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int frameIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte ucAddr = 0x03;
            byte ucValuetmp = (byte)0;
            // TCP addressing counts frames from 1, so the slot index is sent plus one; slot 2 goes
            // out as 3.
            inData.Add(new byte[] { (byte)ch, (byte)(frameIndex+1) });
            inData.Add((byte)ucAddr);
            inData.Add((byte)ucValuetmp);
      
                ret = command._DoCmd(ret, inData, outData);
            if (ret)
            {
                if (outData.Count >= 4)
                {
                    // The value starts at item 0 in the TCP reply, high byte first. For example,
                    // 00 00 00 FF gives 255.
                    int v = ((byte)outData[0] << 24) + ((byte)outData[1] << 16) + ((byte)outData[2] << 8) + ((byte)outData[3]);
                    Text = v.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes 0 through Cmd2_76: the channel, slot index and address, then four zero value
        /// bytes. Success clears Text, and clears TextValue when the reply is not empty. Failure
        /// keeps TextValue.
        /// </summary>
        private bool _doSaveSlot()
        {
            Cmd2_76 cmd = new Cmd2_76();

            bool ret = true;
            List<Object> outData = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int frameIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ucAddr = 0x03;
            ret = cmd._DoCmd(ret, new List<Object>() { ch, frameIndex, ucAddr, (byte)0, (byte)0, (byte)0, (byte)0 }, outData);
           
            if (ret)
            {
                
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
        /// TCP write with TcpPara04_W, carrying the address, a zero byte and one zero value byte.
        /// TextValue is cleared before the send, so it is empty whatever the result.
        /// </summary>
        private bool _doSaveSlotTCP()
        {
         
            TextValue = "";
            TcpPara04_W command = new TcpPara04_W();

            bool ret = true;
            List<Object> outData = new List<Object>();
            List<Object> inData = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int frameIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte ucAddr = 0x03;
            byte ucValuetmp = (byte)0;
            inData.Add(new byte[] { (byte)ch, (byte)(frameIndex + 1) });
            inData.Add((byte)ucAddr);
            inData.Add((byte)ucValuetmp);
            inData.Add((byte)0);
            
            ret = command._DoCmd(ret, inData, outData);
            if (ret)
            {
                // Only a successful, empty reply clears Text. Any other outcome leaves the last
                // read value showing.
                if (outData.Count == 0)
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
        /// Does nothing after an update and always reports true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
