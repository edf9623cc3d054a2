/*
 * Shows and sets a slot port's operating mode, chosen from five labels whose list index is the
 * mode code sent to and read from the device. The slot master and slot MSlave paths read address
 * 0x04 with Cmd2_72 and write it with Cmd2_71 after reading the same address. The slot MSlave TCP
 * path uses TcpPara04_R and TcpPara04_W. Both reads rebuild the list, show the label for the reply
 * byte and reset Item_Selected to -1, so a save needs a selection made after the last read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PortMode : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Port Mode";
            }
        }

        #region _updateXX
        protected override bool _updateMaster(bool ret)
        {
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

        /// <summary>
        /// No text check is needed: the value sent is the list index, and a missing selection is
        /// refused inside _dosaveslot.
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

        /// <summary>
        /// A false flag is passed back; a true one leads to the TCP write of the selected index.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }

            return ret;
        }
        #endregion

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /****************************************************/

        private bool _doupdateslot()
        {
            // Text is cleared first, so a failed read or a short reply leaves the field blank.
            Text = "";
            Itemm = new List<string>();
            // The order fixes the codes: 0 Deactivated, 1 IOL_Manual, 2 IOL AutoStart, 3 DI C/Q, 4
            // DO C/Q. Both reads and both saves depend on it.
            Itemm.Add("Deactivated");
            Itemm.Add("IOL_Manual");
            Itemm.Add("IOL AutoStart");
            Itemm.Add("DI C/Q");
            Itemm.Add("DO C/Q");
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_72 CmdModeSet = new Quabelix.AddCommand.Cmd2_72();
            bool ISOk = true;

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;
            int per = 0;
            byte addr = 0x04;

            List<object> ReadVal = new List<object>();

            // SlotIndex goes in 0-based, per is 0 and addr is 0x04. At least three reply items are
            // needed, and item 1 holds the mode.
            ISOk = CmdModeSet._DoCmd(ISOk,
                new List<object> { channl, slotidx, per, addr }, ReadVal);

            if (ISOk)
            {
                if (!(ReadVal.Count < 3))
                {
                    // Reply item 2 is not shown here; only _dosaveslot uses it.
                    int val = (byte)ReadVal[1];

                    // A mode byte above 4 has no entry and shows "--".
                    Text = val < Itemm.Count ? Itemm[val] : "--";
                    Item_Selected = -1;
                }
            }

            return ISOk;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            // This is the same list and order as the non-TCP read, so both transports share one
            // mode encoding.
            Itemm.Add("Deactivated");
            Itemm.Add("IOL_Manual");
            Itemm.Add("IOL AutoStart");
            Itemm.Add("DI C/Q");
            Itemm.Add("DO C/Q");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara04_R TCPCmd = new Quabelix.TCPParameterComand.TcpPara04_R();
            bool ISOk = true;

            List<object> ReadVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0x00;      //平台
            byte tcppara = 0;

            // The address bytes are the channel and SlotIndex plus one, then selector 0x00 and
            // parameter 0. A reply byte of 2 shows "IOL AutoStart".
            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara }, ReadVal);

            if (ISOk)
            {
                if (!(ReadVal.Count < 1))
                {
                    byte val = (byte)ReadVal[0];

                    Text = val < Itemm.Count ? Itemm[(int)val] : "--";
                    Item_Selected = -1;
                }
            }

            return ISOk;
        }

        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_72 CmdModeGet = new Quabelix.AddCommand.Cmd2_72();
            Quabelix.AddCommand.Cmd2_71 CmdModeSet = new Quabelix.AddCommand.Cmd2_71();
            bool ISOk = true;

            List<object> ReadVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;
            int per = 0;
            byte addr = 0x04;

            if (Item_Selected < 0)
            {
                return false;
            }
            // The list index is sent as the mode code; no selection (-1) is refused above.
            byte val = (byte)Item_Selected;
            

            // The read must come first because the write reuses item 2 of its reply unchanged. If
            // the read fails or returns fewer than three items, nothing is written.
            ISOk = CmdModeGet._DoCmd(ISOk,
                new List<object> { channl, slotidx, per, addr }, ReadVal);
            
            if (ISOk)
            {
                if (!(ReadVal.Count < 3))
                {
                    byte wrillegalval = val;
                    byte val1 = (byte)ReadVal[2];

                    List<object> WriteVal = new List<object>();
                    WriteVal.Clear();

                    // The write arguments are, in order: channel, slot, per, new mode, read-back
                    // item 2, then addr.
                    ISOk = CmdModeSet._DoCmd(ISOk,
                        new List<object> { channl, slotidx, per, wrillegalval, val1, addr }, WriteVal);

                    if (ISOk)
                    {
                        // A non-empty write reply clears the text and the selection.
                        if (!(WriteVal.Count < 1))
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply or a failed read shows "--" and keeps the selection, so
                    // the same choice can be saved again.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            
            return ISOk;
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara04_W TCPCmd = new Quabelix.TCPParameterComand.TcpPara04_W();
            bool ISOk = true;

            List<object> WriteVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0x00;      //平台
            byte tcppara = 0;
            // Without a selection, this returns false before any command is sent.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Index 3, "DI C/Q", goes out as byte 3.
            byte val = (byte)Item_Selected;

            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara, val }, WriteVal);

            if (ISOk)
            {
                // An empty TCP reply clears the text and the selection; a non-empty one keeps the
                // selection.
                if (WriteVal.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }

            return ISOk;
        }
        
        /*****************************************************/

        protected override bool _doAfterUpdate()
        {
            // No step follows an update here, and the method always reports true.
            bool ret = true;
            return ret;
        }
    }
}
