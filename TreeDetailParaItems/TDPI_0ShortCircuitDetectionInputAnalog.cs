/*
 * Shows the input short-circuit flag of an analog slot as "No error" or "Error". The M-slave
 * serial update reads a status byte with Cmd2_81 and tests bit 7. The M-slave TCP update reads a
 * one-byte value with TcpPara0C_R_1byte. Both use the Itemm label list with Item_Selected fixed at
 * -1. Saving sends nothing to the device: the master save returns false and the M-slave save
 * returns the incoming ret.
 */
namespace Quabelix.TreeDetailParaItems {
    using Quabelix.AddCommand;
    using Quabelix.Props;
    using Quabelix.TCPParameterComand;
    using System;
    using System.Collections.Generic;
    
    public class TDPI_0ShortCircuitDetectionInputAnalog : TreeDetailParaItem {
        
        public override string Collection_Name {
            get {
                // Display label for the flag.
                return "Short Circuit Detection(INPUT)";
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
        
        /// <summary>
        /// False regardless of ret, so saving on this path never succeeds.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret) {
            return false;
        }
        
        /// <summary>
        /// Returns ret unchanged without sending anything.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret) {
            return ret;
        }
        
        protected override bool _updateSlotMSlave(bool ret) {
            if (ret == true) {
                ret = _doupdateslot();
            }
            return ret;
        }
        
        /// <summary>
        /// Rebuilds Itemm so that index 0 is "No error" and index 1 is "Error". Item_Selected is
        /// then set to -1, so no entry is selected and the result appears only in Text.
        /// </summary>
        private bool _doupdateslot() {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("No error");            
            Itemm.Add("Error");            
            Text = "";
            Item_Selected = -1;
            Cmd2_81 cmd = new Cmd2_81();
            bool ret = true;
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int nPara = 0;
            List<object> output = new List<object>();
            output.Clear();
            // Requests status parameter 0 for the channel and slot. The reply must have at least
            // three entries, and entry 1 carries the flags.
            ret = cmd._DoCmd(ret, new List<object>() { ch, slot, nPara }, output);
            if (ret == true) {
                if (output.Count >= 3) {
                    // Masks bit 7 and shifts it to bit 0. Example: 0x80 gives 1 and "Error", and
                    // 0x7F gives 0 and "No error".
                    int sttvalue = ((byte)output[1] & System.Convert.ToByte("10000000", 2)) >> 7;
                    if (sttvalue == 0 || sttvalue == 1) {
                        Text = Itemm[sttvalue];
                        Item_Selected = -1;
                    }
                }
                else {
                    // Success with fewer than three entries shows "--".
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }
        
        /// <summary>
        /// Reads one status byte over TCP, addressed by the channel and the slot index plus one,
        /// with both IDs zero.
        /// </summary>
        private bool _doupdateslottcp() {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("No error");
            Itemm.Add("Error");
            Text = "";
            Item_Selected = -1;
            TcpPara0C_R_1byte cmd = new TcpPara0C_R_1byte();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            byte nID0 = 0x00;
            byte nID1 = 0x00;
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)ch, (byte)(slot + 1) }, nID0, nID1 }, output);
            if (ret == true) {
                if (output.Count >= 1) {
                    byte sttvalue = (byte)output[0];
                    // Only 0 and 1 map to a label. Other bytes, or no output at all, leave Text
                    // empty.
                    if (sttvalue == 0 || sttvalue == 1) {
                        Text = Itemm[sttvalue];
                        Item_Selected = -1;
                    }
                }
            }
            else {
                // A failed TCP command shows "--".
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }
        
        private bool _dosaveslot() {
            bool ret = true;
            return ret;
        }
        
        /// <summary>
        /// Reports success after an update.
        /// </summary>
        protected override bool _doAfterUpdate() {
            bool ret = true;
            return ret;
        }
    }
}
