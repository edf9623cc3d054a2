/*
 * Handles a 16-bit vendor number only in MSlave TCP slot mode: that update hook and that save hook
 * are the only ones that do any work, and every other update and save hook returns false. The read
 * uses TcpPara08_R_2byte and joins two reply bytes, high first, into the decimal Text. The save
 * checks TextValue with _checkinput, splits it into high and low bytes for TcpPara08_W_2byte, and
 * treats an empty reply as success.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_VendorIdAMS : TreeDetailParaItem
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

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Serial slot reads are refused for this item, so the decimal value is shown only through
        /// TCP.
        /// </summary>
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

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // The TCP read runs only when the incoming flag is true, and its result is
                // returned.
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

            // Serial slot saves are refused here, whatever flag comes in.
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

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // Input must pass the 0..65535 check before any TCP command is built.
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }

            }

            return ret;
        }



        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }

        //Master 以及 MSlave 的 update 流程
        /*
         读取数据内容
         */
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_72 cmd2_72 = new Quabelix.AddCommand.Cmd2_72();

            bool ret = true;
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0;
            byte para = 0x07;
            List<object> recv = new List<object>();

            ret = cmd2_72._DoCmd(ret, new List<object> { ch, slotID, addr, para }, recv);
            if (ret)
            {
                if (recv.Count >= 3)
                {
                    int value = (((byte)recv[1]) << 8) + (byte)recv[2];

                    Text = value.ToString();
                }
            }

            return ret;
        }



        private bool _doupdateslottcp()
        {
            // Both fields are blanked first, so a failed read leaves them empty.
            Text = "";
            TextValue = "";
            //Get the current content To show



            TcpPara08_R_2byte TcpPara08_R_2byte = new TcpPara08_R_2byte();

            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0x00;
            byte addr2 = 0x00;


            // The slot is sent one above SlotIndex in the two-byte array, followed by two zero
            // address bytes.
            ret = TcpPara08_R_2byte._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2 }, recv);
            if (ret)
            {
                // Both bytes are needed, so a reply with fewer than two entries leaves Text empty.
                if (recv.Count >= 2)
                {
                    // High byte first. Example: recv[0] = 0x12 and recv[1] = 0x34 give 4660.
                    int value = (((byte)recv[0]) << 8) + (byte)recv[1];

                    Text = value.ToString();
                }
            }


            return ret;
        }




        //Slave mode - save complete

        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_71 cmd2_71 = new Quabelix.AddCommand.Cmd2_71();


            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0;
            byte addr_para = 0x07;


            int value_tmp = Convert.ToUInt16(TextValue);
            byte value_tmp2 = (byte)(value_tmp & 0x00ff);
            byte value_tmp3 = (byte)((value_tmp & 0xff00) >> 8);

            ret = cmd2_71._DoCmd(ret, new List<object> { ch, slotID, addr, value_tmp3, value_tmp2, addr_para }, recv);
            if (ret)
            {
                Text = "";
                if (recv.Count >= 1)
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

            return ret;
        }




        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_2byte TcpPara08_W_2byte = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();


            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0x00;
            byte addr2 = 0x00;


            // Throws on text outside 0..65535; _checkinput runs first on the TCP save path and
            // rejects non-numeric text.
            int value_tmp = Convert.ToUInt16(TextValue);
            byte value_tmp2 = (byte)(value_tmp & 0x00ff);
            // Example: 4660 (0x1234) splits into low byte 0x34 and high byte 0x12.
            byte value_tmp3 = (byte)((value_tmp & 0xff00) >> 8);

            // Request order after the address array: two zero bytes, then the high byte, then the
            // low byte.
            ret = TcpPara08_W_2byte._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2, value_tmp3, value_tmp2 }, recv);
            if (ret)
            {
                // An empty reply is the success case and clears both fields; a reply with entries
                // keeps TextValue.
                if (recv.Count == 0)
                {
                    Text = "";
                    TextValue = "";

                }
                else
                {
                    TextValue = TextValue;
                }
            }



            return ret;
        }

        /// <summary>
        /// No follow-up work after an update; it returns true.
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


            int con_tmp;
            // Non-numeric or oversized text fails here without throwing, so the save returns
            // false.
            if (!int.TryParse(TextValue, out con_tmp))
            {
                return ret;
            }


            // The bounds match what two bytes can carry, so the split in _dosaveslottcp never
            // loses bits.
            if (con_tmp >= 0 && con_tmp <= 65535)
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
