/*
 * Reads and writes one hex byte for channels 8 to 15 of a slot, where each bit tells whether
 * outputs hold their state on a fieldbus fault (1) or clear to 0. The serial slot paths read each
 * channel with Cmd2_83 and take bit 2 of reply byte 2. They save by reading each channel again and
 * writing both configuration bytes back through Cmd2_78 with only that bit replaced. The TCP slave
 * path reads and writes the packed byte in one TcpPara00_R or TcpPara00_W call. Saves expect
 * TextValue to hold the new value as "0x" plus hex digits; master and non-slot calls return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 斷訊時是否hold state
    /// Channel 15-8
    /// Mudule Type: 8～15號通道
    /// 功能碼：51-8，51-9，51-10，51-11，51-12，51-13，51-14，51-15
    /// Master和Slave都是一樣的，因此只需要撰寫Slot的部份即可
    /// </summary>
    public class TDPI_8_15HoldStateforFieldbusFault
        : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get { return "Ch15-8:Hold State for Fieldbus Fault(0xXX)"; }
        }

        /// <summary>
        /// Outside a slot there is nothing to read, so master and MSlave calls report failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Serial master and slave slots share one reader, since both roles hold the same
        /// per-channel data.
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
        /// <summary>
        /// _checkinput must run first, because _dosaveslot parses TextValue with Convert.ToByte and
        /// has no catch of its own.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
                }
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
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
        /// The TCP save does its own input check inside _dosaveslottcp, so it does not call
        /// _checkinput here.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = this._dosaveslottcp();
            }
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
        /// Sends Cmd2_83 for channels 8 through 15 and sets Text to "0xNN", "--" or empty.
        /// TextValue is also emptied here, so a save after an update needs the value entered again.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_83 cmd = new Cmd2_83();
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
                    // The loop stops sending reads once a command fails, and a reply with fewer
                    // than three items adds nothing to data.
                    ret = cmd._DoCmd(ret, new List<Object> { channel, slotIndex, i }, receive);
                    if (ret)
                    {
                        if (receive.Count >= 3)
                        {
                            //Channel 15-8的DIDO狀態中
                            //暫存斷訊時是否hold state
                            //0 = All the output channels will be cleared (0) due to a fieldbus fault.
                            //1 = All the output channels will remain in the previous state (that is, a read-back value) 
                            //    when a fieldbus fault is sensed
                            data.Add(((Byte)receive[2] & Convert.ToByte("00000100", 2)) >> 2);
                        }
                    }
                }
            }
            if (ret)
            {
                this.Text = "";
                if (data.Count >= 8)
                {
                    // Channel 8 maps to bit 0 and channel 15 to bit 7. For example, hold on
                    // channels 9 and 10 only gives 2 + 4 = 6, shown as "0x06".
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
            TCPParameterComand.TcpPara00_R cmdgettcppara00 = new TCPParameterComand.TcpPara00_R();
            Boolean ret = true;
            List<Object> receive = new List<Object>();
            int channel = (Int32)TDIInfo_List.Channel.Content;
            int slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte dido = 0x08;
            Byte idn = 0x00;
            // The TCP read addresses the slot as slotIndex + 1, together with the fixed dido and
            // idn bytes. The first reply item is the packed byte for channels 15-8.
            ret = cmdgettcppara00._DoCmd(ret,
                        new List<Object> { new Byte[] { (Byte)channel, (Byte)(slotIndex + 1) }, dido, idn },
                        receive);
            if (ret)
            {
                // An empty reply leaves Text empty while ret stays true.
                if (receive.Count >= 1)
                {
                    Byte tmp = (Byte)receive[0];
                    this.Text = @"0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes one bit per channel. The input byte is split into eight bits. Then, for each
        /// channel 8..15, the current configuration is read with Cmd2_83 and written back through
        /// Cmd2_78 with only bit 2 of byte 2 replaced, so the other settings in both bytes are
        /// kept.
        /// </summary>
        private bool _dosaveslot()
        {
            Boolean ret = true;
            Int32 channel = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            //取得輸入的值
            String v = "";
            if (this.TextValue.Contains(@"0x") || this.TextValue.Contains(@"0X"))
                v = this.TextValue.Substring(2);
            // For example, input "0x05" gives 5, so source[0] and source[2] are 1: channels 8 and
            // 10 get hold and the other six get clear.
            Byte data = Convert.ToByte(v, 16);
            if (data >= 0x00 && data <= 0xff)
            {
                Byte[] source = new Byte[8];
                source[0] = (Byte)((data & 0x01));
                source[1] = (Byte)((data & 0x02) >> 1);
                source[2] = (Byte)((data & 0x04) >> 2);
                source[3] = (Byte)((data & 0x08) >> 3);
                source[4] = (Byte)((data & 0x10) >> 4);
                source[5] = (Byte)((data & 0x20) >> 5);
                source[6] = (Byte)((data & 0x40) >> 6);
                source[7] = (Byte)((data & 0x80) >> 7);

                Cmd2_83 getcmd = new Cmd2_83();
                Cmd2_78 setcmd = new Cmd2_78();
                for (Int32 i = 8; i < 16; i++)
                {
                    List<Object> ReceiveData1 = new List<Object>();
                    ReceiveData1.Clear();
                    // The loop has no early exit; ret from the previous channel is handed to each
                    // _DoCmd call.
                    ret = getcmd._DoCmd(ret, new List<Object> { channel, slotIndex, i }, ReceiveData1);
                    if (ret)
                    {
                        if (ReceiveData1.Count >= 3)
                        {
                            //0 = All the output channels will be cleared (0) due to a fieldbus fault.
                            //1 = All the output channels will remain in the previous state (that is, a read-back value)
                            //    when a fieldbus fault is sensed
                            Byte dispara1 = (Byte)((Byte)ReceiveData1[2] & Convert.ToByte("11111011", 2));
                            Byte dispara2 = (Byte)ReceiveData1[1];
                            Byte value = (Byte)(dispara1 + (source[i - 8] << 2));
                            List<Object> ReceiveData2 = new List<Object>();
                            ReceiveData2.Clear();
                            // Cmd2_78 takes byte 1 then byte 2, in the same order as the Cmd2_83
                            // reply, so byte 1 goes back unchanged.
                            ret = setcmd._DoCmd(ret, new List<Object> { channel, slotIndex, i, dispara2, value }, ReceiveData2);
                            if (ret)
                            {
                                if (ReceiveData2.Count >= 0)
                                {
                                    TextValue = "";
                                }
                                else
                                {
                                    TextValue = this.TextValue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // When a read fails, the displayed Text is emptied and TextValue keeps the
                        // entered value.
                        Text = "";
                        TextValue = this.TextValue;
                    }
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Sends the whole byte in one TcpPara00_W call. If TextValue lacks a lowercase "0x" or
        /// fails _checkinput, the write is still issued, with ret false and tmp 0. An empty reply
        /// clears TextValue; any other reply leaves the entered text in place.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TCPParameterComand.TcpPara00_W cmdwtcppara00 = new TCPParameterComand.TcpPara00_W();
            Boolean ret = true;
            List<Object> receive = new List<Object>();
            int channel = (Int32)TDIInfo_List.Channel.Content;
            int slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte dido = 0x08;
            Byte idn = 0x00;
            String v = "";
            if (this.TextValue.Contains(@"0x") && this._checkinput())
                v = this.TextValue.Substring(2);
            else
                ret = false;
            // Convert.ToByte only runs after _checkinput has accepted the same digits, so it does
            // not throw here.
            Byte tmp = ret ? Convert.ToByte(v, 16) : (Byte)0;
            ret = cmdwtcppara00._DoCmd(ret,
                        new List<Object> { new Byte[] { (Byte)channel, (Byte)(slotIndex + 1) }, dido, idn, tmp },
                        receive);
            if (ret)
            {
                if (receive.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = this.TextValue;
                }
            }
            return ret;
        }


        /// <summary>
        /// Accepts "0x" or "0X" followed by one or two hex digits. Returns false on bad digits,
        /// empty digits or values over 0xFF.
        /// </summary>
        private bool _checkinput()
        {
            Boolean ret = false;
            if (this.TextValue.Contains(@"0x") || this.TextValue.Contains(@"0X"))
            {
                String v = this.TextValue.Substring(2);
                try
                {
                    Byte data = Convert.ToByte(v, 16);
                    if (data >= 0x00 && data <= 0xff)
                    {
                        ret = true;
                    }
                }
                catch (FormatException) { ret = false; }
                catch (OverflowException) { ret = false; }
                catch (ArgumentException) { ret = false; }
            }
            else ret = false;
            return ret;
        }


        /// <summary>
        /// Nothing follows an update, so it always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            Boolean ret = true;
            return ret;
        }
    }
}
