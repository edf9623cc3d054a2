/*
 * Presents a read-only two-state under-range status, "No error" or "Error", for one slot of a
 * channel. Each slot update hook reads the status only when its incoming ret is true. The non-TCP
 * path sends Cmd2_81 with channel, slot and 0, then takes bit 2 of the second reply entry. The TCP
 * path sends TcpPara0A_R_1byte to a channel/one-based-slot address with index and subindex 0, and
 * uses the first reply byte as is. The master and save hooks write nothing; they return false or
 * pass ret through unchanged.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0UnderRangeDetectionAnalog : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Under Range Detection";
            }
        }

        /// <summary>
        /// Returns false whatever ret is, so a master-level update of this item always reports
        /// failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {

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
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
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

        /// <summary>
        /// Rebuilds the two choices before the read so that Itemm[state] maps 0 to "No error" and 1
        /// to "Error".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("No error");
            Itemm.Add("Error");
            Text = "";
            Item_Selected = -1;
            Cmd2_81 _cmd_0x2_x51 = new Cmd2_81();
            bool cmdret = true;
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int sbst1 = 0;
            List<object> _list = new List<object>();
            _list.Clear();
            cmdret = _cmd_0x2_x51._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1 }, _list);
            if (cmdret)
            {
                // At least three reply entries are required even though only entry 1 is read; a
                // shorter reply shows "--".
                if (_list.Count >= 3)
                {
                    // Mask 00000100 keeps bit 2 and the shift moves it to bit 0, so a reply byte
                    // of 0x06 gives (0x06 & 0x04) >> 2 = 1, "Error", and 0x02 gives 0, "No error".
                    // The entry must be a boxed byte for the unboxing cast to succeed.
                    int state = (((byte)_list[1]) & Convert.ToByte("00000100", 2)) >> 2;
                    if (state == 0 || state == 1)
                    {
                        Text = Itemm[state];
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

            // The result only says whether the command succeeded, not whether a state was decoded.
            return cmdret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("No error");
            Itemm.Add("Error");
            Text = "";
            Item_Selected = -1;
            TcpPara0A_R_1byte _cmd_0x2_x53 = new TcpPara0A_R_1byte();
            bool cmdret = true;
            List<object> _slotAdd_list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            byte _Index = 0;
            byte _SubIndex = 0;
            // The address is two bytes, the channel and slot + 1, so slot index 0 is sent as 1;
            // both values are truncated to byte.
            cmdret = _cmd_0x2_x53._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) } ,_Index, _SubIndex }, _slotAdd_list);
            if (cmdret)
            {
                if (_slotAdd_list.Count >= 1)
                {
                    byte state = (byte)_slotAdd_list[0];
                    // Any other value leaves Text as the empty string set above, and so does a
                    // successful command with an empty reply; only a failed command shows "--".
                    if (state == 0 || state == 1)
                    {
                        Text = Itemm[state];
                        Item_Selected = -1;
                    }
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }

            return cmdret;
        }
        private bool _dosaveslot()
        {
            bool cmdret = true;
            return cmdret;
        }

        /// <summary>
        /// Nothing runs after an update; returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool cmdret = true;
            return cmdret;
        }

    };

}
