/*
 * Reads and writes channel 1's lower limit, a signed 16-bit value, for the selected slot. Both
 * slot update overrides run _doupdateslot, which sends Cmd2_35 with index 0x01 and reads reply
 * items 1 and 2 as a two's-complement number. Both slot save overrides validate TextValue with
 * _checkinput and only then run _dosaveslot, which splits the Int16 into two bytes and sends them
 * with Cmd2_114 under the same index. The plain master and magnetic overrides return false.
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
    public class TDPI_1LowerLimitValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch1:Lower Limit Value(-32766-32767)"; }
        }

        //update master.
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        //update master slot
        protected override bool _updateSlotMaster(bool ret)
        {
            // ret carries the outcome of earlier steps; when it is already false no command is
            // sent and false passes through.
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
                // Validation runs before the save, so Convert.ToInt16 in _dosaveslot only sees
                // text that already parsed as an Int16 in range.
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
                ret = _checkinput();
                if (ret)
                {
                }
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

            Quabelix.AddCommand.Cmd2_35 cmd1 = new AddCommand.Cmd2_35();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 0x01;
            ret = cmd1._DoCmd(ret, new List<object> { ch, slot , slave_index}, ret_list);
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> rets = new List<Prop_Text>();
                Text = "";
                // Reply item 0 is not used; items 1 and 2 hold the value, high byte first.
                if (ret_list.Count >= 3)
                {
                    // The sum is 0..65535 and the short cast reinterprets it as signed: 0xFF, 0x9C
                    // gives 65436, which becomes -100, while 0x01, 0x2C stays 300.
                    short i = (short)(((int)(byte)ret_list[1] << 8) + (byte)ret_list[2]);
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
        /// Reads over TCP with index 0 and onlyread 0, addressing the slot as slot index plus one;
        /// reply items 0 and 1 combine high byte first as an int, so 0x01, 0x2C gives 300.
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
            byte slave_index = (byte)0;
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
            Quabelix.AddCommand.Cmd2_114 cmd1 = new AddCommand.Cmd2_114();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 0x01;

            Int16 threshold = System.Convert.ToInt16(TextValue);
            // The & promotes the Int16 to int with sign extension, and the masks keep only the two
            // low bytes: -100 is 0xFF9C, so lb is 0x9C and hb is 0xFF.
            byte threshold_lb = (byte)(threshold & 0x00ff);
            byte threshold_hb = (byte)((threshold & 0xff00) >> 8);
            ret = cmd1._DoCmd(ret, new List<object> { ch, slot, slave_index, threshold_hb, threshold_lb }, ret_list);
            if (ret)
            {
                List<Quabelix.Props.Prop_Text> rets = new List<Prop_Text>();
                Text = "";
                // Any reply item counts as accepted and clears the typed input; otherwise it is
                // kept for another save.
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
        /// Writes over TCP with index 0, parsing the text as UInt16 and sending it high byte first;
        /// 300 goes out as 0x01, 0x2C, and an empty reply clears Text and TextValue.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd2 = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> ret_list = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int slave_index = 0;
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
        /// Accepts -32766..32767; text outside the Int16 range or not a number returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            Int16 value;
            // For example "-32767" parses as an Int16 but fails the lower bound, and "32767"
            // passes because it equals Int16.MaxValue.
            if (Int16.TryParse(TextValue, out value)
                &&
                value >= -32766
                &&
                value <= 32767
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
        /// No work is needed after an update, so this reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
