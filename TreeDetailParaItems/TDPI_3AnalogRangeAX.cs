/*
 * Shows a channel-3 setting as one of five range labels and reads or writes it for a single slot
 * through serial commands. Updates build the label list, query Cmd2_37 with channel, slot and
 * index 3, and map the returned code 3..7 to a label in Text. Saves need a selection in
 * Item_Selected. They first re-read with Cmd2_37 to get the first two reply bytes, then send those
 * bytes and the new code through Cmd2_107. The non-slot master and slave paths return false.
 * Channel and slot always come from TDIInfo_List.
 */
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_3AnalogRangeAX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch3:Analog Range";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            //not allowed!
            return false;
        }

        /// <summary>
        /// The query runs only when the incoming ret is true, so a failure earlier in the chain
        /// skips the device round trip and is passed on.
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
        /// There is no separate input check here; the guard on Item_Selected inside _dosaveslot
        /// decides whether anything is written.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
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
                if (ret)
                {

                }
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
        /// The label list is rebuilt on every call with exactly these five entries. Their order
        /// matters: a reply code c is shown as Itemm[c - 3], and a save writes index + 3.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("0..10V");
            Itemm.Add("0..5V");
            Itemm.Add("1..5V");
            Itemm.Add("0..20mA");
            Itemm.Add("4..20mA");
            Text = "";
            // The selection is cleared so that the value read from the device shows through Text,
            // not a stale pick.
            Item_Selected = -1;
            Cmd2_37 cmd = new Cmd2_37();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 3;
            // The command gets channel, slot and the fixed index 3; reply items are appended to
            // listBack, and its success comes back as bRetVal.
            bRetVal = cmd._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, iIndex }, listBack);
            if (bRetVal)
            {
                List<Props.Prop_Text> listProp_Text = new List<Props.Prop_Text>();
                Text = "";
                // The code sits in the third reply item, so shorter replies show "--" but still
                // return true.
                if (listBack.Count >= 3)
                {
                    // For example, a reply byte of 5 gives Itemm[2], "1..5V"; a byte of 7 gives
                    // "4..20mA".
                    int val = (byte)listBack[2];
                    if ((val >= 3) && (val <= 7))
                    {
                        Text = Itemm[val - 3];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // A code outside 3..7 has no label, so the read counts as failed even
                        // though the command itself succeeded.
                        bRetVal = false;
                        Text = "--";
                        Item_Selected = -1;

                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return bRetVal;
        }
        /// <summary>
        /// The TCP read addresses the device by channel and slot + 1 as a two-byte array, with
        /// register index 0 and a zero byte. It joins the first two reply bytes high-first: 0x01,
        /// 0x2C gives 300. With fewer than two bytes, Text stays empty.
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
            byte iIndex = 0;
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

            Cmd2_37 cmd = new Cmd2_37();
            Cmd2_107 cmd2 = new Cmd2_107();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 3;
            // Item_Selected is 0-based, so the code is the index plus 3. With no selection (-1)
            // there is no code to write, so nothing is sent.
            if (Item_Selected < 0)
            {
                return false;
            }
            // For example, Item_Selected 1 ("0..5V") becomes code 4.
            byte Byte4 = (byte)((byte)Item_Selected + 3);

            // The current setting is read first so that its first two reply bytes can be sent back
            // unchanged alongside the new code.
            bRetVal = cmd._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, iIndex }, listBack);
            if (bRetVal)
            {
                if (listBack.Count >= 3)
                {
                    byte Byte0 = (byte)listBack[0];
                    byte Byte1 = (byte)listBack[1];
                    byte Byte3 = Byte4;

                    listBack.Clear();
                    // Cmd2_107 gets channel, slot, reply byte 0 as an int, reply byte 1, and the
                    // new code. A reply with at least one item clears Text and the selection.
                    bRetVal = cmd2._DoCmd(bRetVal, new List<object> { iChannelIndex, iSlotIndex, (int)Byte0, Byte1, Byte3 }, listBack);
                    if (bRetVal && listBack.Count >= 1)
                    {
                        Text = "";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return bRetVal;
        }
        /// <summary>
        /// TextValue is parsed as decimal by Convert.ToUInt16, which throws on non-numeric text or
        /// values above 65535. The value is sent high byte first, so 300 goes out as 0x01, 0x2C. An
        /// empty reply counts as success and clears both texts.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte tcp08_2byteread = new TcpPara08_W_2byte();
            bool bRetVal = true;
            List<object> listBack = new List<object>();
            int iChannelIndex = (int)TDIInfo_List.Channel.Content;
            int iSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int iIndex = 0;
            byte bHigherClear = 0x00;

            int iValue = Convert.ToUInt16(TextValue, 10);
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
        /// Accepts 1 to 65000. Convert.ToInt32 turns null into 0, which is rejected, and throws on
        /// empty or non-numeric text.
        /// </summary>
        private bool _checkinput()
        {
            bool bRetVal = false;

            int iVal = Convert.ToInt32(TextValue);
            if ((iVal >= 1) && (iVal <= 65000))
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
