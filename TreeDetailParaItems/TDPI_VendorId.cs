/*
 * Reads and writes a 16-bit number for a slot under parameter code 0x07, shown as decimal Text and
 * typed in through TextValue. Serial reads use Cmd2_72 and take the high byte from recv[1] and the
 * low byte from recv[2]; TCP reads use TcpPara07_R_2byte, with the two bytes at recv[0] and
 * recv[1]. A save splits the typed number into high and low bytes and sends the high byte first.
 * The MSlave save hooks run _checkinput before writing, while the serial Master save relies only
 * on the TryParse inside _dosaveslot.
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
    public class TDPI_VendorId : TreeDetailParaItem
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
                // The serial Master save goes straight to the write; range checking happens only
                // inside _dosaveslot.
                ret = _dosaveslot();
            }

            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {

            if (ret)
            {
                // Range check first; a false result ends the save with no command sent.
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

                //如果成功
            }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // The TCP write converts TextValue with Convert.ToUInt16, so this check must pass
                // first.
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
            // Both the shown value and the typed entry are blanked before the read.
            Text = "";
            TextValue = "";

            //Get the current content To show



            Quabelix.AddCommand.Cmd2_72 cmd2_72 = new Quabelix.AddCommand.Cmd2_72();




            bool ret = true;
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0; ;
            // Same parameter code that _dosaveslot writes.
            byte para = 0x07;
            List<object> recv = new List<object>();

            // Request order: channel, slot, address, parameter code.
            ret = cmd2_72._DoCmd(ret, new List<object> { ch, slotID, addr, para }, recv);
            if (ret)
            {
                if (recv.Count >= 3)
                {
                    // The high byte comes first. Example: recv[1] = 0x01 and recv[2] = 0x2C give
                    // 256 + 44 = 300; the result is always in 0..65535.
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



            TcpPara07_R_2byte TcpPara07_R = new TcpPara07_R_2byte();

            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0;
            byte addr2 = 0;


            // The slot is sent one above SlotIndex inside the two-byte address array, followed by
            // two zero address bytes.
            ret = TcpPara07_R._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2 }, recv);
            if (ret)
            {
                // Two reply entries are needed, one for each byte.
                if (recv.Count >= 2)
                {
                    // Same high-first join as the serial read, one position earlier: recv[0] is
                    // the high byte.
                    int value = (((byte)recv[0]) << 8) + (byte)recv[1];

                    Text = value.ToString();
                }
            }


            return ret;
        }




        //Slave mode - save complete

        private bool _dosaveslot()
        {
            // The serial write sends the number directly, with no read first, because all of its
            // bytes come from the entry.
            Quabelix.AddCommand.Cmd2_71 cmd2_71 = new Quabelix.AddCommand.Cmd2_71();


            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int addr = 0;
            byte addr_para = 0x07;


            // Empty, non-numeric or out-of-range text is rejected and the save returns false.
            ushort value_parsed;
            if (!UInt16.TryParse(TextValue, out value_parsed))
            {
                return false;
            }
            int value_tmp = value_parsed;
            // Example: 300 (0x012C) splits into low byte 0x2C and high byte 0x01.
            byte value_tmp2 = (byte)(value_tmp & 0x00ff);
            byte value_tmp3 = (byte)((value_tmp & 0xff00) >> 8);

            // Write request order: channel, slot, address, high byte, low byte, parameter code.
            ret = cmd2_71._DoCmd(ret, new List<object> { ch, slotID, addr, value_tmp3, value_tmp2, addr_para }, recv);
            if (ret)
            {
                // Text is cleared on any successful send, but TextValue is cleared only when the
                // reply has at least one entry.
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
            Quabelix.TCPParameterComand.TcpPara07_W_2byte TcpPara07_W = new Quabelix.TCPParameterComand.TcpPara07_W_2byte();


            bool ret = true;
            List<object> recv = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0;
            byte addr2 = 0;


            // On the TCP save path, _checkinput has already confirmed a number in 0..65535, so
            // this conversion gets an in-range value.
            int value_tmp = Convert.ToUInt16(TextValue);
            byte value_tmp2 = (byte)(value_tmp & 0x00ff);
            byte value_tmp3 = (byte)((value_tmp & 0xff00) >> 8);

            // After the channel/slot array and the two zero address bytes, the high byte goes
            // before the low byte.
            ret = TcpPara07_W._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slotID + 1) }, addr1, addr2, value_tmp3, value_tmp2 }, recv);
            if (ret)
            {
                // An empty TCP reply is the success case, and only then are both fields cleared.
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
        /// Nothing extra runs after an update; it returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        //Checkinput
        private bool _checkinput()
        {
            // Accepts 0..65535, the range of the two bytes sent; non-numeric text returns false.
            bool ret = false;


            int con_tmp;
            // TryParse keeps non-numeric or oversized text from throwing. Text such as "70000"
            // parses but then fails the range test.
            if (!int.TryParse(TextValue, out con_tmp))
            {
                return false;
            }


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
