using System;
using System.Collections.Generic;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Channel 14 counter limit entry; same layout as the channel 13 one but with item 14 and the
    /// 0208 TCP commands.
    /// </summary>
    public class TDPI_14CounterLimit : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Ch14:Counter Limit Value(1k-65000k)";
            }
        }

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

        /// <summary>
        /// _checkinput must pass first; it returns false on non-numeric text.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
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

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        /// <summary>
        /// The TCP save runs the 1 to 65000 check first, as the serial save does.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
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


        //C2_84
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            // Item number 14 selects channel 14 within the command, separate from the channel
            // taken from the tree.
            int iitemadd = 14;
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd }, reter);
            if (ret)
            {
                List<Prop_Text> thislist = new List<Prop_Text>();
                Text = "";
                if (reter.Count >= 3)
                {
                    // Reply element 0 is skipped; elements 1 and 2 are high and low, e.g.
                    // 0xFD,0xE8 gives 65000.
                    var thisval = ((((byte)reter[1]) << 8) + ((byte)reter[2]));
                    Text = thisval.ToString();
                }
                else
                {
                    // "--" marks a successful call that returned too few bytes.
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        //TCPPara - 0208
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            byte iitemadd = 14;
            byte subcodeadd = 0;
            // The slot is sent one-based over TCP, so slot index 2 goes out as 3.
            ret = cmd._DoCmd(ret, new List<Object>() {  new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd}, reter);
            if (ret)
            {
                if (reter.Count >= 2)
                {
                    // Without a leading element the TCP reply's high byte sits at index 0.
                    var thisval = ((((byte)reter[0]) << 8) + ((byte)reter[1]));
                    Text = thisval.ToString();
                }
            }
            return ret;
        }

        //C2_79
        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 14;

            // Parsing throws on empty or non-numeric text and above 65535.
            var setval = Convert.ToUInt16(TextValue);
            byte setvall = (byte)(setval & 0x00FF);
            byte setvalh = (byte)((setval & 0xFF00) >> 8);


            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd, setvalh, setvall }, reter);
            if (ret)
            {
                List<Prop_Text> thislist = new List<Prop_Text>();
                Text = "";
                // Any reply clears the typed value to show the write went through.
                if (reter.Count >= 1)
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

        //TCPParameter - 0208
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 14;

            byte subcodeadd = 0;
            var setval = Convert.ToUInt16(TextValue);
            byte setvall = (byte)(setval & 0x00FF);
            byte setvalh = (byte)((setval & 0xFF00) >> 8);

            ret = cmd._DoCmd(ret, new List<Object>() {  new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd,
                                                        (byte)setvalh, 
                                                        (byte)setvall}, reter);

            if (ret)
            {
                // An empty reply is treated as success for the TCP write and clears both display
                // and input.
                if (reter.Count == 0)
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

        private bool _checkinput()
        {
            bool ret = false;
            // The range 1 to 65000 is inclusive; 0 and 65001 are rejected.
            int setval;
            if (!int.TryParse(TextValue, out setval))
            {
                return false;
            }
            if (setval >= 1 && setval <= 65000)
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
