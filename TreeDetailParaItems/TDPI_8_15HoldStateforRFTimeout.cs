/*
 * Reads and writes one hex byte for channels 8 to 15 of a slot, where each bit tells whether
 * outputs hold their state on an RF timeout. Only the TCP slave paths talk to the device: they
 * read the byte with TcpPara04_R and write it with TcpPara04_W. The other slot update and save
 * calls hand ret back untouched, and master and non-slot calls return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// RF Timeout時是否hold state
    /// Channel 15-8
    /// Mudule Type: 8～15號通道
    /// 功能碼：51-8，51-9，51-10，51-11，51-12，51-13，51-14，51-15
    /// Master和Slave都是一樣的，因此只需要撰寫Slot的部份即可
    /// </summary>
    public class TDPI_8_15HoldStateforRFTimeout
        : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get { return "Ch15-8:Hold State for RF Timeout(0xXX)"; }
        }

        /// <summary>
        /// Outside a slot there is no value, so master and MSlave calls fail.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The serial slot update performs no read; it only passes ret through.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {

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
        /// Returning ret unchanged reports success without writing anything when ret arrives true.
        /// </summary>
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

        /// <summary>
        /// The TCP slave save is the one write path in this item.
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
                
            }
            return ret;
        }

        private bool _doupdateslot()
        {
            Boolean ret = true;
            return ret;
        }

        /// <summary>
        /// Clears Text and TextValue, then shows the first reply byte as "0xNN". An empty reply
        /// leaves Text empty while ret stays true.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TCPParameterComand.TcpPara04_R cmdgettcppara04 = new TCPParameterComand.TcpPara04_R();
            Boolean ret = true;
            List<Object> receive = new List<Object>();
            int channel = (Int32)TDIInfo_List.Channel.Content;
            int slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte dido = 0x08;
            Byte idn = 0x00;
            // The slot is sent as slotIndex + 1, together with the fixed dido and idn bytes.
            ret = cmdgettcppara04._DoCmd(ret,
                        new List<Object> { new Byte[] { (Byte)channel, (Byte)(slotIndex + 1) }, dido, idn },
                        receive);
            if (ret)
            {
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

        private bool _dosaveslottcp()
        {
            TCPParameterComand.TcpPara04_W cmdwtcppara04 = new TCPParameterComand.TcpPara04_W();
            Boolean ret = true;
            List<Object> receive = new List<Object>();
            int channel = (Int32)TDIInfo_List.Channel.Content;
            int slotIndex = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte dido = 0x08;
            Byte idn = 0x00;
            String v = "";
            // Only a lowercase "0x" is recognised. Any other TextValue sets ret false, and the
            // write below is still issued with ret false and tmp 0.
            if (this.TextValue.Contains(@"0x"))
                v = this.TextValue.Substring(2);
            else
                ret = false;
            // Bad hex digits or values over 0xFF turn ret false, and this path does not
            // run _checkinput first.
            Byte tmp = 0;
            if (ret)
                ret = Byte.TryParse(v, System.Globalization.NumberStyles.HexNumber, null, out tmp);
            ret = cmdwtcppara04._DoCmd(ret,
                        new List<Object> { new Byte[] { (Byte)channel, (Byte)(slotIndex + 1) }, dido, idn, tmp },
                        receive);
            if (ret)
            {
                // An empty reply clears TextValue; otherwise the entered text stays.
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



        private bool _checkinput()
        {
            Boolean ret = false;
            if (this.TextValue.Contains(@"0x") || this.TextValue.Contains(@"0X"))
            {
                String v = this.TextValue.Substring(2);
                Byte data = Convert.ToByte(v, 16);
                if (data >= 0x00 && data <= 0xff)
                {
                    ret = true;
                }
            }
            else ret = false;
            return ret;
        }


        /// <summary>
        /// There is no post-update step; it always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            Boolean ret = true;
            return ret;
        }
    }
}
