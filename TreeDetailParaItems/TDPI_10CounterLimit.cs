/*
 * Reads and writes a two-byte counter limit for parameter 10 of the slot picked by TDIInfo_List's
 * channel and slot index, and shows it in Text while the entry being typed sits in TextValue. The
 * base-class update and save hooks call private helpers. The serial slot roles use Cmd2_84 to read
 * and Cmd2_79 to write, and the MSlave TCP role uses two-byte TCP commands. Each save runs
 * _checkinput before it writes, so TextValue holds 1 to 65000 by the time Convert.ToUInt16 parses
 * it. The two classes differ only in their TCP command classes, para-08 here and para-02 in the
 * RDX variant.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Counter limit for parameter index 10, kept as a 16-bit value. Input is accepted only from 1
    /// to 65000.
    /// </summary>
    public class TDPI_10CounterLimit : TreeDetailParaItem
    {
        //====COLLECTION NAME====
        //====COLLECTION NAME====
        public override string Collection_Name
        {
            get { return "Ch10:Counter Limit Value(1k-65000k)"; }
        }
        //=======================
        #region UPDATE
        protected override bool _updateMaster(bool ret)
        {
            // Reading from a master is not handled, so this hook reports failure whatever ret
            // holds.
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // The read runs only when the earlier step succeeded, so a false ret passes through
            // and no command is sent.
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            // Nothing is sent for a slot master over TCP, and ret comes back unchanged, so a true
            // result survives.
            if (ret) { }
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            // Only the MSlave role reaches the TCP read.
            if (ret) { ret = _doupdateslottcp(); }
            return ret;
        }
        #endregion
        #region SAVE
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
                // The check comes before the write, so a non-numeric or out-of-range entry returns
                // false and no frame goes out.
                ret = _checkinput();
                if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret) { }
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _checkinput(); if (ret) { ret = _dosaveslottcp(); } }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            // Both serial slot roles share this read helper.
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        #endregion
        #region U/S
        /// <summary>
        /// Serial read. The reply is a length followed by the high and low bytes.
        /// </summary>
        private bool _doupdateslot()
        {
            // Display and input are cleared first, so a failed or short reply never leaves an old
            // value on screen.
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_84 _Command = new AddCommand.Cmd2_84(); //LC8 input
            bool TcpRet = true;
            List<object> VGetList = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VParaIndex = 10;
            // The request carries channel, slot and parameter 10 as ints, and the reply lands in
            // VGetList.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, VParaIndex }, VGetList);
            if (TcpRet)
            {
                //645=>GetList:len,rel1,rel2
                List<Props.Prop_Text> VPropParaTextSelect = new List<Props.Prop_Text>();
                // Big-endian: the bytes 0xFD 0xE8 give 65000.
                Text = ""; if (!(VGetList.Count < 3)) { int temp = ((byte)VGetList[1] << 8) + (byte)VGetList[2]; Text = temp.ToString(); } else
                { Text = "--"; }
            }
            else { Text = ""; }
            // This returns the command result, not whether the reply was long enough, so a short
            // reply gives true with "--" shown.
            return TcpRet;
        }
        /// <summary>
        /// TCP read through the para-08 command. The RDX variant uses para-02 for the same value.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TCPParameterComand.TcpPara08_R_2byte _Command = new TCPParameterComand.TcpPara08_R_2byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte VParaIndex = (byte)10;
            // Subindex 0 follows the parameter index in the request.
            byte subindex = (byte)0;// output
            // Channel and slot are packed into a two-byte array, and the slot goes out one higher
            // than on the serial path, so slot 0 is sent as 1.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, VParaIndex, subindex }, VCommandBack);
            if (TcpRet)
            {
                // A reply under two bytes leaves Text empty, not "--" as on the serial read.
                if (!(VCommandBack.Count < 2))
                {
                    // The value starts at index 0 because the TCP reply has no leading length
                    // item. For example, bytes 03 E8 give 1000.
                    int temp = ((byte)VCommandBack[0] << 8) + (byte)VCommandBack[1];
                    Text = temp.ToString();
                }
            }
            return TcpRet;
        }
        #endregion
        #region SAVE
        /// <summary>
        /// Writes the limit as a high byte and then a low byte.
        /// </summary>
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_79 _Command = new AddCommand.Cmd2_79();
            bool TcpRet = true;
            List<object> VSaveList = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VParaIndex = 10;
            // Convert.ToUInt16 throws on values over 65535 or on text that is not a number, so
            // _checkinput must run first to limit the range.
            UInt16 counts = (UInt16)(Convert.ToUInt16(TextValue));
            // Masking keeps the bottom eight bits, so 1000 (0x03E8) gives low 0xE8.
            byte low = (byte)(counts & 0xFF);
            // For example, 65000 becomes high 0xFD and low 0xE8.
            byte high = (byte)((counts & 0xFF00) >> 8);
            // High goes before low, the order in which the read rebuilds the value.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, VParaIndex, high, low }, VSaveList);
            if (TcpRet)
            {
                //645=>Save NO back
                List<Props.Prop_Text> VPropParaTextSelect = new List<Props.Prop_Text>();
                // Text is cleared after a write, so nothing is shown until the next read.
                Text = "";
                // The input is cleared only when a reply came back. Otherwise the text stays so it
                // can be sent again.
                if (!(VSaveList.Count < 1)) { TextValue = ""; } else //Save is OK
                { TextValue = TextValue; }//Send back
            }
            else { TextValue = TextValue; }
            return TcpRet;
        }
        /// <summary>
        /// The TCP save relies on _checkinput in the caller to limit the range.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TCPParameterComand.TcpPara08_W_2byte _Command = new TCPParameterComand.TcpPara08_W_2byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VPara = 10;
            byte subindex = (byte)0;// output
            {
                // The value is in range here because _saveSlotMSlaveTCP calls _checkinput first.
                UInt16 counts = (UInt16)(Convert.ToUInt16(TextValue));
                byte low = (byte)(counts & 0xFF);
                byte high = (byte)((counts & 0xFF00) >> 8);
                // The frame is the channel and slot bytes, then parameter 10, subindex 0, the high
                // byte and the low byte.
                TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, (byte)VPara, subindex, high, low }, VCommandBack);
            }
            if (TcpRet)
            {
                // An empty reply counts as success on TCP, which is the opposite of the serial
                // save above.
                if (VCommandBack.Count == 0) { Text = ""; TextValue = ""; }
                else { TextValue = TextValue; }
            }
            else { TextValue = TextValue; }
            return TcpRet;
        }
        #endregion

        //UPDATE SAVE METHODS
        private bool _checkinput()
        {
            bool ret = false;
            // Text that is not a number makes the check return false.
            int val;
            // Both bounds are inclusive, so 1 and 65000 pass while 0 and 65001 fail. An empty or
            // null TextValue fails TryParse and returns false.
            if (int.TryParse(TextValue, out val) && val >= 1 && val <= 65000) { ret = true; }
            else { }
            return ret;
        }

        //---OTHERS---
        protected override bool _doAfterUpdate()
        {
            // No step follows an update, so this always reports success.
            bool ret = true;
            return ret;
        }
        //---OTHERS---
    }
    /////////RDX ADD BELOW
    public class TDPI_10CounterLimitRDX : TreeDetailParaItem
    {
        //====COLLECTION NAME====
        //====COLLECTION NAME====
        public override string Collection_Name
        {
            // The display name matches the non-RDX class, so both items show the same label.
            get { return "Ch10:Counter Limit Value(1k-65000k)"; }
        }
        //=======================
        #region UPDATE
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // The serial paths are the same as in the non-RDX class.
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            // A slot master over TCP sends nothing, and a true ret passes through unchanged.
            if (ret) { }
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _doupdateslottcp(); }
            return ret;
        }
        #endregion
        #region SAVE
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
                // An invalid entry stops the save before Cmd2_79 is built.
                ret = _checkinput();
                if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret) { }
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _checkinput(); if (ret) { ret = _dosaveslottcp(); } }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        #endregion
        #region U/S
        private bool _doupdateslot()
        {
            // Clearing first means a failed read leaves both fields empty.
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_84 _Command = new AddCommand.Cmd2_84(); //LC8 input
            bool TcpRet = true;
            List<object> VGetList = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VParaIndex = 10;
            // Channel, slot and parameter 10 go as ints. A false TcpRet means the command failed,
            // and Text stays empty.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, VParaIndex }, VGetList);
            if (TcpRet)
            {
                //645=>GetList:len,rel1,rel2
                List<Props.Prop_Text> VPropParaTextSelect = new List<Props.Prop_Text>();
                // Item 0 of the reply is skipped. Items 1 and 2 are the high and low bytes, and
                // fewer than three items shows "--".
                Text = ""; if (!(VGetList.Count < 3)) { int temp = ((byte)VGetList[1] << 8) + (byte)VGetList[2]; Text = temp.ToString(); } else
                { Text = "--"; }
            }
            else { Text = ""; }
            return TcpRet;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // The RDX read uses the para-02 command where the non-RDX class uses para-08. The
            // reply bytes are handled the same way.
            TCPParameterComand.TcpPara02_R_2byte _Command = new TCPParameterComand.TcpPara02_R_2byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte VParaIndex = (byte)10;
            byte subindex = (byte)0;// output
            // The slot index goes out one higher, so slot 2 is sent as 3.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, VParaIndex, subindex }, VCommandBack);
            if (TcpRet)
            {
                // A reply under two bytes leaves Text empty.
                if (!(VCommandBack.Count < 2))
                {
                    // Big-endian two bytes, the same as the serial read.
                    int temp = ((byte)VCommandBack[0] << 8) + (byte)VCommandBack[1];
                    Text = temp.ToString();
                }
            }
            // True here only says the command ran, not that a value was shown.
            return TcpRet;
        }
        #endregion
        #region SAVE
        private bool _dosaveslot()
        {
            // The serial write frame is the same as in the non-RDX class.
            AddCommand.Cmd2_79 _Command = new AddCommand.Cmd2_79();
            bool TcpRet = true;
            List<object> VSaveList = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VParaIndex = 10;
            // Throws above 65535. _checkinput limits serial input to 65000.
            UInt16 counts = (UInt16)(Convert.ToUInt16(TextValue));
            byte low = (byte)(counts & 0xFF);
            byte high = (byte)((counts & 0xFF00) >> 8);
            // The frame is channel, slot, parameter 10, then high and low. For example, 300
            // (0x012C) goes out as 0x01 then 0x2C.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, VParaIndex, high, low }, VSaveList);
            if (TcpRet)
            {
                //645=>Save NO back
                List<Props.Prop_Text> VPropParaTextSelect = new List<Props.Prop_Text>();
                Text = "";
                // A non-empty serial reply clears the input. An empty one keeps the typed value.
                if (!(VSaveList.Count < 1)) { TextValue = ""; } else //Save is OK
                { TextValue = TextValue; }//Send back
            }
            else { TextValue = TextValue; }
            return TcpRet;
        }
        private bool _dosaveslottcp()
        {
            // The RDX write uses the para-02 command in place of para-08.
            TCPParameterComand.TcpPara02_W_2byte _Command = new TCPParameterComand.TcpPara02_W_2byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VPara = 10;
            byte subindex = (byte)0;// output
            {
                // This parse relies on _saveSlotMSlaveTCP having run _checkinput, which keeps the
                // value within 1 to 65000.
                UInt16 counts = (UInt16)(Convert.ToUInt16(TextValue));
                byte low = (byte)(counts & 0xFF);
                byte high = (byte)((counts & 0xFF00) >> 8);
                // The byte order is high then low. For example, 1000 is sent as 0x03 0xE8.
                TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, (byte)VPara, subindex, high, low }, VCommandBack);
            }
            if (TcpRet)
            {
                // An empty reply means success, and the input is then cleared.
                if (VCommandBack.Count == 0) { Text = ""; TextValue = ""; }
                else { TextValue = TextValue; }
            }
            else { TextValue = TextValue; }
            return TcpRet;
        }
        #endregion

        //UPDATE SAVE METHODS
        private bool _checkinput()
        {
            bool ret = false;
            int val;
            // This is the same inclusive 1 to 65000 check as the non-RDX class, and a non-numeric
            // entry returns false.
            if (int.TryParse(TextValue, out val) && val >= 1 && val <= 65000) { ret = true; }
            else { }
            return ret;
        }

        //---OTHERS---
        protected override bool _doAfterUpdate()
        {
            // Nothing follows an update, so this returns true.
            bool ret = true;
            return ret;
        }
        //---OTHERS---
    }
}
