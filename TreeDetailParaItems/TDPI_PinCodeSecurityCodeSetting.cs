/*
 * Reads and writes a numeric pin code for one slot over the TCP parameter commands
 * TcpPara0C_R_2byte and TcpPara0C_W_2byte. Only the slot MSlave TCP update and save act; every
 * other update and save path returns false. A read sends the channel, the slot index plus one, the
 * 0xfe selector and parameter 0, then turns the two reply bytes into a number in Text. A save runs
 * _checkinput on TextValue before it splits the value into two bytes for the write.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PinCodeSecurityCodeSetting : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "PinCode(Security Code Setting)";
            }
        }

        #region _updateXX

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Only a true incoming flag leads to a device read; a false flag is passed straight back.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }

            return ret;
        }

        #endregion

        #region _saveXX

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
            return false;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Order matters here: _checkinput rejects empty, non-numeric or out-of-range text before
        /// _dosaveslottcp calls Convert.ToUInt16, which throws on non-numeric text.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput(); 
                if(ret)
                {
                    ret = _dosaveslottcp();
                }
            }

            return ret;
        }

        #endregion

        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }

        private bool _doupdateslottcp()
        {
            // Both fields are cleared first, so a failed or short read leaves them empty instead
            // of showing the previous value.
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara0C_R_2byte TCPCmd = new Quabelix.TCPParameterComand.TcpPara0C_R_2byte();
            bool ISOk = true;

            List<object> ReadVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0xfe;      //平台
            byte tcppara = 0;

            // The slot goes out as SlotIndex plus one, so slot index 0 is addressed as 1. The
            // reply bytes are appended to ReadVal.
            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara }, ReadVal);

            if (ISOk)
            {
                // With fewer than two reply items, Text stays empty, but the command's own success
                // flag is still returned.
                if (!(ReadVal.Count < 2))
                {
                    // The high byte comes first: reply bytes 0x03 and 0xE7 give 3 * 256 + 231 =
                    // 999.
                    int val = ((byte)ReadVal[0] << 8) + (byte)ReadVal[1];

                    Text = val.ToString();
                }
            }

            return ISOk;
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara0C_W_2byte TCPCmd = new Quabelix.TCPParameterComand.TcpPara0C_W_2byte();
            bool ISOk = true;

            List<object> WriteVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0xfe;      //平台
            byte tcppara = 0;
            int val = Convert.ToUInt16(TextValue);
            // This is a big-endian split that matches the read: 999 gives MSB 0x03 and LSB 0xE7,
            // sent in that order after the parameter byte.
            byte LSB = (byte)((val) & 0xff);
            byte MSB = (byte)((val & 0xff00)>>8);

            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara,MSB,LSB }, WriteVal);

            if (ISOk)
            {
                // An empty reply list clears the displayed text and the input; any reply content
                // leaves both as they were.
                if (WriteVal.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return ISOk;
        }

        /// <summary>
        /// Accepts 0..999 only. Empty or non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            // int.TryParse fails on empty or null text, so such input returns false.
            bool ret = false;
            
              int Val;
              if (int.TryParse(TextValue, out Val) && (Val >= 0) && (Val <= 999))
              {
                  ret = true;
              }
              else
              {
                  //帮助输入数值非法
              }
            
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
