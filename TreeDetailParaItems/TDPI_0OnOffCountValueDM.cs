/*
 * Shows a 32-bit on/off counter for a slot channel, held in parameter 0x08, and lets a save write
 * zero to it. On the serial master and M-slave slot paths, updates call _doupdateslot, which reads
 * four big-endian bytes with Cmd2_80. Saves on those paths call _dosaveslot directly, with no
 * input check. That method sends four zero bytes whatever TextValue holds. The TCP overrides pass
 * ret through without sending anything.
 */
namespace Quabelix.TreeDetailParaItems {
    using Quabelix.AddCommand;
    using Quabelix.Props;
    using Quabelix.TCPParameterComand;
    using System.Collections.Generic;
    using System.Windows;

	public class TDPI_0OnOffCountValueDM : TreeDetailParaItem {		
        public override string Collection_Name {
			get {
				// Display label for the counter item.
				return "Ch0:ON/OFF Counter Value ";
			}

		}

		protected override bool _updateMaster(bool ret) {
            return false;
		}

		protected override bool _updateSlotMaster(bool ret) {
            if (ret) {
                ret = this._doupdateslot();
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
		/// No validation step: _dosaveslot never reads TextValue and always sends zero bytes.
		/// </summary>
		protected override bool _saveSlotMaster(bool ret) {
            if (ret) {
                if (ret == true) {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

		protected override bool _saveSlotMSlave(bool ret) {
            if (ret) {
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
		/// Clears Text and TextValue, then reads parameter 0x08. Entry 0 of _Data is skipped, and
		/// entries 1 to 4 are combined high byte first into an int.
		/// </summary>
		private bool _doupdateslot() {
            Text = "";
            TextValue = "";
            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int nPara = 0x08;
            List<object> Setting = new List<object>() {
                ch, 
                slot,
                nPara
            };
            List<object> _Data = new List<object>();
            ret = cmd._DoCmd(ret, Setting, _Data);
            if (ret) {
                Text = "";
                if (_Data.Count >= 5) {
                    // Example: 00 00 01 2C gives 300. The bytes fill separate bit ranges, so the
                    // sum cannot overflow, but a first byte of 0x80 or more gives negative text,
                    // and FF FF FF FF shows as -1.
                    int a = ((((byte)_Data[1]) << 24) + (((byte)_Data[2]) << 16) + (((byte)_Data[3]) << 8) + (byte)_Data[4]);
                    Text = a.ToString();
                }
                else {
                    // Success with fewer than five entries shows "--".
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
		/// TCP read with IDs 0x08 and 0x00, addressed by the channel and the slot index plus one.
		/// Entries 0 to 3 of the output form the int high byte first. Fewer than four entries leave
		/// Text empty.
		/// </summary>
		private bool _doupdateslottcp() {
            Text = "";
            TextValue = "";
            TcpPara09_R_4byte cmd = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte nID0 = (byte)0x08;
            byte nID1 = (byte)0x00;
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)ch, (byte)(slot + 1) }, nID0, nID1 }, output);
            if (ret) {
                if (output.Count >= 4) {
                    int a = ((((byte)output[0]) << 24) + (((byte)output[1]) << 16) + (((byte)output[2]) << 8) + (byte)output[3]);
                    Text = a.ToString();
                }
            }
            return ret;
        }

		/// <summary>
		/// Writes parameter 0x08 with four zero bytes, so the counter is sent 0 regardless of the
		/// typed text. A successful reply with at least one entry clears TextValue, and an empty
		/// reply or a failure keeps it.
		/// </summary>
		private bool _dosaveslot() {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret = true;
            List<object> output = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int nPara = 0x08;
            ret = cmd._DoCmd(ret, new List<object>() { ch, slot, nPara, (byte)0, (byte)0, (byte)0, (byte)0 }, output);
            if (ret) {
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
		/// Clears TextValue before sending. It then writes a single zero byte over TCP with IDs
		/// 0x08 and 0x00. Text is cleared only when the command succeeds with an empty output.
		/// </summary>
		private bool _dosaveslottcp() {
            TextValue = "";
                TcpPara0A_W_1byte cmd = new TcpPara0A_W_1byte();
                bool ret = true;
                List<object> output = new List<object>();
                int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte nID0 = (byte)0x08;
                byte nID1 = (byte)0x00;
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)ch, (byte)(slot + 1) }, nID0, nID1, (byte)0 }, output);
                if (ret) {
                    if (output.Count == 0) {
                        Text = "";
                    }
                    else {
                    Text = Text;
                    }
                }
                else {
                Text = Text;
            }
            return ret;
        }

		/// <summary>
		/// Reports success; nothing is done after an update.
		/// </summary>
		protected override bool _doAfterUpdate() {
            return true;
        }
	}
}
