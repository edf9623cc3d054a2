/*
 * Shows which port a slot reports by turning a one-byte code into one of four labels. There are
 * two read paths. In slot-master and slot-slave mode, _doupdateslot sends Cmd2_70 with channel,
 * slot, bank 0 and a mode byte of 3, and takes the code from the second reply element. In
 * slot-slave TCP mode, _doupdateslottcp sends a TcpPara0F one-byte read and takes the code from
 * the first reply element. Both paths rebuild the label list on each update and leave
 * Item_Selected at -1. A code outside the list is shown as "--".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_TransmissionRate : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Transmission Rate"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // A false ret skips the read and is returned unchanged.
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

        private bool _doupdateslot()
        {
            Text = "";
            // Itemm is rebuilt on every update so that the label index always matches the code: 0
            // is NOT_DETECTED, 1 is COM1, 2 is COM2, 3 is COM3.
            Itemm = new List<string>();
            Itemm.Add("NOT_DETECTED");
            Itemm.Add("COM1");
            Itemm.Add("COM2");
            Itemm.Add("COM3");
            Item_Selected = -1;
            Quabelix.AddCommand.Cmd2_70 cmd2_70 = new Quabelix.AddCommand.Cmd2_70();
            bool ret = true;
            int key_ch = (int)TDIInfo_List.Channel.Content;
            int key_slot = (int)TDIInfo_List.SlotIndex.Content;
            int key_bank = 0;
            byte rw = 3;
            List<object> str = new List<object>();
            // Cmd2_70 takes channel and slot as plain ints, without the byte array or the plus-one
            // slot used by the TCP commands.
            ret = cmd2_70._DoCmd(ret, new List<object>() { key_ch, key_slot, key_bank, rw }, str);
            if (ret)
            {
                // At least three elements are required even though only str[1] is read. A shorter
                // reply keeps the empty Text set above and still returns the command's result.
                if (str.Count >= 3)
                {
                    // The code comes from the second element. It must be a boxed byte, or the
                    // unboxing cast throws.
                    int value = (byte)str[1];

                    // Example: a code of 2 shows "COM2", while a code of 4 or more falls outside
                    // the four labels and shows "--".
                    if ((value >= 0) && (value < Itemm.Count))
                    {
                        Text = Itemm[value];
                        Item_Selected = -1;
                    }
                    else
                    {
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("NOT_DETECTED");
            Itemm.Add("COM1");
            Itemm.Add("COM2");
            Itemm.Add("COM3");
            Item_Selected = -1;
            Quabelix.TCPParameterComand.TcpPara0F_R_1byte cmd2_0E = new Quabelix.TCPParameterComand.TcpPara0F_R_1byte();
            bool ret = true;
            List<object> str = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot =(int)TDIInfo_List.SlotIndex.Content;
            byte rw1 = 0;
            byte rw2 = 0;
            // The address is channel and slot index plus one; rw1 and rw2 are both 0 for this
            // read.
            ret = cmd2_0E._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, rw1, rw2 }, str);
            if (ret)
            {
                if (str.Count >= 1)
                {
                    // Here the code is the first reply element, and one element is enough. A code
                    // of 1 shows "COM1".
                    byte value = (byte)str[0];
                    if ((value >= 0) && (value < Itemm.Count))
                    {
                        Text = Itemm[value];
                        Item_Selected = -1;
                    }
                    else
                    {
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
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
        private bool _checkinput()
        {
            bool ret = false;
            Int32 value = Convert.ToInt32(TextValue);

            if ((value >= 0) && (value <= 191))
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }
   
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
