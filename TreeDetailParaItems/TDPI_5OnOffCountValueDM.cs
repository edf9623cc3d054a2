/*
 * Counterpart of the channel-4 counter item, acting on channel 5 through index 13 instead of 12.
 * Reading sends Cmd2_80 and shows four big-endian reply bytes as a decimal count. Saving always
 * sends zeros through Cmd2_76 whatever was typed, so it resets the counter. Only the slot-level
 * paths talk to the device; the non-slot master and slave paths return false. The TCP helpers read
 * four bytes and write one zero byte at register 13, addressed with slot + 1.
 */
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_5OnOffCountValueDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch5:ON/OFF Counter Value ";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            //not allowed!
            return false;
        }

        /// <summary>
        /// Only a true incoming ret triggers the read; false is returned unchanged.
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
        /// Nothing is validated because the save always writes zero.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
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
        /// Slave slots go through the same _doupdateslot as master slots.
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
        /// Both texts are cleared first, so a failed command leaves an empty display.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Cmd2_80 cmd = new Cmd2_80();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 13;
            bRetVal = cmd._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, iIndex }, listBack);
            if (bRetVal)
            {
                Text = "";
                // The count is in reply items 1 to 4, high byte first, after a leading item that
                // is skipped. A shorter reply shows "--" and still returns true.
                if (listBack.Count >= 5)
                {
                    // For example, 0x00, 0x00, 0x30, 0x39 gives 12345. A top byte of 0x80 or more
                    // wraps to a negative int in the default unchecked context.
                    int val = (((byte)listBack[1]) << 24) + (((byte)listBack[2]) << 16) + (((byte)listBack[3]) << 8) + ((byte)listBack[4]);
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
        /// The TCP read joins reply bytes 0 to 3 with no leading item to skip. With fewer than four
        /// bytes, Text stays empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara09_R_4byte tcp08_2byteread = new TcpPara09_R_4byte();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 13;
            byte bHigherClear = 0x00;

            bRetVal = tcp08_2byteread._DoCmd(bRetVal, new List<object> { new byte[] { (byte)iChannelIndex, (byte)(iSlotIndex + 1) }, (byte)iIndex, bHigherClear }, listBack);
            if (bRetVal)
            {
                if (listBack.Count >= 4)
                {
                    int val = (((byte)listBack[0]) << 24) + (((byte)listBack[1]) << 16) + (((byte)listBack[2]) << 8) + ((byte)listBack[3]);
                    Text = val.ToString();
                }
            }
            return bRetVal;
        }
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 13;
            // The index is followed by four zero bytes, so the counter is always set to 0.
            bRetVal = cmd._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, iIndex, (byte)0, (byte)0, (byte)0, (byte)0 }, listBack);
            if (bRetVal)
            {
                Text = "";
                // Any reply item clears TextValue; an empty reply leaves it as it was.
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
        /// TextValue is cleared up front, even if the send fails. A single zero byte is written
        /// after the address, index and a zero byte, and an empty reply counts as success and
        /// clears Text.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara0A_W_1byte tcp08_2byteread = new TcpPara0A_W_1byte();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 13;
            byte bHigherClear = 0x00;

            bRetVal = tcp08_2byteread._DoCmd(bRetVal, new List<object> { new byte[] { (byte)iChannelIndex, (byte)(iSlotIndex + 1) }, (byte)iIndex, bHigherClear, (byte)0, }, listBack);
            if (bRetVal)
            {
                if (listBack.Count == 0)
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
