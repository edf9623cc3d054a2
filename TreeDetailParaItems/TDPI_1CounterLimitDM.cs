/*
 * Reads and writes channel 1's counter limit, a 16-bit value, for the selected slot through the
 * slot command set. Both slot update overrides run _doupdateslot, which sends Cmd2_84 with index
 * 0x09 and shows the two value bytes of the reply as a decimal number in Text. Both slot save
 * overrides first run _checkinput on the typed TextValue and, only when it passes, call
 * _dosaveslot, which splits the value into high and low bytes and sends them with Cmd2_79 under
 * the same index. The plain master and magnetic overrides return false.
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
    public class TDPI_1CounterLimitDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch1:Counter Limit Value(1k-65000k) "; }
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
                // The range check runs first, so Convert.ToUInt16 in _dosaveslot only ever sees
                // text already parsed as 1..65000.
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        //save slot magnetic
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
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

            Quabelix.AddCommand.Cmd2_84 cmd1 = new AddCommand.Cmd2_84();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 0x09;
            ret = cmd1._DoCmd(ret, new List<object> { ch, slot, slave_index }, ret_list);
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> rets = new List<Prop_Text>();
                Text = "";
                // Reply item 0 is not used; items 1 and 2 hold the value.
                if (ret_list.Count >= 3)
                {
                    // High byte first: items 0x03 and 0xE8 give 3 * 256 + 232 = 1000.
                    int i = ((int)(byte)ret_list[1] << 8) + (byte)ret_list[2];
                    Text = i.ToString();
                }
                else
                {
                    // A reply that is too short shows "--" but still returns true.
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
        /// Reads the value over TCP with index 1 and onlyread 0, addressing the slot as slot index
        /// plus one; reply items 0 and 1 combine high byte first.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara08_R_2byte cmd2 = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte slave_index = (byte)1;
            byte onlyread = (byte)0;
            ret = cmd2._DoCmd(ret,
                new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, slave_index, onlyread },
                ret_list);
            if (ret)
            {
                if (ret_list.Count < 2)
                {
                }
                else
                {
                    int i = ((int)(byte)ret_list[0] << 8) + (byte)ret_list[1];
                    Text = i.ToString();
                }
            }

            return ret;
        }

        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 cmd1 = new AddCommand.Cmd2_79();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 0x09;
            // The text is 1..65000 here because both save overrides check it first, so it fits a
            // UInt16.
            UInt16 threshold = System.Convert.ToUInt16(TextValue);
            // The value is split into bytes and sent high first; 65000 (0xFDE8) becomes hb 0xFD
            // and lb 0xE8.
            byte threshold_lb = (byte)(threshold & 0x00ff);
            byte threshold_hb = (byte)((threshold & 0xff00) >> 8);
            ret = cmd1._DoCmd(ret, new List<object> { ch, slot, slave_index, threshold_hb, threshold_lb }, ret_list);
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> rets = new List<Prop_Text>();
                Text = "";
                // Any reply item counts as accepted and clears the typed input; otherwise the
                // input is kept so it can be saved again.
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

        //input is 1..65000, otherwise wrong input.
        private bool _checkinput()
        {
            bool ret = false;
            int value;
            // TryParse returns false for null, empty or non-numeric text, so such input fails here
            // without throwing; 0 and 65001 fail, 1 and 65000 pass.
            if (int.TryParse(TextValue, out value)
                &&
                value >= 1
                &&
                value <= 65000
                )
            {
                ret = true;
            }
            else
            {
            }

            return ret;
        }

        /// <summary>
        /// Writes the typed value over TCP with index 9, splitting it high byte first; an empty
        /// reply counts as success and clears both Text and TextValue.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd2 = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 9;
            byte onlyread = (byte)0;

            UInt16 threshold = System.Convert.ToUInt16(TextValue);
            byte threshold_lb = (byte)(threshold & 0x00ff);
            byte threshold_hb = (byte)((threshold & 0xff00) >> 8);
            ret = cmd2._DoCmd(ret,
                new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)slave_index, onlyread, threshold_hb, threshold_lb },
                ret_list);
            if (ret)
            {
                if (ret_list.Count == 0)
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
