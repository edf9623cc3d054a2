/*
 * Reads and writes the 16-bit counter limit for item 14 (labelled Ch14) of one slot, following the
 * same steps as the item 13 counter limit. Reads send Cmd2_84 on the slot master and slot slave
 * routes, or TcpPara02_R_2byte on the slot slave TCP route, and join two bytes into Text. Saves on
 * those routes call _checkinput, then split TextValue into high and low bytes for Cmd2_79 or
 * TcpPara02_W_2byte. Non-slot overrides return false, and slot master TCP overrides pass ret
 * through.
 */
using System;
using System.Collections.Generic;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_14CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch14:Counter Limit Value(1k-65000k)";
            }
        }

        /// <summary>
        /// Returns false whatever ret holds, so a non-slot master read reports failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Chains onto ret: the serial read runs only after earlier success and supplies the new
        /// result.
        /// </summary>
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

        /// <summary>
        /// Sends no TCP read on the slot master route and returns ret unchanged.
        /// </summary>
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
        /// _checkinput must pass before _dosaveslot, because Convert.ToUInt16 there throws on text
        /// that is not a number or that falls outside the UInt16 range.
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

        /// <summary>
        /// Follows the same check-then-write order as the slot master save, using serial Cmd2_79.
        /// </summary>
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

        /// <summary>
        /// No TCP write is sent on the slot master route; ret passes through.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        /// <summary>
        /// The TCP path runs the same range check before the write.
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

        /// <summary>
        /// The slot slave serial read reuses the Cmd2_84 exchange of the slot master read.
        /// </summary>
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
            // Starting from empty fields means a failed exchange leaves Text blank.
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 14;
            // The serial request uses the raw slot index, while the TCP path adds one to it.
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd }, reter);
            if (ret)
            {
                List<Prop_Text> thislist = new List<Prop_Text>();
                Text = "";
                // Needs three elements: element 0 is skipped and elements 1 and 2 form the value,
                // high byte first. Example: 0x03 and 0xE8 give 3 * 256 + 232 = 1000.
                if (reter.Count >= 3)
                {
                    var thisval = ((((byte)reter[1]) << 8) + ((byte)reter[2]));
                    Text = thisval.ToString();
                }
                else
                {
                    // A successful but short reply shows --, unlike the blank Text left by a
                    // failed exchange.
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        //TCPPara - 0202
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara02_R_2byte cmd = new TcpPara02_R_2byte();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            byte iitemadd = 14;
            byte subcodeadd = 0;
            // The address is channel and slot index plus one, so slot index 2 is sent as 3;
            // subcode 0 follows the item byte.
            ret = cmd._DoCmd(ret, new List<Object>() {  new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd}, reter);
            if (ret)
            {
                // The TCP value starts at element 0, so two elements suffice; a shorter reply
                // leaves Text empty, not --.
                if (reter.Count >= 2)
                {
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

            // Callers run _checkinput first, so the value is 1 to 65000 and fits a UInt16.
            // Example: 40000 (0x9C40) splits into setvalh 156 and setvall 64.
            var setval = Convert.ToUInt16(TextValue);
            byte setvall = (byte)(setval & 0x00FF);
            byte setvalh = (byte)((setval & 0xFF00) >> 8);


            // Sends the high byte before the low byte, the order the read joins them in.
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd, setvalh, setvall }, reter);
            if (ret)
            {
                List<Prop_Text> thislist = new List<Prop_Text>();
                Text = "";
                // On success Text is cleared, and TextValue is cleared only for a reply with at
                // least one element; otherwise the entered text stays.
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

        //TCPParameter - 0202
        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte cmd = new TcpPara02_W_2byte();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 14;

            byte subcodeadd = 0;
            var setval = Convert.ToUInt16(TextValue);
            byte setvall = (byte)(setval & 0x00FF);
            byte setvalh = (byte)((setval & 0xFF00) >> 8);

            // Uses the slot index plus one as the TCP read does, then subcode 0 and the high and
            // low bytes.
            ret = cmd._DoCmd(ret, new List<Object>() {  new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd,
                                                        (byte)setvalh, 
                                                        (byte)setvall}, reter);

            if (ret)
            {
                // An empty reply is the case that clears both fields. A non-empty reply or a
                // failed send keeps TextValue.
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

        /// <summary>
        /// Every save path here that sends TextValue runs this check first.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            // Bad text returns false; only 1 to 65000 inclusive passes.
            int setval;
            if (!int.TryParse(TextValue, out setval))
            {
                return false;
            }
            // Example: 0 and 70000 fail, while 1 and 65000 pass. This keeps the later UInt16
            // conversion in range.
            if (setval >= 1 && setval <= 65000)
            {
                ret = true;
            }
            else
            {

            }
            return ret;
        }

        /// <summary>
        /// No follow-up work runs after an update; it reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
