/*
 * Shows one hex byte for channels 8 to 15 of a slot, where each bit tells whether that channel
 * runs RDX when its ON/OFF counter passes its limit. On the serial slot paths, each channel is
 * read with Cmd2_81, and bit 4 of reply byte 1 is packed into bit (channel − 8). On the TCP slave
 * path, a single TcpPara05_R read returns the packed byte directly. No path in this class writes
 * to the device, and master and non-slot calls return false.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;


namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 發生ON/OFF計數器超過Limit時的動作模式是否為RDX
    /// RDX = Reset Digital Output using ReleaseDelay Timing
    /// Mudule Type: 8～15號通道
    /// 功能碼：51-8，51-9，51-10，51-11，51-12，51-13，51-14，51-15
    /// Master和Slave都是一樣的，因此只需要撰寫Slot的部份即可
    /// </summary>
    public class TDPI_8_15ExceedOnOffCountLimitRDX
        : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get { return "Ch 15-8:Exceeded ON/OFF Counter Limit"; }
        }

        /// <summary>
        /// Master and MSlave calls outside a slot return false whatever ret was, because this item
        /// only has slot-level data.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Both serial slot roles share _doupdateslot. A false ret on entry skips the device reads
        /// and leaves Text as it was.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslot();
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
        /// <summary>
        /// Only the TCP slave role reads this value; the TCP master update hands ret back without
        /// touching Text.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslottcp();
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
                ret = this._doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Reads channels 8 through 15 one at a time and stops issuing reads after the first failed
        /// command. Text ends as the packed byte "0xNN", as "--" if any reply was too short, or as
        /// empty on failure.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            Cmd2_81 cmd = new Cmd2_81();
            Boolean ret = true;
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            List<Int32> data = new List<int>();
            data.Clear();
            for (Int32 i = 8; i < 16; i++)
            {
                if (ret)
                {
                    List<Object> receive = new List<Object>();
                    receive.Clear();
                    // The third argument is the absolute channel number 8..15. A reply with fewer
                    // than three items adds nothing to data, so the bits never shift; the result
                    // simply falls to "--" below.
                    ret = cmd._DoCmd(ret, new List<Object> { channel, slotIndex, i }, receive);
                    if (ret)
                    {
                        if (receive.Count >= 3)
                        {
                            //Channel 15-8的DIDO狀態中
                            //暫存大於Limit時的動作模式是否為RDX
                            //0 = The NDX is performed when a timer count exceeds its preset count.
                            //1 = The RDX is performed when a timer count exceeds its preset count.
                            data.Add(((Byte)receive[1] & Convert.ToByte("00010000", 2)) >> 4);
                        }
                    }
                }
            }
            if (ret)
            {
                this.Text = "";
                if (data.Count >= 8)
                {
                    // Channel 8 becomes bit 0 and channel 15 becomes bit 7. For example, RDX on
                    // channels 8 and 15 only gives 1 + (1 << 7) = 129, shown as "0x81".
                    Byte value = (Byte)(data[0] + (data[1] << 1) + (data[2] << 2) + (data[3] << 3) +
                        (data[4] << 4) + (data[5] << 5) + (data[6] << 6) + (data[7] << 7));
                    this.Text = @"0x" + value.ToString("X2");
                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TCPParameterComand.TcpPara05_R cmdgettcppara05 = new TCPParameterComand.TcpPara05_R();
            Boolean ret = true;
            List<Object> receive = new List<Object>();
            int channel = (Int32)TDIInfo_List.Channel.Content;
            int slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte dido = 0x08;
            Byte idn = 0x00;
            // The TCP read gets the channel, the slot as slotIndex + 1 (the serial commands get
            // slotIndex as is), and the fixed dido and idn bytes. Its first reply item is already
            // the byte for all of channels 15-8.
            ret = cmdgettcppara05._DoCmd(ret,
                        new List<Object> { new Byte[] { (Byte)channel, (Byte)(slotIndex + 1) }, dido, idn },
                        receive);
            if (ret)
            {
                // With an empty reply, ret stays true but Text remains empty.
                if (receive.Count >= 1)
                {
                    Byte tmp = (Byte)receive[0];
                    this.Text = @"0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Boolean ret = true;
            return ret;
        }

        /// <summary>
        /// No post-update step is needed; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            Boolean ret = true;
            return ret;
        }
    }
}
