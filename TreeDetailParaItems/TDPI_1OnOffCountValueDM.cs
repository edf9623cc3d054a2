/*
 * Reads channel 1's ON/OFF counter, a 32-bit value, for the selected slot, and on save sends a
 * fixed all-zero value under the same index. Both slot update overrides run _doupdateslot, which
 * sends Cmd2_80 with index 0x09 and shows reply items 1 to 4 as a decimal number. Both slot save
 * overrides run _dosaveslot, which sends Cmd2_76 with that index followed by four zero bytes. No
 * input check runs before a save because TextValue is never read. The plain master and magnetic
 * overrides return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

using Quabelix;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_1OnOffCountValueDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch1:ON/OFF Counter Value "; }
        }

        //update master.
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        //update master slot
        protected override bool _updateSlotMaster(bool ret)
        {
            // ret carries the outcome of earlier steps; when it is already false nothing is read
            // and false passes through.
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        //update magnetic.
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        ///update slave slot through tcp
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        ///update magnetic slot through tcp
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }



        //save pv.
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        //save magnetic
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        //save slot pv.
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // There is no _checkinput step here because the save sends fixed bytes rather than
                // the typed text.
                ret = _dosaveslot();
            }
            return ret;
        }

        //save slot magnetic
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }

        //save slave pv through tcp
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        //save magnetic slot through tcp
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        //update magnetic slot.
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
            TextValue = "";

            Quabelix.AddCommand.Cmd2_80 cmd1 = new AddCommand.Cmd2_80();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 0x09;
            ret = cmd1._DoCmd(ret, new List<object> { ch, slot, slave_index }, ret_list);
            if (ret)
            {
                Text = "";
                // Reply item 0 is skipped; items 1 to 4 form the count, high byte first.
                if (ret_list.Count >= 5)
                {
                    // For example 0x00, 0x01, 0x86, 0xA0 gives 100000; the int arithmetic is
                    // unchecked, so a first value byte of 0x80 or more shows as a negative number.
                    int i = ((int)(byte)ret_list[1] << 24) + ((int)(byte)ret_list[2] << 16) + ((int)(byte)ret_list[3] << 8) + (byte)ret_list[4];
                    Text = i.ToString();
                }
                else
                {
                    // A reply of fewer than five items shows "--" but still returns true.
                    Text = "--";
                }
            }
            else
            {
                // A failed command leaves Text empty rather than showing "--".
                Text = "";
            }

            return ret;
        }



        /// <summary>
        /// Reads the count over TCP with index 9 and onlyread 0, addressing the slot as slot index
        /// plus one; reply items 0 to 3 combine high byte first, in the same way as the slot read.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara09_R_4byte cmd2 = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 9;
            byte onlyread = (byte)0;
            ret = cmd2._DoCmd(ret,
                new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)slave_index, onlyread },
                ret_list);
            if (ret)
            {
                if (ret_list.Count < 4)
                {
                }
                else
                {
                    int i = ((int)(byte)ret_list[0] << 24) + ((int)(byte)ret_list[1] << 16) + ((int)(byte)ret_list[2] << 8) + (byte)ret_list[3];
                    Text = i.ToString();
                }
            }

            return ret;
        }

        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_76 cmd1 = new AddCommand.Cmd2_76();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 9;
            // The four trailing bytes are all zero, so the same bytes are sent whatever has been
            // typed.
            ret = cmd1._DoCmd(ret, new List<object> { ch, slot, slave_index, (byte)0, (byte)0, (byte)0, (byte)0 }, ret_list);
            if (ret)
            {
                Text = "";
                // Any reply item counts as accepted and clears the typed input; otherwise it is
                // kept.
                if (ret_list.Count >= 1)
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

        /// <summary>
        /// Clears the typed input before sending, then writes one zero byte over TCP with index 9;
        /// an empty reply clears Text.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara0A_W_1byte cmd2 = new TcpPara0A_W_1byte();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = (int)9;
            byte onlyread = (byte)0;

            ret = cmd2._DoCmd(ret,
                new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)slave_index, onlyread,(byte)0 },
                ret_list);

            if (ret)
            {
                if (ret_list.Count == 0)
                {
                    Text = "";
                }
            }
            else
            {
                Text = Text;
            }

            return ret;
        }

        /// <summary>
        /// No work is needed after an update, so this reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
