/*
 * Reads and zeroes the same item 13 ON/OFF counter as TDPI_13OnOffCountValue, with the same label.
 * Only the TCP commands differ: TcpPara03_R_4byte for reading and TcpPara04_W for writing. The
 * slot master and slot slave routes read with serial Cmd2_80 and join four bytes into Text. Their
 * saves send Cmd2_76 with a zero value. The slot slave TCP route reads and writes over TCP, and
 * the slot master TCP overrides pass ret through. Nothing from TextValue reaches the device, so no
 * range check exists here.
 */
using System;
using System.Collections.Generic;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_13OnOffCountValueRDX : TreeDetailParaItem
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
        /// The serial read runs only while ret is true, and its result replaces ret.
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
        /// No TCP read is sent on the slot master route; ret comes back unchanged.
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
        /// Saves without validation because the serial write sends fixed zeros.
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
        /// Runs the TCP zero write only if ret is still true.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }

            return ret;
        }

        /// <summary>
        /// The slot slave serial read shares the Cmd2_80 exchange with the slot master read.
        /// </summary>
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
            // Both fields start empty, so a failed exchange shows nothing and a short reply shows
            // --.
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 13;
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd }, reter);
            if (ret)
            {

                Text = "";
                // Element 0 is skipped, so at least five elements are needed. Example: 0x00, 0x00,
                // 0x27, 0x10 give 39 * 256 + 16 = 10000.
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

        //TcpPara - 0203
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_4byte cmd = new TcpPara03_R_4byte();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 13;
            byte subcodeadd = 0;
            // The TCP address is channel and slot index plus one; subcode 0 follows the item byte.
            ret = cmd._DoCmd(ret, new List<Object>() {  new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd}, reter);
            if (ret)
            {
                // The TCP reply starts the value at element 0, so four elements suffice; a shorter
                // reply leaves Text empty.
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
            // The last four zero bytes are the written value, so the counter is written as 0
            // regardless of TextValue.
            ret = cmd._DoCmd(ret, new List<Object>() { channadd, slotadd, iitemadd, (byte)0, (byte)0, (byte)0, (byte)0 }, reter);
            if (ret)
            {

                Text = "";
                // On success Text is cleared; TextValue is cleared only for a non-empty reply and
                // otherwise keeps its text.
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


        //TCPParameterComand - 0204
        private bool _dosaveslottcp()
        {
            // TextValue is emptied before the send, so it stays empty even when the write fails.
            TextValue = "";

            TcpPara04_W cmd = new TcpPara04_W();
            bool ret = true;
            List<object> reter = new List<object>();
            int channadd = (int)TDIInfo_List.Channel.Content; int slotadd = (int)TDIInfo_List.SlotIndex.Content;
            int iitemadd = 13;
            byte subcodeadd = 0;
            // Sends one zero byte after subcode 0, with the slot index raised by one as on every
            // TCP request here.
            ret = cmd._DoCmd(ret, new List<Object>() { new byte[]{(byte)channadd, (byte)(slotadd + 1)}, //TCPP
                                                        (byte)iitemadd, 
                                                        (byte)subcodeadd,
                                                        (byte)0}, reter);

            if (ret)
            {
                // A successful empty reply clears Text; any other outcome keeps the last reading.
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
        /// Returns true with no follow-up work after an update.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
