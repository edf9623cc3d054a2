using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Parameter item for the channel 5 counter limit, the same as channel 4 but with parameter
    /// index 13.
    /// </summary>
    public class TDPI_5CounterLimitDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch5:Counter Limit Value(1k-65000k) ";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            //not allowed!
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            //not allowed!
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

            }
            return ret;
        }
        protected override bool _saveMaster(bool ret)
        {
            //not allowed!
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            //not allowed!
            return false;
        }
        /// <summary>
        /// The input is range-checked before sending. Out-of-range text returns false with no
        /// command sent.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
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

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }
        #region Private functions

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Reads the two-byte limit through Cmd2_84 at index 13 and skips the first reply byte.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Cmd2_84 cmd = new Cmd2_84();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 13;
            bRetVal = cmd._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, iIndex }, listBack);
            if (bRetVal)
            {
                List<Props.Prop_Text> listProp_Text = new List<Props.Prop_Text>();
                Text = "";
                if (listBack.Count >= 3)
                {
                    // Big-endian from listBack[1] and [2]. For example, 0x03 and 0xE8 give 1000.
                    int val = (((byte)listBack[1]) << 8) + ((byte)listBack[2]);
                    Text = val.ToString();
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
            return bRetVal;
        }
        /// <summary>
        /// The slot is sent one-based in the TCP address, and the value starts at reply index 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte tcp08_2byteread = new TcpPara08_R_2byte();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte iIndex = 13;
            byte bHigherClear = 0x00;

            bRetVal = tcp08_2byteread._DoCmd(bRetVal, new List<object> { new byte[] { (byte)iChannelIndex, (byte)(iSlotIndex + 1) }, iIndex, bHigherClear }, listBack);
            if (bRetVal)
            {
                if (listBack.Count >= 2)
                {
                    int val = (((byte)listBack[0]) << 8) + ((byte)listBack[1]);
                    Text = val.ToString();
                }
            }
            return bRetVal;
        }
        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 13;
            // ToUInt16 throws on empty text or values above 65535. The caller's _checkinput also
            // limits it to 65000.
            int iValue = Convert.ToUInt16(TextValue);
            byte iLowerByte = (byte)(iValue & 0xff);
            byte iHigherByte = (byte)((iValue & 0xff00) >> 8);
            bRetVal = cmd._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, iIndex, iHigherByte, iLowerByte }, listBack);
            if (bRetVal)
            {
                List<Props.Prop_Text> listProp_Text = new List<Props.Prop_Text>();
                Text = "";
                // Any reply byte clears the edit field; with an empty reply the typed value stays.
                if (listBack.Count >= 1)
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
                TextValue = TextValue;
            }
            return bRetVal;
        }

        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte tcp08_2byteread = new TcpPara08_W_2byte();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 13;
            byte bHigherClear = 0x00;
            int iValue = Convert.ToUInt16(TextValue);
            byte iLowerByte = (byte)(iValue & 0xff);
            byte iHigherByte = (byte)((iValue & 0xff00) >> 8);
            bRetVal = tcp08_2byteread._DoCmd(bRetVal, new List<object> { new byte[] { (byte)iChannelIndex, (byte)(iSlotIndex + 1) }, (byte)iIndex, bHigherClear, iHigherByte, iLowerByte }, listBack);
            if (bRetVal)
            {
                if (listBack.Count == 0)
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
            return bRetVal;
        }

        /// <summary>
        /// Accepts 1 to 65000. Empty or non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool bRetVal = false;

            int iVal;
            if (int.TryParse(TextValue, out iVal) && (iVal >= 1) && (iVal <= 65000))
            {
                bRetVal = true;
            }
            else
            {
            }
            return bRetVal;
        }
        protected override bool _doAfterUpdate()
        {
            bool bRetVal = true;


            return bRetVal;
        }
        #endregion
    }
}
