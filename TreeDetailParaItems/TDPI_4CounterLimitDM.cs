/*
 * Reads and writes a 16-bit channel-4 counter limit for one slot through serial commands. Updates
 * query Cmd2_84 with channel, slot and index 12 and show reply bytes 1 and 2 as a decimal number.
 * Saves first pass TextValue through _checkinput. They then split the value into high and low
 * bytes and send it with Cmd2_79 at the same index. Non-slot master and slave paths return false.
 * The TCP helpers address the same register 12 using slot + 1.
 */
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_4CounterLimitDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch4:Counter Limit Value(1k-65000k) ";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            //not allowed!
            return false;
        }

        /// <summary>
        /// The read runs only when the incoming ret is true, so an earlier failure skips the device
        /// query.
        /// </summary>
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
        /// Validation comes before the write, so text outside 1..65000 or non-numeric text returns
        /// false and nothing is sent to the device.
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

        /// <summary>
        /// Slave slots are read the same way as master slots, through _doupdateslot.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Text and TextValue are cleared first, so a failed command leaves an empty display rather
        /// than the previous value.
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
            int iIndex = 12;
            bRetVal = cmd._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, iIndex }, listBack);
            if (bRetVal)
            {
                List<Props.Prop_Text> listProp_Text = new List<Props.Prop_Text>();
                Text = "";
                // Reply item 0 is skipped; the value is in items 1 and 2, high byte first. So at
                // least three items are needed, and a shorter reply shows "--" while still
                // returning true.
                if (listBack.Count >= 3)
                {
                    // For example, bytes 0x03 and 0xE8 give 3 * 256 + 232 = 1000.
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
        /// The TCP read takes the value from the first two reply bytes, with no leading item to
        /// skip. Channel and slot + 1 form a two-byte address. With fewer than two bytes, Text
        /// stays empty.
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
            byte iIndex = 12;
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
        /// <summary>
        /// When reached from the save overrides, _checkinput has already limited TextValue to
        /// 1..65000, so the value fits in 16 bits. For example, 65000 = 0xFDE8 is sent as high byte
        /// 0xFD and low byte 0xE8 after channel, slot and index 12.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 12;
            int iValue = Convert.ToUInt16(TextValue);
            byte iLowerByte = (byte)(iValue & 0xff);
            byte iHigherByte = (byte)((iValue & 0xff00) >> 8);
            bRetVal = cmd._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, iIndex, iHigherByte, iLowerByte }, listBack);
            if (bRetVal)
            {
                List<Props.Prop_Text> listProp_Text = new List<Props.Prop_Text>();
                Text = "";
                // A reply with at least one item clears the typed value; otherwise TextValue is
                // left as entered.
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

        /// <summary>
        /// The TCP write sends the same high/low split after the two-byte address, index byte and a
        /// zero byte. Here success is an empty reply, which clears both texts.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte tcp08_2byteread = new TcpPara08_W_2byte();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 12;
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
        /// Accepts 1 to 65000, matching the range in Collection_Name. Empty or non-numeric text
        /// returns false.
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
        /// <summary>
        /// No post-update work; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bRetVal = true;


            return bRetVal;
        }
        #endregion
    }
}
