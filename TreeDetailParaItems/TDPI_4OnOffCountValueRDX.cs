/*
 * Reads and resets the ON/OFF counter at index 4 of a slot's channel. A read fills Text with the
 * 32-bit count, and a save writes zeros to that counter. Each override that takes ret does nothing
 * when ret is false and otherwise chains into one private helper. The slot master and slot slave
 * paths use Cmd2_80 and Cmd2_76, and the slave TCP path uses TcpPara03_R_4byte and TcpPara04_W.
 * The non-slot master and slave overrides return false, and the master TCP overrides hand ret back
 * without contacting the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.AddCommand;
using Quabelix.Props;

using Quabelix.TCPParameterComand;


namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_4OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch4:ON/OFF Counter Value"; } }

        /// <summary>
        /// The non-slot master and slave paths are not supported here: they return false whatever
        /// ret holds, so a chained caller sees failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            //not implement
            return false;
        }

        /// <summary>
        /// A false ret skips the read entirely and is returned as is; otherwise the read's own
        /// result replaces it.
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
            //not implement
            return false;
        }
        /// <summary>
        /// No device traffic on this path: a true ret comes back true, so it counts as success
        /// without Text being refreshed.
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
            //not implement
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            //not implement
            return false;
        }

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




        /// <summary>
        /// Text and TextValue are cleared before the command so that a failed or empty read never
        /// leaves an older value on screen.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_80 cmd2_80 = new Quabelix.AddCommand.Cmd2_80();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 4;//counter index  ==>, start from 0
            retcode = cmd2_80._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex }, rParameters);
            if (retcode)
            {
                Text = "";

                // The reply's element 0 is skipped and elements 1 to 4 form the count most
                // significant byte first, e.g. 0x00,0x00,0x01,0x2C gives 256 + 44 = 300.
                if (rParameters.Count >= 5)
                {
                    int u32val = ((byte)rParameters[1] << 24) + ((byte)rParameters[2] << 16) + ((byte)rParameters[3] << 8) + ((byte)rParameters[4]);
                    Text = u32val.ToString();
                }
                else//not recieved data
                {
                    // "--" marks a command that succeeded but returned too few bytes, while a
                    // failed command leaves Text empty.
                    Text = "--";
                }//not recieved data
            }//        if (retcode)
            else//        if (retcode)
            {
                Text = "";
            }//        if (retcode)



            return retcode;
        }

        /// <summary>
        /// On the TCP path the value starts at reply element 0 rather than 1, and a short reply
        /// shows nothing instead of "--".
        /// </summary>
        private bool _doupdateslottcp()
        {

            Text = "";
            TextValue = "";


            TcpPara03_R_4byte tcpPara = new TcpPara03_R_4byte();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 4;//counter index  ==>, start from 0

            byte mode = (byte)0;
            // The channel and slot go out as a two-byte address with the slot raised by one, so
            // slot index 0 is sent as 1; the serial path sends slotIndex unchanged.
            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    (byte)onoffIndex,
                    (byte)mode}, rParameters);
            if (retcode)
            {
                if (rParameters.Count >= 4)
                {
                    int u32val = ((byte)rParameters[0] << 24) + ((byte)rParameters[1] << 16) + ((byte)rParameters[2] << 8) + ((byte)rParameters[3]);
                    Text = u32val.ToString();
                }
            }

            return retcode;
        }
        /// <summary>
        /// The save never reads TextValue as data: it always writes four zero bytes to the counter,
        /// clearing it.
        /// </summary>
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_76 cmd2_76 = new Quabelix.AddCommand.Cmd2_76();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 4;//counter index  ==>, start from 0
            retcode = cmd2_76._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex, (byte)0, (byte)0, (byte)0, (byte)0 }, rParameters);//write
            if (retcode)
            {
                Text = "";
                // An empty reply keeps TextValue as it was; a reply carrying data clears it.
                if (rParameters.Count < 1)
                {
                    TextValue = TextValue;
                }//not recieved data
                else
                {
                    TextValue = "";
                }
            }//        if (retcode)
            else
            {
                TextValue = TextValue;
            }//        if (retcode)
            return retcode;
        }


        /// <summary>
        /// TextValue is emptied before the write. Text is cleared only when the command succeeds
        /// with an empty reply, and is kept in every other case.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            TcpPara04_W tcpPara = new TcpPara04_W();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 4;//counter index  ==>, start from 0

            byte mode = (byte)0;

            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    (byte)onoffIndex,
                    (byte)mode,
                    (byte)0}, rParameters);//write
            if (retcode)
            {
                if (rParameters.Count == 0)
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
            return retcode;
        }
        /// <summary>
        /// Nothing runs after an update; this always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool retcode = true;

            return retcode;
        }

    }

}
