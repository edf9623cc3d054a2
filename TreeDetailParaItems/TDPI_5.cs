/*
 * Handles channel 5 of a slot through four tree-detail items that read a device value into Text
 * and write it back, over a serial command or a TCP parameter command. Which path runs depends on
 * which slot master or slave override is called. TDPI_5CounterLimit and TDPI_5CounterLimitRDX
 * handle a 16-bit limit: they read two bytes, and before saving they check TextValue with
 * _checkinput and split it into a high byte and a low byte. TDPI_5OnOffCountValue and
 * TDPI_5OnOffCountValueRDX read a 32-bit counter, and their saves write zeros instead of using
 * TextValue. Each pair differs only in its TCP command classes; the non-slot master and slave
 * overrides return false, and the master TCP overrides return ret unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using Quabelix.Props;


namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Serial reads use Cmd2_84 and writes use Cmd2_79; TCP uses TcpPara08_R_2byte and
    /// TcpPara08_W_2byte. The value 5 passed as onoffIndex selects this item in every command.
    /// </summary>
    public class TDPI_5CounterLimit : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch5:Counter Limit Value(1k-65000k)"; } }

        /// <summary>
        /// The non-slot paths are unsupported and always return false, even when ret comes in true.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            //not implement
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
            //not implement
            return false;
        }
        /// <summary>
        /// Returns ret untouched without talking to the device, so Text is not refreshed on this
        /// path.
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

        /// <summary>
        /// Validation comes first. When _checkinput fails, the write never runs, false is returned
        /// and TextValue keeps what the user typed.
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
        /// The TCP save calls _checkinput before the write, so the same 1..65000 range applies.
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




        /// <summary>
        /// Both texts are cleared before the command, so any failure leaves Text empty rather than
        /// stale.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_84 cmd2_84 = new Quabelix.AddCommand.Cmd2_84();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;

            retcode = cmd2_84._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex }, rParameters);
            if (retcode)
            {
                List<Prop_Text> u16valList = new List<Prop_Text>();
                Text = "";
                // Elements 1 and 2 of the reply hold the limit high byte first and element 0 is
                // not used, e.g. 0x03,0xE8 gives 3 * 256 + 232 = 1000.
                if (rParameters.Count >= 3)
                {
                    int u32val = ((byte)rParameters[1] << 8) + ((byte)rParameters[2]);
                    Text = u32val.ToString();
                }//not recieved data
                else
                {
                    // A command that succeeded with fewer than three elements shows "--", which
                    // tells it apart from a failed command, where Text is "".
                    Text = "--";
                }
            }//        if (retcode)
            else//        if (retcode)
            {
                Text = "";
            }//        if (retcode)

            return retcode;
        }


        /// <summary>
        /// The TCP reply carries the two value bytes at elements 0 and 1. A short reply leaves Text
        /// as the empty string set at the start.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";


            TcpPara08_R_2byte tcpPara = new TcpPara08_R_2byte();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            byte onoffIndex = 5;


            byte mode = (byte)0;
            // The address array holds the channel and the slot index plus one, so slot index 2
            // goes out as 3; the serial command gets the raw index.
            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    onoffIndex,
                    mode}, rParameters);
            if (retcode)
            {
                if (rParameters.Count >= 2)
                {
                    int u32val = ((byte)rParameters[0] << 8) + ((byte)rParameters[1]);
                    Text = u32val.ToString();
                }
            }

            return retcode;
        }
        /// <summary>
        /// This relies on the caller having run _checkinput. Convert.ToUInt16 throws on text that
        /// is not a number from 0 to 65535, and every save override shown calls it only after the
        /// check passes.
        /// </summary>
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_79 cmd2_79 = new Quabelix.AddCommand.Cmd2_79();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;

            int u16val = Convert.ToUInt16(this.TextValue);
            // The value is split big-endian and tempByte2 is sent first, e.g. 1000 = 0x03E8 goes
            // out as 0x03 then 0xE8, the same order the read reassembles.
            byte tempByte1 = (byte)((u16val & 0xff));
            byte tempByte2 = (byte)((u16val & 0xff00) >> 8);
            retcode = cmd2_79._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex, tempByte2, tempByte1 }, rParameters);//write
            if (retcode)
            {
                List<Prop_Text> u16valList = new List<Prop_Text>();
                Text = "";
                // On success Text is cleared. TextValue is kept when the reply is empty and
                // cleared when the reply has data; a failed command keeps it.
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
        /// Same packing as the serial save, but addressed with the two-byte channel/slot array and
        /// a mode byte of 0 ahead of the high and low bytes.
        /// </summary>
        private bool _dosaveslottcp()
        {

            TcpPara08_W_2byte tcpPara = new TcpPara08_W_2byte();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            byte onoffIndex = 5;

            byte mode = (byte)0;

            int u16val = Convert.ToUInt16(this.TextValue);
            byte tempByte1 = (byte)((u16val & 0xff));
            byte tempByte2 = (byte)((u16val & 0xff00) >> 8);

            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    onoffIndex,
                    mode,
                    tempByte2,
                    tempByte1}, rParameters);
            // The TCP reply is handled the other way from the serial save: an empty reply clears
            // both Text and TextValue, while a reply with data, or a failure, keeps TextValue.
            if (retcode)
            {
                if (rParameters.Count == 0)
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
            return retcode;
        }

        /// <summary>
        /// The accepted range is 1 to 65000, with both ends included. An empty, non-numeric or
        /// null TextValue is rejected.
        /// </summary>
        private bool _checkinput()
        {
            bool retcode = false;
            //1K~65000K 
            //otherwise ==>err
            int u16val;
            // Values such as 0 or 65001 parse as int but fail the bounds. The upper bound keeps
            // every accepted value within the 16 bits the save methods send, and no scaling is
            // applied before the write.
            if (int.TryParse(this.TextValue, out u16val) && u16val >= 1 && u16val <= 65000)
            {
                retcode = true;
            }
            else
            {
            }
            return retcode;
        }
        /// <summary>
        /// No post-update work; always true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool retcode = true;

            return retcode;
        }

    }
    /// <summary>
    /// Its serial commands match TDPI_5CounterLimit's. The TCP path uses TcpPara02_R_2byte and
    /// TcpPara02_W_2byte instead of the 08 classes, with the same byte layout.
    /// </summary>
    public class TDPI_5CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch5:Counter Limit Value(1k-65000k)"; } }

        /// <summary>
        /// Unsupported non-slot path; false regardless of ret.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            //not implement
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
            //not implement
            return false;
        }
        /// <summary>
        /// Pass-through: no command is sent, and a true ret is reported as success.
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

        /// <summary>
        /// A save goes out only when TextValue passes the 1 to 65000 check; otherwise false comes
        /// back and no command is built.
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
        /// As in the other limit item, the TCP save runs the 1..65000 check first.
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




        /// <summary>
        /// The read clears Text and TextValue first, then fills Text from a Cmd2_84 reply for
        /// onoffIndex 5.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_84 cmd2_84 = new Quabelix.AddCommand.Cmd2_84();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;

            retcode = cmd2_84._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex }, rParameters);
            if (retcode)
            {
                List<Prop_Text> u16valList = new List<Prop_Text>();
                Text = "";
                // The value needs reply elements 1 and 2, high byte first, e.g. 0x00,0x64 gives
                // 100. Fewer elements give "--".
                if (rParameters.Count >= 3)
                {
                    int u32val = ((byte)rParameters[1] << 8) + ((byte)rParameters[2]);
                    Text = u32val.ToString();
                }//not recieved data
                else
                {
                    Text = "--";
                }
            }//        if (retcode)
            else//        if (retcode)
            {
                Text = "";
            }//        if (retcode)

            return retcode;
        }


        /// <summary>
        /// The TCP read puts the value at elements 0 and 1 of the reply. On failure or a short
        /// reply, Text stays empty, with no "--" marker.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";


            TcpPara02_R_2byte tcpPara = new TcpPara02_R_2byte();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            byte onoffIndex = 5;


            byte mode = (byte)0;
            // The slot is sent one higher than slotIndex inside the address array, followed by the
            // index byte and mode 0.
            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    onoffIndex,
                    mode }, rParameters);
            if (retcode)
            {
                if (rParameters.Count >= 2)
                {
                    int u32val = ((byte)rParameters[0] << 8) + ((byte)rParameters[1]);
                    Text = u32val.ToString();
                }
            }

            return retcode;
        }
        /// <summary>
        /// The serial write converts TextValue to a ushort, which _checkinput has already limited
        /// to 1 to 65000, and sends it high byte first after the address and index.
        /// </summary>
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_79 cmd2_79 = new Quabelix.AddCommand.Cmd2_79();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;

            // For example, 65000 = 0xFDE8 gives tempByte2 = 0xFD and tempByte1 = 0xE8.
            int u16val = Convert.ToUInt16(this.TextValue);
            byte tempByte1 = (byte)((u16val & 0xff));
            byte tempByte2 = (byte)((u16val & 0xff00) >> 8);
            retcode = cmd2_79._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex, tempByte2, tempByte1 }, rParameters);//write
            if (retcode)
            {
                List<Prop_Text> u16valList = new List<Prop_Text>();
                Text = "";
                // An empty reply keeps TextValue and a reply with data clears it; Text is cleared
                // either way on success.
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
        /// Same conversion as the serial save; the limit goes into a TcpPara02_W_2byte packet.
        /// </summary>
        private bool _dosaveslottcp()
        {

            TcpPara02_W_2byte tcpPara = new TcpPara02_W_2byte();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;

            byte mode = (byte)0;

            int u16val = Convert.ToUInt16(this.TextValue);
            byte tempByte1 = (byte)((u16val & 0xff));
            byte tempByte2 = (byte)((u16val & 0xff00) >> 8);

            // Packet order: the address array, then index 5 cast to a byte, the mode, the high
            // byte and the low byte.
            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)} ,
                    (byte)onoffIndex,
                    mode,
                    tempByte2,
                    tempByte1}, rParameters);
            if (retcode)
            {
                // Success with an empty reply clears both texts. Any reply data, or a failed
                // command, keeps TextValue so the entry can be retried.
                if (rParameters.Count == 0)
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
            return retcode;
        }

        private bool _checkinput()
        {
            bool retcode = false;
            //1K~65000K 
            //otherwise ==>err
            int u16val;
            // The same rule as in the other limit item: TextValue must parse as an int from 1 to
            // 65000. Null, empty or non-numeric text fails TryParse and is rejected.
            if (int.TryParse(this.TextValue, out u16val) && u16val >= 1 && u16val <= 65000)
            {
                retcode = true;
            }
            else
            {
            }
            return retcode;
        }
        /// <summary>
        /// Nothing to do after an update; returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool retcode = true;

            return retcode;
        }

    }
    /// <summary>
    /// Reads the 32-bit ON/OFF counter for index 5 via Cmd2_80 or TcpPara09_R_4byte. Saving resets
    /// it via Cmd2_76 or TcpPara0A_W_1byte.
    /// </summary>
    public class TDPI_5OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch5:ON/OFF Counter Value"; } }

        /// <summary>
        /// Unsupported non-slot path; always false.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            //not implement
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
            //not implement
            return false;
        }
        /// <summary>
        /// No device access on the master TCP path; ret is returned unchanged.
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
            // No _checkinput here, because the save sends fixed zeros rather than anything the
            // user entered.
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
        /// Clears both texts, then asks Cmd2_80 for counter 5 and shows the count in Text.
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
            int onoffIndex = 5;//counter index  ==>, start from 0

            retcode = cmd2_80._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex }, rParameters);
            if (retcode)
            {
                Text = "";

                // Reply elements 1 to 4 form the count most significant byte first and element 0
                // is skipped, e.g. 0x00,0x01,0x00,0x00 gives 65536.
                if (rParameters.Count >= 5)
                {
                    int u32val = ((byte)rParameters[1] << 24) + ((byte)rParameters[2] << 16) + ((byte)rParameters[3] << 8) + ((byte)rParameters[4]);
                    Text = u32val.ToString();
                }
                else//not recieved data
                {
                    // "--" appears only when the command succeeded but returned fewer than five
                    // elements; a failed command leaves Text empty.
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
        /// The TCP counterpart reads the count from elements 0 to 3 of the TcpPara09_R_4byte reply.
        /// </summary>
        private bool _doupdateslottcp()
        {

            Text = "";
            TextValue = "";


            TcpPara09_R_4byte tcpPara = new TcpPara09_R_4byte();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;//counter index  ==>, start from 0

            byte mode = (byte)0;
            // The address array carries the channel and slotIndex plus one, e.g. channel 1, slot
            // index 0 goes out as {1, 1}.
            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    (byte)onoffIndex,
                    mode}, rParameters);
            if (retcode)
            {
                // With fewer than four elements, Text stays the empty string set at the start.
                if (rParameters.Count >= 4)
                {
                    int u32val = ((byte)rParameters[0] << 24) + ((byte)rParameters[1] << 16) + ((byte)rParameters[2] << 8) + ((byte)rParameters[3]);
                    Text = u32val.ToString();
                }
            }

            return retcode;
        }
        /// <summary>
        /// TextValue is never sent: the write carries four zero bytes, which resets the counter.
        /// </summary>
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_76 cmd2_76 = new Quabelix.AddCommand.Cmd2_76();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;//counter index  ==>, start from 0
            retcode = cmd2_76._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex, (byte)0, (byte)0, (byte)0, (byte)0 }, rParameters);//write
            if (retcode)
            {
                Text = "";
                // Text is cleared on success. TextValue survives an empty reply and is cleared
                // when the reply has data; a failed command leaves it alone.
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
        /// TextValue is cleared before sending. The TCP reset carries a single zero byte after the
        /// mode, unlike the four bytes of the serial reset.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            TcpPara0A_W_1byte tcpPara = new TcpPara0A_W_1byte();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;//counter index  ==>, start from 0

            byte mode = (byte)0;

            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    (byte)onoffIndex,
                    mode,
                    (byte)0}, rParameters);//write
            if (retcode)
            {
                // Only a successful write with an empty reply clears Text; otherwise Text keeps
                // its previous count.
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
        /// Always true; no follow-up step after an update.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool retcode = true;

            return retcode;
        }

    }
    /// <summary>
    /// Same behaviour as TDPI_5OnOffCountValue, but the TCP path uses TcpPara03_R_4byte and
    /// TcpPara04_W, the classes the channel 4 RDX counter uses, with index 5.
    /// </summary>
    public class TDPI_5OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch5:ON/OFF Counter Value"; } }

        /// <summary>
        /// Unsupported here; false whatever ret holds.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            //not implement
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
            //not implement
            return false;
        }
        /// <summary>
        /// Master TCP does nothing, so ret passes straight through.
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
            // The reset needs no validation because it sends only zeros.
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
        /// Clears both texts and reads counter 5 with Cmd2_80.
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
            int onoffIndex = 5;//counter index  ==>, start from 0

            retcode = cmd2_80._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex }, rParameters);
            if (retcode)
            {
                Text = "";

                // Elements 1 to 4 are combined high byte first, e.g. 0x00,0x00,0x00,0x07 gives 7.
                // A short reply shows "--" and a failed command shows "".
                if (rParameters.Count >= 5)
                {
                    int u32val = ((byte)rParameters[1] << 24) + ((byte)rParameters[2] << 16) + ((byte)rParameters[3] << 8) + ((byte)rParameters[4]);
                    Text = u32val.ToString();
                }
                else//not recieved data
                {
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
        /// TCP read through TcpPara03_R_4byte, with the four count bytes at elements 0 to 3.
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
            int onoffIndex = 5;//counter index  ==>, start from 0

            byte mode = (byte)0;
            // The slot is sent as slotIndex plus one, after the channel, in the address array.
            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    (byte)onoffIndex,
                    mode}, rParameters);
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
        /// Resets counter 5 by writing four zero bytes with Cmd2_76.
        /// </summary>
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_76 cmd2_76 = new Quabelix.AddCommand.Cmd2_76();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;//counter index  ==>, start from 0
            retcode = cmd2_76._DoCmd(retcode, new List<object>() { channel, slotIndex, onoffIndex, (byte)0, (byte)0, (byte)0, (byte)0 }, rParameters);//write
            if (retcode)
            {
                Text = "";
                // On success, TextValue is kept when the reply is empty and cleared when it
                // carries data.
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
        /// TextValue is emptied first. TcpPara04_W then carries one zero byte after the mode to
        /// reset the counter.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            TcpPara04_W tcpPara = new TcpPara04_W();

            bool retcode = true;

            List<object> rParameters = new List<object>();
            int channel = (int)(this.TDIInfo_List.Channel.Content);
            int slotIndex = (int)(this.TDIInfo_List.SlotIndex.Content);
            int onoffIndex = 5;//counter index  ==>, start from 0

            byte mode = (byte)0;

            retcode = tcpPara._DoCmd(retcode, new List<object>() { 
                    new byte[]{ (byte)channel, (byte)(slotIndex+1)},
                    (byte)onoffIndex,
                    mode,
                    (byte)0}, rParameters);//write
            if (retcode)
            {
                // Text is cleared only after a successful write with an empty reply; otherwise the
                // last count stays visible.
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
        /// No post-update work; always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool retcode = true;

            return retcode;
        }

    }

}
