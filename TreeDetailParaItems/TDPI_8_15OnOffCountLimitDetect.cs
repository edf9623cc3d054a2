/*
 * Reads and writes one hex byte for channels 8 to 15 of a slot, where each bit tells whether
 * ON/OFF counter limit detection is on for that channel. The serial slot paths read each channel
 * with Cmd2_83 and take bit 4 of reply byte 1. They save by writing both configuration bytes back
 * through Cmd2_78 with only that bit replaced. The TCP slave path reads and writes the packed byte
 * in one TcpPara07_R_1byte or TcpPara07_W_1byte call. Master and non-slot calls return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 是否開啟ON/OFF計數器功能
    /// Channel 15-8
    /// Mudule Type: 8～15號通道
    /// 功能碼：51-8，51-9，51-10，51-11，51-12，51-13，51-14，51-15
    /// Master和Slave都是一樣的，因此只需要撰寫Slot的部份即可
    /// </summary>
    public class TDPI_8_15OnOffCountLimitDetect
        : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get { return "Ch15-8:ON/OFF Counter Limit Detection(0xXX)"; }
        }

        /// <summary>
        /// Master and MSlave calls outside a slot always return false, because the setting is per
        /// slot.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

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
        /// _checkinput gates _dosaveslot, because _dosaveslot parses TextValue with Convert.ToByte
        /// and catches nothing.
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
        /// The TCP slave save parses its own input in _dosaveslottcp and does not call _checkinput.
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
        /// Sends Cmd2_83 for channels 8 through 15 and stops after the first failed command. Text
        /// becomes "0xNN", "--" for a short reply, or empty on failure. TextValue is emptied too.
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
                    ret = cmd._DoCmd(ret, new List<Object> { channel, slotIndex, i }, receive);
                    if (ret)
                    {
                        if (receive.Count >= 3)
                        {
                            // Bit 4 (0x10) of reply byte 1 is the channel's detection flag. For
                            // example, 0x1A gives (0x1A & 0x10) >> 4 = 1.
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
                    // Channel 8 is bit 0 and channel 15 is bit 7. For example, detection on
                    // channels 8, 9 and 11 gives 1 + 2 + 8 = 11, shown as "0x0B".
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
            TCPParameterComand.TcpPara07_R_1byte cmdgettcppara07_1byte = new TCPParameterComand.TcpPara07_R_1byte();
            Boolean ret = true;
            List<Object> receive = new List<Object>();
            int channel = (Int32)TDIInfo_List.Channel.Content;
            int slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte dido = 0x08;
            Byte idn = 0x00;
            // The slot goes out as slotIndex + 1 with the fixed dido and idn bytes. The first
            // reply item is the packed byte for channels 15-8.
            ret = cmdgettcppara07_1byte._DoCmd(ret,
                        new List<Object> { new Byte[] { (Byte)channel, (Byte)(slotIndex + 1) }, dido, idn },
                        receive);
            if (ret)
            {
                // With an empty reply, Text stays empty and ret stays true.
                if (receive.Count >= 1)
                {
                    Byte tmp = (Byte)receive[0];
                    this.Text = @"0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        /// <summary>
        /// For each channel 8..15, reads the current two configuration bytes and writes them back
        /// with bit 4 of byte 1 taken from the matching input bit. All other bits in both bytes are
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
            // For example, "0xFF" gives 255, so every source bit is 1 and detection is turned on
            // for all eight channels.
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
                    // There is no early exit; each read receives the ret from the previous
                    // channel's commands.
                    ret = getcmd._DoCmd(ret, new List<Object> { channel, slotIndex, i }, ReceiveData1);
                    if (ret)
                    {
                        if (ReceiveData1.Count >= 3)
                        {
                            // Bit 4 of byte 1 is cleared and then set from source << 4 (0 or 16).
                            // For example, byte 1 = 0x13 becomes 0x03 with source 0 and stays 0x13
                            // with source 1.
                            Byte dispara1 = (Byte)((Byte)ReceiveData1[1] & Convert.ToByte("11101111", 2));
                            Byte value = (Byte)(dispara1 + (source[i-8] << 4));
                            Byte dispara2 =(Byte)(ReceiveData1[2]);
                            List<Object> ReceiveData2 = new List<Object>();
                            ReceiveData2.Clear();
                            // Here byte 1 is the modified one and byte 2 goes back unchanged,
                            // keeping Cmd2_78's order of byte 1 then byte 2.
                            ret = setcmd._DoCmd(ret, new List<Object> { channel, slotIndex, i, value, dispara2 }, ReceiveData2);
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
                        // When a read fails, Text is emptied and TextValue keeps the entered
                        // value.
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
        /// Writes the whole byte in one TcpPara07_W_1byte call. When the lowercase "0x" is missing
        /// or the digits do not parse, the write is still issued with ret false and tmp 0.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TCPParameterComand.TcpPara07_W_1byte cmdwtcppara07_1byte = new TCPParameterComand.TcpPara07_W_1byte();
            Boolean ret = true;
            List<Object> receive = new List<Object>();
            int channel = (Int32)TDIInfo_List.Channel.Content;
            int slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte dido = 0x08;
            Byte idn = 0x00;
            String v = "";
            if (this.TextValue.Contains(@"0x"))
                v = this.TextValue.Substring(2);
            else 
                ret = false;
            Byte tmp = 0;
            if (ret)
                ret = Byte.TryParse(v, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out tmp);
            ret = cmdwtcppara07_1byte._DoCmd(ret, 
                        new List<Object> { new Byte[] { (Byte)channel, (Byte)(slotIndex + 1) }, dido, idn, tmp }, 
                        receive);
            if (ret)
            {
                // An empty reply clears TextValue; any other reply keeps the entered text.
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
        /// Accepts "0x" or "0X" followed by one or two hex digits. Bad digits, empty digits or
        /// values over 0xFF return false.
        /// </summary>
        private bool _checkinput()
        {
            Boolean ret = false;
            // The serial saves accept "0X" as well as "0x", while the TCP save looks only for a
            // lowercase "0x".
            if (this.TextValue.Contains(@"0x") || this.TextValue.Contains(@"0X"))
            {
                String v = this.TextValue.Substring(2);
                Byte data;
                if (Byte.TryParse(v, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out data) && data >= 0x00 && data <= 0xff)
                {
                    ret = true;
                }
            }
            else ret = false;
            return ret;
        }


        /// <summary>
        /// Nothing runs after an update; it always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            Boolean ret = true;
            return ret;
        }
    }
}
