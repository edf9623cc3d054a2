/*
 * Reads a 32-bit ON/OFF counter value for item 13 of a slot, and sets it to zero on save. Reads on
 * the slot master and slot slave routes send Cmd2_80 over the serial path. The slot slave TCP read
 * uses TcpPara09_R_4byte. Both join four reply bytes into Text. Saves send Cmd2_76 with four zero
 * bytes, or TcpPara0A_W_1byte with one zero byte on the slot slave TCP route. The text in
 * TextValue is never sent and no input check runs. Non-slot overrides return false, and the slot
 * master TCP overrides pass ret through.
 */
using System;
using System.Collections.Generic;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_13OnOffCountValue : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Ch13:ON/OFF Counter Value";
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
        /// Runs the serial read only while ret is still true and returns its result.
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
        /// Sends nothing and passes ret through, leaving Text as it was.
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
        /// No _checkinput runs here because the write carries fixed zeros, not the entered text.
        /// </summary>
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
                ret = _dosaveslot();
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
        /// Chains the TCP zero write onto ret, skipping it once an earlier step has failed.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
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

        //C2_80
        private bool _doupdateslot()
        {
            // Clearing first means a failed exchange leaves Text empty, while a short reply shows
            // --.
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 13;
            // The serial request carries channel, raw slot index and item 13; the reply bytes land
            // in reter.
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd }, reter);
            if (ret)
            {

                Text = "";
                // Five elements are needed: element 0 is skipped and elements 1 to 4 form the
                // value, most significant first. Example: 0x00, 0x01, 0x86, 0xA0 give 65536 +
                // 34304 + 160 = 100000.
                if (reter.Count >= 5)
                {
                    var thisval = (((byte)reter[1]) << 24) + (((byte)reter[2]) << 16) + (((byte)reter[3]) << 8) + ((byte)reter[4]);
                    Text = thisval.ToString();
                }
                else
                {
                    Text = "--";
                }

            }
            else
            {
                Text = "";
            }
            return ret;
        }

        //TcpPara - 0209
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara09_R_4byte cmd = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 13;
            byte subcodeadd = 0;
            // The TCP read addresses slot index plus one and puts subcode 0 after the item byte.
            ret = cmd._DoCmd(ret, new List<Object>() {
                                                        new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd,
                                                        (byte)subcodeadd}, reter);
            if (ret)
            {
                

                // The TCP reply carries the value from element 0, so four elements suffice; fewer
                // leave Text empty.
                if (reter.Count >= 4)
                {
                    var thisval = (((byte)reter[0]) << 24) + (((byte)reter[1]) << 16) + (((byte)reter[2]) << 8) + ((byte)reter[3]);
                    Text = thisval.ToString();
                }
            }

            return ret;
        }

        //C2_76
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 13;
            // The four trailing zero bytes are the written value, so this writes 0 no matter what
            // TextValue holds.
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd, (byte)0, (byte)0, (byte)0, (byte)0 }, reter);
            if (ret)
            {

                Text = "";
                // On success Text is cleared, and TextValue is cleared only if the reply has an
                // element; otherwise TextValue keeps its text.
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


        //TCPParameterComand - 020A
        private bool _dosaveslottcp()
        {
            // Unlike the serial save, TextValue is cleared before sending, so it ends empty
            // whether or not the write succeeds.
            TextValue = "";

            TcpPara0A_W_1byte cmd = new TcpPara0A_W_1byte();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 13;
            byte subcodeadd = 0;
            // Addresses slot index plus one with subcode 0, then sends a single zero byte as the
            // written value.
            ret = cmd._DoCmd(ret, new List<Object>() { new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd,
                                                        (byte)0}, reter);

            if (ret)
            {
                // An empty reply on success clears Text. A non-empty reply or a failed send leaves
                // the last reading in Text.
                if (reter.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }
            }
            else
            {
                Text = Text;
            }
            return ret;
        }


        /// <summary>
        /// No follow-up work runs after an update; it returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
