/*
 * Shows a 16-bit number for a slot, read over serial with Cmd2_70 and parameter code 0x07, or over
 * TCP with TcpPara13_R_1byte, and writes the result into Text as a decimal string. Both reads take
 * the high byte first: recv[1] and recv[2] on serial, recv[0] and recv[1] on TCP. The update hooks
 * run their read only when the incoming success flag is true, and the non-slot Master and MSlave
 * update hooks return false.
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
    public class TDPI_VendorIdStatus : TreeDetailParaItem
    {

        #region / Get Collect Name /
        public override string Collection_Name
        {
            get
            {
                return "Vendor ID";
            }
        }
        #endregion

        /// <summary>
        /// The non-slot Master case is refused whatever flag comes in.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                // The serial read runs only on a true flag and replaces it with its own result.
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
                // The TCP read's result becomes the hook's result.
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
                ret = _dosaveslot();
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
                
                //如果成功
            }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                    ret = _dosaveslottcp();
                }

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
            // Text and TextValue are blanked before the read, so a failed command leaves nothing
            // shown.
            Text = "";
            TextValue = "";

            //Get the current content To show



            Quabelix.AddCommand.Cmd2_70 cmd2_70 = new Quabelix.AddCommand.Cmd2_70();




            bool ret = true;
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0; ;
            // Parameter code sent with the Cmd2_70 request.
            byte para = 0x07;
            List<object> recv = new List<object>();

            // Request order: channel, slot, address, parameter code; this item reads with Cmd2_70.
            ret = cmd2_70._DoCmd(ret, new List<object> { ch, slotID, addr, para }, recv);
            if (ret)
            {
                // At least three reply entries are needed, because the value sits in recv[1] and
                // recv[2].
                if (recv.Count >= 3)
                {
                    // recv[1] is the high byte. Example: 0x00 and 0xC8 give 200.
                    int value = (((byte)recv[1]) << 8) + (byte)recv[2];

                    

                    

                    Text = value.ToString();
                }
            }


            return ret;
        }



        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            //Get the current content To show



            Quabelix.TCPParameterComand.TcpPara13_R_1byte TcpPara13_R = new Quabelix.TCPParameterComand.TcpPara13_R_1byte();

            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0;
            byte addr2 = 0;


            // The slot is sent one above SlotIndex in the two-byte array, with two zero address
            // bytes after it.
            ret = TcpPara13_R._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2 }, recv);
            if (ret)
            {
                // Two entries are needed, since the value is built from two bytes.
                if (recv.Count >= 2)
                {
                    // Same high-first join as the serial read, starting at recv[0].
                    int value = (((byte)recv[0]) << 8) + (byte)recv[1];

                    Text = value.ToString();
                }
            }


            return ret;
        }




        //Slave mode - save complete

        private bool _dosaveslot()
        {

            bool ret = true;
           
            return ret;
        }




        private bool _dosaveslottcp()
        {
           

            bool ret = true;
            
            

            return ret;
        }

        /// <summary>
        /// Nothing follows an update, and the hook always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        //Checkinput
        private bool _checkinput()
        {
            bool ret = false;


            int con_tmp = Convert.ToInt32(TextValue);


            if (con_tmp >= 0 && con_tmp <= 191)
            {
                ret = true;
            }
            else
            {

            }
            return ret;
        }
    }



  
}
