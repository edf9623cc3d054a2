/*
 * Handles a signed 16-bit lower limit detection value for an analog slot. Only the M-slave paths
 * talk to the device: the serial update reads with Cmd2_131 and the TCP update with
 * TcpPara07_R_2byte. The serial save writes with Cmd2_114 for parameter 0, and the TCP save with
 * TcpPara07_W_2byte. Both saves call _checkinput first and stop if it fails. The slot master
 * overrides pass ret through without sending anything, and the non-slot ones return false.
 */
namespace Quabelix.TreeDetailParaItems {
    using Quabelix.AddCommand;
    using Quabelix.Props;
    using Quabelix.TCPParameterComand;
    using System;
    using System.Collections.Generic;
    
    public class TDPI_0LowerLimitValueAnalog : TreeDetailParaItem {
        
        public override string Collection_Name {
            get {
                // The label states no range; the accepted bounds live in _checkinput.
                return "Lower Limit Detection Value";
            }
        }
        
        protected override bool _updateMaster(bool ret) {
            return false;
        }
        
        protected override bool _updateSlotMaster(bool ret) {
            if (ret == true) {
            }
            return ret;
        }
        
        protected override bool _updateMSlave(bool ret) {
            return false;
        }
        
        protected override bool _updateSlotMasterTCP(bool ret) {
            if (ret == true) {
            }
            return ret;
        }
        
        /// <summary>
        /// A false ret skips the TCP read entirely.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret) {
            if (ret == true) {
                ret = this._doupdateslottcp();
            }
            return ret;
        }
        
        protected override bool _saveMaster(bool ret) {
            return false;
        }
        
        protected override bool _saveMSlave(bool ret) {
            return false;
        }
        
        protected override bool _saveSlotMaster(bool ret) {
            if (ret == true) {
            }
            return ret;
        }
        
        protected override bool _saveSlotMSlave(bool ret) {
            if (ret == true) {
                ret = this._checkinput();
                if (ret == true) {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }
        
        protected override bool _saveSlotMasterTCP(bool ret) {
            if (ret == true) {
            }
            return ret;
        }
        
        /// <summary>
        /// The write runs only after validation, so Convert.ToInt16 in _dosaveslottcp receives
        /// either parseable text or null, which it turns into 0.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret) {
            if (ret == true) {
                ret = this._checkinput();
                if (ret == true) {
                    ret = this._dosaveslottcp();
                }
            }
            return ret;
        }
        
        protected override bool _updateSlotMSlave(bool ret) {
            if (ret == true) {
                ret = _doupdateslot();
            }
            return ret;
        }
        
        /// <summary>
        /// Sets the command's slot type before _DoCmd, then asks for parameter 0 of the channel and
        /// slot. Entries 1 and 2 of _Data form the value high byte first. Example: 0x7F and 0xFE
        /// give 32766, and 0xFF and 0xFF give -1 after the short cast.
        /// </summary>
        private bool _doupdateslot() {
            Text = "";
            TextValue = "";
            Cmd2_131 cmd = new Cmd2_131();
            cmd.SlotType = Cmd2_131.SlotTypes.EX600;
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int nPara = 0;
            List<object> Setting = new List<object>() {
                    ch, 
                    slot,
                    nPara};
            List<object> _Data = new List<object>();
            ret = cmd._DoCmd(ret, Setting, _Data);
            if (ret == true) {
                List<Prop_Text> Itemm = new List<Prop_Text>();
                Text = "";
                if (_Data.Count >= 3) {
                    short a = (short)(((byte)_Data[1] << 8) + (byte)_Data[2]);
                    Text = a.ToString();
                }
                else {
                    // Success with fewer than three entries shows "--".
                    Text = "--";
                }
            }
            else {
                // A failed read leaves Text empty.
                Text = "";
            }
            return ret;
        }
        
        /// <summary>
        /// Reads over TCP with the slot index plus one as the second address byte. Unlike the read
        /// in TDPI_0LowerLimitValue, the sum is narrowed to short, so 0xFF and 0xFF display as -1.
        /// Fewer than two entries leave Text empty.
        /// </summary>
        private bool _doupdateslottcp() {
            Text = "";
            TextValue = "";
            TcpPara07_R_2byte cmd = new TcpPara07_R_2byte();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            byte nID0 = 0;
            byte nID1 = 0;
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)ch, (byte)(slot + 1) }, nID0, nID1 }, output);
            if (ret) {
                if (output.Count >= 2) {
                    short a = (short)((((byte)output[0]) << 8) + (byte)output[1]);
                    Text = a.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes parameter 0 as two bytes. Example: "-32767" is 0x8001, giving MSB 0x80 and LSB
        /// 0x01. After a successful write, TextValue is cleared only when the reply has at least
        /// one entry. A failed write keeps TextValue as typed.
        /// </summary>
        private bool _dosaveslot() {
            Cmd2_114 cmd = new Cmd2_114();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int nPara = 0;
            Int16 Val = System.Convert.ToInt16(this.TextValue);
            byte LSB = (byte)(Val & 0xFF);
            byte MSB = (byte)((Val & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object>() { ch, slot, nPara, MSB, LSB }, output);
            if (ret == true) {
                List<Prop_Text> Itemm = new List<Prop_Text>();
                Text = "";
                if (output.Count >= 1) {
                    TextValue = "";
                }
                else {
                    TextValue = this.TextValue;
                }
            }
            else {
                TextValue = this.TextValue;
            }
            return ret;
        }
        
        /// <summary>
        /// Converts with Convert.ToInt16, so negative text is sent in two's complement: "-1" gives
        /// MSB and LSB both 0xFF. A null TextValue becomes 0.
        /// </summary>
        private bool _dosaveslottcp() {
            TcpPara07_W_2byte cmd = new TcpPara07_W_2byte();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int nPara = 0;
            byte nID1 = 0;
            Int16 Val = System.Convert.ToInt16(this.TextValue);
            byte LSB = (byte)(Val & 0xFF);
            byte MSB = (byte)((Val & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)ch, (byte)(slot + 1) }, (byte)nPara, nID1, MSB, LSB }, output);
            if (ret == true) {
                // An empty output clears both Text and TextValue. Any entry keeps TextValue as
                // typed.
                if (output.Count == 0) {
                    Text = "";
                    TextValue = "";
                }
                else {
                    TextValue = this.TextValue;
                }
            }
            else {
                TextValue = this.TextValue;
            }
            return ret;
        }
        
        /// <summary>
        /// Accepts -32767 to 32766, a range that differs from the channel items. Text that is not a
        /// number is rejected before the comparison runs.
        /// </summary>
        private bool _checkinput() {
            bool ret = false;
            Int16 temp1 = 0;
            // When TextValue is null, parsing is skipped and temp1 keeps its initial 0, which
            // passes the range test. A null value is therefore accepted and later written as 0. An
            // empty string fails TryParse and is rejected.
            if (this.TextValue != null && !Int16.TryParse(this.TextValue, out temp1)) {
                return false;
            }
            // Parsing already bounds temp1 to the Int16 range, so this test only turns away -32768
            // and 32767. For example, "32767" parses but fails the upper bound.
            if (temp1 >= -32767 && temp1 <= 32766) {
                ret = true;
            }
            else {
            }
            return ret;
        }
        
        /// <summary>
        /// Reports success with no further work.
        /// </summary>
        protected override bool _doAfterUpdate() {
            bool ret = true;
            return ret;
        }
    }
}
