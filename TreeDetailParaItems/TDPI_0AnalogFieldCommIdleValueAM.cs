/*
 * Reads and writes one 16-bit value of a slot channel through a pair of commands. An update sends
 * channel, slot index and selector 0x02 to the read command and shows the two returned data bytes
 * as a decimal number in Text. A save first checks that TextValue parses as an unsigned 16-bit
 * number, then sends it with the same selector to the write command, split into high and low
 * bytes. The slot overrides for the master and slave paths act only when the caller's ret is true,
 * so an earlier failure skips the device call and is passed back. The non-slot master and slave
 * overrides return false outright.
 */
using System.Collections.Generic;
using Quabelix.Props;
using System;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0AnalogFieldCommIdleValueAM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch0:Analog Field Comm Idle Value";
            }
        }

        /// <summary>
        /// Returns false whatever ret is, so the non-slot master path always reports failure for
        /// this item; _updateMSlave, _saveMaster and _saveMSlave do the same.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }



        protected override bool _updateSlotMaster(bool ret)
        {
            // The device is queried only while the caller's chain is still successful; otherwise
            // the incoming false is returned unchanged.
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
                // Validation runs before the write, so _dosaveslot converts TextValue only after
                // it has parsed as a UInt16. Text such as "abc" or "70000" stops here with false,
                // and nothing is sent.
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }

            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                // This is the same order as the master slot save: the parse check first, then the
                // write.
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
            }

            return ret;
        }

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

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        /// <summary>
        /// Text and TextValue are cleared first, so a failed or short reply never leaves the
        /// previous reading on screen. _DoCmd fills ret_List, and this method reads the value from
        /// indexes 1 and 2, high byte first.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_117 cmd = new Quabelix.AddCommand.Cmd2_117();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            int arg3 = (int)0x02;     //Analog Field Comm Idle Value

            ret = cmd._DoCmd(ret, new List<object> { arg1, arg2, arg3 }, ret_List);
            if (ret)
            {
                List<Prop_Text> propTextCollcection = new List<Prop_Text>();

                Text = "";
                // With fewer than three entries the value bytes are missing, so "--" is shown
                // while ret stays true.
                if (ret_List.Count < 3)     // 접근오류
                {
                    Text = "--";
                }
                else                
                {
                    // This is a big-endian join: with ret_List[1] = 0x03 and ret_List[2] = 0xE8,
                    // (3 << 8) + 232 = 1000, shown as "1000". Each entry is unboxed as a byte, so
                    // the command must place bytes there or the cast throws.
                    UInt16 num = (UInt16)(((byte)ret_List[1] << 8) + (byte)ret_List[2]);
                    Text = num.ToString();
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--", unlike the short-reply
                // case.
                Text = ("");
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
             
            Quabelix.TCPParameterComand.TcpPara08_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            byte arg3 = (byte)0x00;
            byte arg4 = (byte)0x00;

            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)arg1, (byte)(arg2 + 1) }, arg3, arg4 }, ret_List);
            if (ret)
            {
                if (ret_List.Count >= 2)
                {
                    int num = (((byte)ret_List[0] << 8) + (byte)ret_List[1]);
                    Text = num.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Precondition: TextValue must already hold a valid UInt16 string, as checked by
        /// _checkinput, because Convert.ToUInt16 throws on anything else.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_118 cmd = new Quabelix.AddCommand.Cmd2_118();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            int arg3 = (int)0x02;

            UInt16 currentValue = Convert.ToUInt16(TextValue);
            // The value is split for the write: 1000 = 0x03E8 gives highValue 0x03 and lowValue
            // 0xE8. They are passed high byte first, the same order the read decodes.
            byte lowValue = (byte)(currentValue & 0x00FF);
            byte highValue = (byte)((currentValue & 0xFF00) >> 8);

            // The write receives channel, slot index, selector 0x02 and then the two value bytes.
            ret = cmd._DoCmd(ret, new List<object> { arg1, arg2, arg3, highValue, lowValue }, ret_List);
            if (ret)
            {
                List<Prop_Text> propTextCollcection = new List<Prop_Text>();

                Text = "";
                // After a successful write, an empty reply keeps the typed TextValue, while any
                // reply entry clears it. Text is cleared in both cases.
                if (ret_List.Count < 1)     // 접근오류
                {
                    TextValue = TextValue;
                }
                else
                {
                    TextValue = "";
                }
            }
            else
            {
                // On command failure, both Text and TextValue keep what the user entered.
                TextValue = TextValue;
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> ret_List;

            ret_List = new List<object> { };

            int arg1 = (int)TDIInfo_List.Channel.Content;
            int arg2 = (int)TDIInfo_List.SlotIndex.Content;
            int arg3 = (int)0x00;     
            byte arg4 = (byte)0x00;

            UInt16 currentValue = Convert.ToUInt16(TextValue);
            byte lowValue = (byte)(currentValue & 0x00FF);
            byte highValue = (byte)((currentValue & 0xFF00) >> 8);


            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)arg1, (byte)(arg2 + 1) }, (byte)arg3, (byte)arg4, (byte)highValue, (byte)lowValue }, ret_List);
            if (ret)
            {
                if (ret_List.Count == 0)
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
        /// Because parsing as UInt16 already rejects values outside 0..65535, the range test itself
        /// cannot fail; bad text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            UInt16 num;
            if (UInt16.TryParse(TextValue, out num) && num >= 0 && num <= 65535)
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }

        /// <summary>
        /// There is no post-update work, so this always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
