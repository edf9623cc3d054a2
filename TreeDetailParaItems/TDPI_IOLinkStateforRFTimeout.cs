using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using Quabelix.TCPParameterComand;


namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_IOLinkStateforRFTimeout : TreeDetailParaItem
    {

        #region / Get Collect Name /
        public override string Collection_Name
        {
            get
            {
                return "IO-Link State for RF Timeout";
            }
        }
        #endregion

        /// <summary>
        /// Reports failure whatever flag comes in, so nothing is read for the non-slot Master case.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // When an earlier step has already failed, the read is skipped and false is passed on.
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

                //如果成功
            }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // The TCP read's result replaces the incoming flag.
                ret = _doupdateslottcp();

                //如果成功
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

            if (ret)
            {
                // Both serial slot save modes share _dosaveslot, so Master and MSlave write the
                // same way.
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

                //如果成功
            }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();

                //如果成功
            }

            return ret;
        }



        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        //Master 以及 MSlave 的 update 流程
        /*
         读取数据内容
         */
        private bool _doupdateslot()
        {
            // Cleared first, so a failed or short reply leaves the field empty instead of showing
            // the previous value.
            Text = "";

            //Get the current content To show
            this.Itemm = new List<string>();
            // List order is the device code: 0 shows "Clear/PD Out valid", 2 shows "Hold"; a code
            // above 2 shows "--".
            this.Itemm.Add("Clear/PD Out valid");
            this.Itemm.Add("Clear/PD Out invalid");
            this.Itemm.Add("Hold");

            // No entry is preselected; the device value is shown only through Text, and a save
            // needs the user to set Item_Selected.
            Item_Selected = -1;


            Quabelix.AddCommand.Cmd2_72 cmd2_72 = new Quabelix.AddCommand.Cmd2_72();




            bool ret = true;
            // Channel and slot come from the item's info list; these unboxing casts need both
            // Content values to be boxed ints.
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0; ;
            // Parameter code for this setting; _dosaveslot writes the same code back.
            byte para = 0x0B;
            List<object> recv = new List<object>();

            // The request list order is channel, slot, address, parameter; _DoCmd fills recv with
            // the reply.
            ret = cmd2_72._DoCmd(ret, new List<object> { ch, slotID, addr, para }, recv);
            if (ret)
            {
                // The reply needs at least three entries: recv[1] holds the state code, and
                // _dosaveslot reads recv[2] from the same reply.
                if (recv.Count >= 3)
                {
                    // Each recv entry must be a boxed byte, since unboxing any other type throws
                    // InvalidCastException. Example: recv[1] = 1 shows "Clear/PD Out invalid".
                    int value = (byte)recv[1];

                    Text = value < Itemm.Count ? Itemm[value] : "--";
                    Item_Selected = -1;
                }
            }


            return ret;
        }



        /// <summary>
        /// TCP form of the read: the reply carries only the state code, at recv[0].
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";

            //Get the current content To show
            this.Itemm = new List<string>();
            this.Itemm.Add("Clear/PD Out valid");
            this.Itemm.Add("Clear/PD Out invalid");
            this.Itemm.Add("Hold");

            Item_Selected = -1;


            Quabelix.TCPParameterComand.TcpPara0B_R_1byte TcpPara0B_R = new TcpPara0B_R_1byte();

            bool ret = true;
            List<object> recv = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0;
            byte addr2 = 0;


            // The channel and slot go as a two-byte array with the slot one above SlotIndex
            // (SlotIndex 0 is sent as 1), followed by two zero address bytes.
            ret = TcpPara0B_R._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2 }, recv);
            if (ret)
            {
                // One entry is enough here, unlike the three the serial read needs.
                if (recv.Count >= 1)
                {
                    byte value = (byte)recv[0];

                    Text = value < Itemm.Count ? Itemm[(int)value] : "--";
                    Item_Selected = -1;
                }
            }


            return ret;
        }




        //Slave mode - save complete

        private bool _dosaveslot()
        {
            // The write is read-then-write: Cmd2_72 fetches the current record so its third byte
            // can go back unchanged, next to the new state, through Cmd2_71.
            Quabelix.AddCommand.Cmd2_72 cmd2_72 = new Quabelix.AddCommand.Cmd2_72();
            Quabelix.AddCommand.Cmd2_71 cmd2_71 = new Quabelix.AddCommand.Cmd2_71();

            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0;
            byte addr_para = 0x0B;





            // With no entry chosen there is nothing to write, so false is returned before any
            // command and Text is left as is.
            if (Item_Selected < 0)
            {
                return false;
            }
            ret = cmd2_72._DoCmd(ret, new List<object> { ch, slotID, addr, addr_para }, recv);
            if (ret)
            {
                if (recv.Count >= 3)
                {
                    // The chosen state is sent as is; nothing picked (-1) was refused before the
                    // read.
                    byte A_para = (byte)Item_Selected;
                    // The byte read at recv[2] is carried into the write, so only the state byte
                    // changes.
                    byte B_para = (byte)recv[2]; //channel mode
                    byte addr_para_t = addr_para;

                    List<object> recv2 = new List<object>();
                    recv2.Clear();
                    // The write request order is channel, slot, address, new state, carried-over
                    // byte, parameter code.
                    ret = cmd2_71._DoCmd(ret, new List<object> { ch, slotID, addr, A_para, B_para, addr_para_t }, recv2);
                    // The write counts as done only when it returns true with a non-empty reply;
                    // then Text and the selection are cleared.
                    if (ret && recv2.Count >= 1)
                    {
                        Text = "";
                        Item_Selected = -1;
                    }


                }
                else
                {
                    // A short read reply stops the write and shows "--", but the read's true
                    // result is still returned.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }

            else
            {
                // The read failed, so no write is sent; the field shows "--" and false is
                // returned.
                Text = "--";
                Item_Selected = Item_Selected;
            }

            return ret;
        }




        /// <summary>
        /// The TCP save writes the selected index in one command, with no read first.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara0B_W_1byte TcpPara0B_W = new TcpPara0B_W_1byte();

            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0;
            byte addr2 = 0;


            if (Item_Selected < 0)
            {
                return false;
            }
            // The Itemm index becomes the byte sent, so picking "Hold" sends 2.
            byte addr_para = (byte)Item_Selected;






            ret = TcpPara0B_W._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2, addr_para }, recv);
            if (ret)
            {
                // For this TCP write an empty reply means success, and only then are Text and the
                // selection cleared; otherwise the choice is kept for another try.
                if (recv.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }



            return ret;
        }

        /// <summary>
        /// Nothing more runs after an update, and it always reports true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

    }




}
