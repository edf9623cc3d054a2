/*
 * Shows and edits, as one hex byte such as 0x05, the output state that eight entries of a slot
 * take when the fieldbus is idle. Update paths fill Text from the device, and save paths parse
 * TextValue and write it back. Serial slot paths branch on the PID. For "82" the byte is read and
 * written whole through Cmd2_99 and Cmd2_100. Otherwise it is spread as bit 5 over eight entries,
 * read by Cmd2_75 and written by Cmd2_74, while TCP slave paths use one-byte TcpPara03 commands
 * with a one-based slot. Every step takes and returns a success flag, and the non-slot master and
 * slave paths return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7OutputStateforFieldbusIdle : TreeDetailParaItem
    {
        //====COLLECTION NAME====
        //====COLLECTION NAME====
        public override string Collection_Name
        {
            get { return "Ch7-0:OUTPUT State for Fieldbus Idle(0xXX)"; }
        }
        //=======================
        #region UPDATE
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        { 
            // Runs the serial read only when the earlier step succeeded; the slave slot update
            // reaches the same code.
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            // A true flag passes through with no work, so the TCP master slot update reports
            // success without touching the device.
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
            { ret = _checkinput();
              if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
              if(ret) { ret = _dosaveslot(); }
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
            // There is no _checkinput call here, because _dosaveslottcp parses and checks
            // TextValue itself.
            if (ret) { ret = _dosaveslottcp(); }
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
            // Both fields are cleared first, so a failed read leaves them empty instead of showing
            // an earlier value.
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_75 _Command = new AddCommand.Cmd2_75(); //input
            bool TcpRet = true;
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> StateBits = new List<int>(); StateBits.Clear();
            //Check PID
            if ((string)(TDIInfo_List.PID).Content == "82") //LC16
            {
                // For PID "82" one Cmd2_99 read with subindex 0 gives the whole byte, and the
                // third returned item is shown as is.
                AddCommand.Cmd2_99 _CommandGet = new AddCommand.Cmd2_99();
                byte subindex = 0; //output
                List<object> VGetList = new List<object>(); VGetList.Clear();
                TcpRet = _CommandGet._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, subindex }, VGetList);
                // Fewer than three returned items leaves Text empty even though the read reported
                // success.
                if (TcpRet) { if (!(VGetList.Count < 3)) { byte temp = (byte)VGetList[2]; Text = "0x" + temp.ToString("X2"); } }
            }
            else //LC8
            {
                // Reads eight entries, passing 0 to 7 as the third argument; once a read fails,
                // the remaining entries are skipped.
                for (int num = 0; num < 8; num++)
                {
                    if (TcpRet)
                    {
                        List<object> VGetList = new List<object>(); VGetList.Clear();
                        TcpRet = _Command._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, num }, VGetList);
                        if (TcpRet)
                        {
                            // Keeps only bit 5 of the second returned item, shifted down to 0 or
                            // 1.
                            if (!(VGetList.Count < 3)) { StateBits.Add(((((byte)VGetList[1] & Convert.ToByte("00100000", 2)) >> 5))); }
                        }
                    }
                }
                if (TcpRet)
                {
                    Text = "";
                    // A short reply from any entry leaves fewer than eight bits, which shows as
                    // "--" instead of a partial byte.
                    if (!(StateBits.Count < 8))
                    {
                        // Entry n becomes bit n of the shown byte; bits [1,0,1,0,0,0,0,0] sum to 1
                        // + 4 = 5, shown as 0x05.
                        byte result = (byte)(StateBits[0] +
                                            (StateBits[1] << 1) +
                                            (StateBits[2] << 2) +
                                            (StateBits[3] << 3) +
                                            (StateBits[4] << 4) +
                                            (StateBits[5] << 5) +
                                            (StateBits[6] << 6) +
                                            (StateBits[7] << 7));
                        Text = "0x" + result.ToString("X2");
                    }
                    else { Text = "--"; }
                }
                else { Text = ""; }
            }
            return TcpRet;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TCPParameterComand.TcpPara03_R_1byte _Command = new TCPParameterComand.TcpPara03_R_1byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte subindex = (byte)0;// output
            byte m_cmdcode = (byte)0;// R
            // The slot goes over TCP one-based, so slot index 0 is sent as 1 in the two-byte
            // address after the channel.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, subindex, m_cmdcode }, VCommandBack);
            if (TcpRet)
            {
                // The first returned item is the state byte; an empty reply leaves Text empty.
                if (!(VCommandBack.Count < 1))
                {
                    byte temp = (byte)VCommandBack[0];
                    Text = "0x" + temp.ToString("X2");
                }
            }
            return TcpRet;
        }
        #endregion
        #region SAVE
        private bool _dosaveslot()
        {
            bool TcpRet = true;
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            // Drops the first two characters when the text holds a 0x or 0X prefix; callers that
            // come through _checkinput have already made sure the rest parses.
            string temp_s = ""; if (TextValue.Contains("0x") || TextValue.Contains("0X")) { temp_s = TextValue.Substring(2); }
            byte current_state = Convert.ToByte(temp_s, 16);
            if ((string)(TDIInfo_List.PID).Content == "82") //LC16
            {
                if (current_state >= 0x00 && current_state <= 0xFF)
                {
                    AddCommand.Cmd2_99 _CommandGet = new AddCommand.Cmd2_99();
                    AddCommand.Cmd2_100 _CommandSave = new AddCommand.Cmd2_100();
                    List<object> VGetList = new List<object>(); VGetList.Clear();
                    //Get other bits
                    byte other_bits = 0x00; //output
                    // Reads the entry first so that its second returned item, kept as
                    // current_config, can be written back unchanged beside the new state.
                    TcpRet = _CommandGet._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, other_bits }, VGetList);
                    if (TcpRet)
                    {
                        if (!(VGetList.Count < 3))
                        {
                            byte current_config = (byte)VGetList[1];
                            byte result = current_state;
                            List<object> VSaveList = new List<object>(); VSaveList.Clear();
                            // Writes channel, slot, subindex 0, the kept config byte and the new
                            // state byte, in that order.
                            TcpRet = _CommandSave._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, other_bits, current_config, result }, VSaveList);
                            // On success TextValue is cleared to mark the edit as saved; otherwise
                            // it keeps the typed text.
                            if (TcpRet && !(VSaveList.Count < 0)) { TextValue = ""; }//Save nothing back
                            else { TextValue = TextValue; }//Send back  invalid input
                        }
                    }
                    else { Text = ""; TextValue = TextValue; }
                }
                else { TcpRet = false; }
            }
            else
            {
                if (current_state >= 0x00 && current_state <= 0xFF)
                {
                    // Splits the new byte so that bit n goes to entry n; 0x05 gives 1 for entries
                    // 0 and 2 and 0 for the rest.
                    byte[] binaries = new byte[8];
                    binaries[0] = (byte)(current_state & 0x01);
                    binaries[1] = (byte)((current_state & 0x02) >> 1);
                    binaries[2] = (byte)((current_state & 0x04) >> 2);
                    binaries[3] = (byte)((current_state & 0x08) >> 3);
                    binaries[4] = (byte)((current_state & 0x10) >> 4);
                    binaries[5] = (byte)((current_state & 0x20) >> 5);
                    binaries[6] = (byte)((current_state & 0x40) >> 6);
                    binaries[7] = (byte)((current_state & 0x80) >> 7);
                    //Save
                    AddCommand.Cmd2_75 _CommandG = new AddCommand.Cmd2_75();
                    AddCommand.Cmd2_74 _CommandS = new AddCommand.Cmd2_74();
                    for (int num = 0; num < 8; num++)
                    {
                        List<object> VGetList = new List<object>(); VGetList.Clear();
                        // Each entry is read before it is written, so the other bits of its second
                        // item and its whole third item are kept.
                        TcpRet = _CommandG._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, num }, VGetList);
                        if (TcpRet)
                        {
                            if (!(VGetList.Count < 3))
                            {
                                // Clears bit 5 with mask 0xDF and adds the new bit there; an old
                                // value of 0xFF with new bit 0 gives 0xDF, and with new bit 1 it
                                // stays 0xFF.
                                byte temp_old = (byte)((byte)VGetList[1] & 0xDF);
                                byte temp = (byte)(temp_old + (byte)(binaries[num] << 5));
                                // The third returned item is written back unchanged.
                                byte data = (byte)VGetList[2];
                                List<object> VSaveList = new List<object>(); VSaveList.Clear();
                                TcpRet = _CommandS._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, num, temp, data }, VSaveList);
                                if (TcpRet && !(VSaveList.Count < 0)) { TextValue = ""; }//Save nothing back
                                else { TextValue = TextValue; }//Send back  invalid input
                            }
                        }
                        else { Text = ""; TextValue = TextValue; }
                    }
                }
                else { TcpRet = false; }
            }
            return TcpRet;
        }
        private bool _dosaveslottcp()
        {
            TCPParameterComand.TcpPara03_W_1byte _Command = new TCPParameterComand.TcpPara03_W_1byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte subindex = (byte)0;// output
            byte m_cmdcode = (byte)0;// W
            string temp = "";
            // With no prefix, or with text that is not a single hex byte, TcpRet becomes false
            // before the command runs.
            if (TextValue.Contains("0x")) { temp = TextValue.Substring(2); } else { TcpRet = false; }
            // Stays 0 when parsing fails, but TcpRet is already false by then and is handed to
            // _DoCmd as its incoming flag.
            byte data = 0;
            try { data = Convert.ToByte(temp, 16); }
            catch (FormatException) { TcpRet = false; }
            catch (OverflowException) { TcpRet = false; }
            catch (ArgumentException) { TcpRet = false; }
            // The address bytes, subindex 0 and command code 0 come first, as in the read,
            // followed by the data byte.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, subindex, m_cmdcode, data }, VCommandBack);
            if (TcpRet)
            {
                // An empty reply counts as saved and clears TextValue; a reply with items keeps
                // the typed text.
                if (VCommandBack.Count == 0) { TextValue = ""; }
                else { TextValue = TextValue; }
            }
            return TcpRet;
        }
        #endregion

        //UPDATE SAVE METHODS
        private bool _checkinput()
        {
            // Starts false, so text without a 0x or 0X prefix fails the check.
            bool ret = false;
            // Only the first two characters are dropped, so the prefix must come at the start of
            // the text. Anything that is not hex, or is over two digits, makes the check return
            // false.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string temp = TextValue.Substring(2);
                try
                {
                    byte val = Convert.ToByte(temp, 16);
                    if (val >= 0 && val <= 0xFF) { ret = true; }
                }
                catch (FormatException) { ret = false; }
                catch (OverflowException) { ret = false; }
                catch (ArgumentException) { ret = false; }
            }
            else { }
            return ret;
        }

        //---OTHERS---
        protected override bool _doAfterUpdate()
        {
            // No work follows an update; it only reports success.
            bool ret = true;
            return ret;
        }
        //---OTHERS---
    }
}
