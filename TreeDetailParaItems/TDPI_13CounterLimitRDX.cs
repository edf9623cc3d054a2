/*
 * Reads and writes a 16-bit counter limit for item 13 (labelled Ch13) of one slot: Text holds the
 * value read back, and TextValue holds the value to write. Reads on the slot master and slot slave
 * routes send Cmd2_84 over the serial path. The slot slave TCP read sends TcpPara02_R_2byte. Each
 * read joins two reply bytes, high byte first, into Text. Saves on those routes first call
 * _checkinput, which lets only 1 to 65000 through, then split TextValue into high and low bytes
 * for Cmd2_79 or TcpPara02_W_2byte. Every override only acts while the incoming ret is true.
 */
using System;
using System.Collections.Generic;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_13CounterLimitRDX : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Ch13:Counter Limit Value(1k-65000k)";
            }
        }

        /// <summary>
        /// Returns false whatever ret holds, so a non-slot master read always reports failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Chains onto ret: the serial read runs only if earlier steps succeeded, and its result
        /// becomes the return value.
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
        /// Sends nothing and returns ret unchanged, so the slot master TCP read neither touches
        /// Text nor fails.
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
        /// The check comes before the write because _dosaveslot passes TextValue to
        /// Convert.ToUInt16, which throws on text that is not a number or is outside the UInt16
        /// range.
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
        /// Uses the same check-then-write order as the slot master save, with the same serial
        /// Cmd2_79 write.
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
        /// Returns ret untouched; the slot master TCP route sends no write.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        /// <summary>
        /// The TCP save path runs _checkinput first, so only 1 to 65000 is sent.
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
            // Clearing both fields first means a failed exchange ends with Text empty instead of
            // showing an earlier reading.
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();
            bool ret = true;
            List<object> reter = new List<object>();
            // The serial command takes channel, slot index and item number as plain ints, with the
            // slot index unchanged; the TCP path adds one instead.
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 13;
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd }, reter);
            if (ret)
            {
                List<Prop_Text> thislist = new List<Prop_Text>();
                Text = "";
                // Needs at least three elements: element 0 is skipped and elements 1 and 2 form
                // the value, high byte first. Example: 0x05 and 0xDC give 5 * 256 + 220 = 1500.
                if (reter.Count >= 3)
                {
                    var thisval = ((((byte)reter[1]) << 8) + ((byte)reter[2]));
                    Text = thisval.ToString();
                }
                else
                {
                    // A successful exchange with a short reply shows -- so it can be told apart
                    // from the empty Text a failed exchange leaves.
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
            byte iitemadd = 13;
            byte subcodeadd = 0;
            // The address is a two-byte array of channel and slot index plus one, so slot index 0
            // is sent as 1; subcode 0 follows the item byte.
            ret = cmd._DoCmd(ret, new List<Object>() {  new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd}, reter);
            if (ret)
            {
                // The TCP reply carries the value from element 0, so two elements suffice: 0x01
                // and 0xF4 give 256 + 244 = 500. A shorter reply leaves Text empty rather than --.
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
            int iitemadd = 13;

            // Callers run _checkinput first, so TextValue parses as 1 to 65000 and fits a UInt16.
            // Example: 1500 (0x05DC) splits into setvalh 5 and setvall 220.
            var setval = Convert.ToUInt16(TextValue);
            byte setvall = (byte)(setval & 0x00FF);
            byte setvalh = (byte)((setval & 0xFF00) >> 8);


            // The bytes go high then low, the same order the read joins them in.
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd, setvalh, setvall }, reter);
            if (ret)
            {
                List<Prop_Text> thislist = new List<Prop_Text>();
                Text = "";
                // On success Text is cleared, and TextValue is cleared only when the reply has at
                // least one element. An empty reply or a failed send leaves the entered text in
                // TextValue.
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
            int iitemadd = 13;

            byte subcodeadd = 0;
            var setval = Convert.ToUInt16(TextValue);
            byte setvall = (byte)(setval & 0x00FF);
            byte setvalh = (byte)((setval & 0xFF00) >> 8);

            // Uses the same address rule as the TCP read (slot index plus one), followed by
            // subcode 0, then the high and low bytes.
            ret = cmd._DoCmd(ret, new List<Object>() {  new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd,
                                                        (byte)setvalh, 
                                                        (byte)setvall}, reter);

            if (ret)
            {
                // Here an empty reply is the case that clears both fields; a non-empty reply or a
                // failed send keeps TextValue as entered.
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
        /// Acts as the gate for every save path of this item that sends TextValue. It returns true
        /// only for whole numbers that parse as int.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            // Empty or non-numeric text returns false.
            int setval;
            if (!int.TryParse(TextValue, out setval))
            {
                return false;
            }
            // Example: 0 and 65001 fail, while 1 and 65000 pass. The upper bound keeps the later
            // UInt16 conversion in range.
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
        /// No follow-up work runs after an update for this item; it reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
