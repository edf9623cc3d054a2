/*
 * Reads and writes a signed 16-bit lower-limit value for one channel of a slot, shown as text in a
 * tree detail view. The serial slot overrides for master and M-slave do the work. An update calls
 * _doupdateslot to fill Text. A save runs _checkinput on TextValue and, only if it passes, calls
 * _dosaveslot to send the value back high byte first. Each override receives the outcome of
 * earlier steps in ret and does nothing when it is already false, so an earlier failure skips the
 * device command.
 */
namespace Quabelix.TreeDetailParaItems {
    using Quabelix.AddCommand;
    using Quabelix.Props;
    using Quabelix.TCPParameterComand;
    using System;
    using System.Collections.Generic;
    
    public class TDPI_0LowerLimitValue : TreeDetailParaItem {
        
        /// <summary>
        /// Label shown for the item; the range it states is the one tested in _checkinput.
        /// </summary>
        public override string Collection_Name {
            get {
                return "Ch0:Lower Limit Value(-32766-32767)";
            }
        }
        
        /// <summary>
        /// Returns false whatever ret holds, so the non-slot master path fails for this item
        /// without sending a command.
        /// </summary>
        protected override bool _updateMaster(bool ret) {
            return false;
        }
        
        protected override bool _updateSlotMaster(bool ret) {
            // A false ret from an earlier step is passed on untouched and no read is attempted.
            if (ret == true) {
                ret = _doupdateslot();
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
        
        protected override bool _updateSlotMSlaveTCP(bool ret) {
            if (ret == true) {
            }
            return ret;
        }
        
        protected override bool _saveMaster(bool ret) {
            return false;
        }
        
        protected override bool _saveMSlave(bool ret) {
            return false;
        }
        
        /// <summary>
        /// Validation runs first, so the Convert.ToInt16 call in _dosaveslot only sees text that
        /// Int16.TryParse has already accepted and cannot throw on it.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret) {
            if (ret == true) {
                ret = this._checkinput();
                if (ret == true) {
                    ret = _dosaveslot();
                }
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
        
        protected override bool _saveSlotMSlaveTCP(bool ret) {
            if (ret == true) {
                ret = this._checkinput();
                if (ret == true) {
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
        /// Text and TextValue are cleared before the command runs, so a failed read leaves no old
        /// value on screen. The command gets channel, slot and parameter number 0 and fills _Data.
        /// Entry 0 is not used, and entries 1 and 2 hold the value, high byte first.
        /// </summary>
        private bool _doupdateslot() {
            Text = "";
            TextValue = "";
            Cmd2_35 cmd = new Cmd2_35();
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
                    // The entries are unboxed, so each must be a boxed byte. Example: 0xFF and
                    // 0x9C add up to 65436 as an int, which the short cast turns into -100.
                    short a = (short)(((byte)_Data[1] << 8) + (byte)_Data[2]);
                    Text = a.ToString();
                }
                else {
                    // The command succeeded but returned fewer than three entries, so "--" is
                    // shown instead of a number.
                    Text = "--";
                }
            }
            else {
                // A failed command leaves Text empty.
                Text = "";
            }
            return ret;
        }
        
        /// <summary>
        /// Reads over the TCP command types. The address pair is the channel and the slot index
        /// plus one, so slot 0 goes out as 1. The sum is not narrowed to short, so bytes 0xFF and
        /// 0x9C show as 65436. With fewer than two output entries, Text stays empty.
        /// </summary>
        private bool _doupdateslottcp() {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            byte nID0 = 0;
            byte nID1 = 0;
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)ch, (byte)(slot + 1) }, nID0, nID1 }, output);
            if (ret) {
                if (output.Count >= 2) {
                    Text = string.Format("{0}", ((((byte)output[0]) << 8) + (byte)output[1]));
                }
            }
            return ret;
        }

        /// <summary>
        /// Sends TextValue as a big-endian Int16 for parameter number 0. Example: "-100" is 0xFF9C,
        /// giving MSB 0xFF and LSB 0x9C. The negative value is promoted to int 0xFFFFFF9C, and
        /// masking with 0xFF00 before the shift keeps MSB within one byte.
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
                // After a successful write, TextValue is cleared only if the command returned at
                // least one entry. Otherwise the typed text is kept.
                if (output.Count >= 1) {
                    TextValue = "";
                }
                else {
                    TextValue = this.TextValue;
                }
            }
            else {
                // A failed write keeps TextValue as typed.
                TextValue = this.TextValue;
            }
            return ret;
        }
        
        /// <summary>
        /// Convert.ToUInt16 accepts 0 to 65535 and throws OverflowException for negative text such
        /// as "-100". This path therefore only encodes values from 0 upward. An empty output clears
        /// both Text and TextValue, and any returned entry keeps TextValue.
        /// </summary>
        private bool _dosaveslottcp() {
            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int nPara = 0;
            byte nID1 = 0;
            UInt16 Val = System.Convert.ToUInt16(this.TextValue);
            byte LSB = (byte)(Val & 0xFF);
            byte MSB = (byte)((Val & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)ch, (byte)(slot + 1) }, (byte)nPara, nID1, MSB, LSB }, output);
            if (ret == true) {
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
        /// Accepts -32766 to 32767. Text that is not a number or lies beyond Int16 is rejected
        /// before the comparison runs.
        /// </summary>
        private bool _checkinput() {
            bool ret = false;
            Int16 temp1;
            // TryParse returns false for null or empty text, so such input fails here without an
            // exception.
            if (!Int16.TryParse(this.TextValue, out temp1)) {
                return false;
            }
            // Parsing has already ruled out anything above 32767, so this test only turns away
            // -32768 and -32767. For example, "-32767" parses but is rejected.
            if (temp1 >= -32766 && temp1 <= 32767) {
                ret = true;
            }
            else {
            }
            return ret;
        }
        
        /// <summary>
        /// Nothing further is done after an update; the result is always success.
        /// </summary>
        protected override bool _doAfterUpdate() {
            bool ret = true;
            return ret;
        }
    }
}
