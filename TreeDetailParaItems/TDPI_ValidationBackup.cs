/*
 * Shows and changes slot parameter 0x05 as one of five named validation and backup modes, read and
 * written over serial with Cmd2_72/Cmd2_71 or over TCP with TcpPara05_R/W. A slot hook runs its
 * read or write only when the incoming success flag is true, and the non-slot Master and MSlave
 * hooks always return false. A read turns the device code into an Itemm label for Text and resets
 * Item_Selected to -1. A write sends the selected list index as the code, so list order must match
 * the device codes 0..4.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;



namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_ValidationBackup:TreeDetailParaItem
    {

        #region / Get Collect Name /
        public override string Collection_Name
        {
            get
            {
                return "Validation & Backup";
            }
        }
        #endregion

        /// <summary>
        /// The non-slot Master case is refused: false is returned whatever flag comes in.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                // The serial read runs only on a true flag, and its result becomes the hook's
                // result.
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
                // The TCP read replaces the incoming flag with its own result.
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
                // The serial Master and MSlave slot saves both go through _dosaveslot.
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
            // Text is blanked first, so a failed command leaves the field empty instead of stale.
            Text = "";

            //Get the current content To show
            this.Itemm = new List<string>();
            this.Itemm.Add("No Device check");
            this.Itemm.Add("Type compatible Device V1.0");
            this.Itemm.Add("Type compatible Device V1.1");
            this.Itemm.Add("Type compatible Device V1.1, Backup+Restore");
            this.Itemm.Add("Type compatible Device V1.1, Restore");
          
            // The read never preselects an entry, so a save right after it is refused until the
            // user picks one.
            Item_Selected = -1;


            Quabelix.AddCommand.Cmd2_72 cmd2_72 = new Quabelix.AddCommand.Cmd2_72();




            bool ret = true;
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0; ;
            // Parameter code for this setting; _dosaveslot writes the same code.
            byte para = 0x05;
            List<object> recv = new List<object>();

            // Request order: channel, slot, address, parameter code; the reply lands in recv.
            ret = cmd2_72._DoCmd(ret, new List<object> { ch, slotID, addr, para }, recv);
            if (ret)
            {
                // At least three reply entries are needed: recv[1] is the mode code, and recv[2]
                // is the byte the save carries over.
                if (recv.Count >= 3)
                {
                    // recv[1] must be a boxed byte for this unboxing cast. Example: 3 shows "Type
                    // compatible Device V1.1, Backup+Restore".
                    int value = (byte)recv[1];

                    // A code above 4 is past the end of the five-entry list and shows "--".
                    Text = value < Itemm.Count ? Itemm[value] : "--";
                    Item_Selected = -1;
                }
            }


            return ret;
        }



        private bool _doupdateslottcp()
        {
            // The TCP read rebuilds the same five-entry list, so codes mean the same on both
            // links.
            Text = "";

            //Get the current content To show
            this.Itemm = new List<string>();
            this.Itemm.Add("No Device check");
            this.Itemm.Add("Type compatible Device V1.0");
            this.Itemm.Add("Type compatible Device V1.1");
            this.Itemm.Add("Type compatible Device V1.1, Backup+Restore");
            this.Itemm.Add("Type compatible Device V1.1, Restore");
            
            Item_Selected = -1;
            Quabelix.TCPParameterComand.TcpPara05_R TcpPara05_R = new Quabelix.TCPParameterComand.TcpPara05_R();

            bool ret = true;
            List<object> recv = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0;
            byte addr2 = 0;


            // The slot goes one above SlotIndex inside the two-byte address array (SlotIndex 2 is
            // sent as 3), with two zero bytes after it.
            ret = TcpPara05_R._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2 }, recv);
            if (ret)
            {
                // The TCP reply holds the code alone at recv[0], so one entry is enough.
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
            // The write reads the record with Cmd2_72 first, so its third byte can be sent back
            // unchanged with the new mode through Cmd2_71.
            Quabelix.AddCommand.Cmd2_72 cmd2_72 = new Quabelix.AddCommand.Cmd2_72();
            Quabelix.AddCommand.Cmd2_71 cmd2_71 = new Quabelix.AddCommand.Cmd2_71();

            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0;
            byte addr_para = 0x05;





            // An unset selection (-1) stops the save before any command is sent and returns false.
            if (Item_Selected < 0)
            {
                return false;
            }
            ret = cmd2_72._DoCmd(ret, new List<object> { ch, slotID, addr, addr_para }, recv);
            if (ret)
            {
                if (recv.Count >= 3)
                {
                    // The list index becomes the device code; nothing picked (-1) was refused
                    // before the read.
                    byte A_para = (byte)Item_Selected;
                    // The current byte from recv[2] is passed back, so only the mode byte changes.
                    byte B_para = (byte)recv[2]; //channel mode
                    byte addr_para_t = addr_para;

                    List<object> recv2 = new List<object>();
                    recv2.Clear();
                    // Write request order: channel, slot, address, new code, carried byte,
                    // parameter code.
                    ret = cmd2_71._DoCmd(ret, new List<object> { ch, slotID, addr, A_para, B_para, addr_para_t }, recv2);
                    // Only a true result with a non-empty reply clears Text and the selection.
                    if (ret && recv2.Count >= 1)
                    {
                        Text = "";
                        Item_Selected = -1;                     
                    }
                   
                   
                }
                else
                {
                    // A short read reply skips the write and shows "--"; ret stays true from the
                    // read.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }

            else
            {
                // The read failed, so no write is sent, "--" is shown and false is returned.
                Text = "--";
                Item_Selected = Item_Selected;
            }

            return ret;
        }




        private bool _dosaveslottcp()
        {
            // The TCP save sends the selected index straight to the device, with no read first.
            Quabelix.TCPParameterComand.TcpPara05_W TcpPara05_W = new Quabelix.TCPParameterComand.TcpPara05_W();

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
            // The list index is the byte sent, for example index 4 for "Type compatible Device
            // V1.1, Restore".
            byte addr_para = (byte)Item_Selected;






            ret = TcpPara05_W._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2,addr_para }, recv);
            if (ret)
            {
                // An empty TCP reply means success; any reply entries leave the selection in
                // place.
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
        /// No extra step follows an update; it always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
            
    }



  
}
