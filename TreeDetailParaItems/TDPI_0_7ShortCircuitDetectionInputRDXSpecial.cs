/*
 * Reads one status flag from each of eight analog inputs of a slot and shows them packed into one
 * hex byte in Text. Only the slave slot hook and the slave TCP slot hook run _doupdateslot; the
 * master slot hook returns ret without reading, and the save hooks either return false or pass ret
 * through. _doupdateslot sends one Cmd2_81 request per index 0 to 7 and takes bit 7 of the second
 * reply item. Channel and slot are read from TDIInfo_List on each call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Quabelix.TreeDetailParaItems {
	public class TDPI_0_7ShortCircuitDetectionInputRDXSpecial : TreeDetailParaItem {
		public override string Collection_Name {
			get {
				return "Ch 7-0:Short Circuit Detection(INPUT)";
			}
		}

		protected override bool _updateMaster(bool ret) { return false; }

		protected override bool _updateSlotMaster(bool ret) {
			// Returns ret as received, so a master slot update leaves Text unchanged.
			return ret;
		}

		protected override bool _updateMSlave(bool ret) { return false; }
		protected override bool _updateSlotMasterTCP(bool ret) {
			return ret;
		}


		protected override bool _updateSlotMSlaveTCP(bool ret) {
			// The TCP path here reuses the same Cmd2_81 read as the non-TCP slave path.
			if (ret) ret=this._doupdateslot();
			return ret;
		}

		protected override bool _saveMaster(bool ret) { return false; }
		protected override bool _saveMSlave(bool ret) { return false; }
		protected override bool _saveSlotMaster(bool ret) { return false; }

		protected override bool _saveSlotMSlave(bool ret) {
			return ret;
		}

		// 0x7-0
		protected override bool _updateSlotMSlave(bool ret) {
			if (ret) ret = this._doupdateslot();
			return ret;
		}

		private bool _doupdateslot() {
			// Cleared first so an old value never stays on show after a failed read.
			Text = "";

			var _cmd = new AddCommand.Cmd2_81();

			var ret = true;

			var _ch = (int)TDIInfo_List.Channel.Content;
			var _slot = (int)TDIInfo_List.SlotIndex.Content;

			var _RET = new List<int>();
			_RET.Clear();

			// One request per input 0 to 7; a failed request sets ret to false and the later
			// inputs are skipped.
			for (var i = 0; i < 8; i++) {
				if (ret) {//A_IN0
					var _paras = new List<object>();
					_paras.Clear();
					ret = _cmd._DoCmd(ret, new List<object>() { _ch, _slot, i }, _paras);

					if (ret) {
						// Short replies add no flag, so fewer than eight flags end up as "--".
						if (_paras.Count >= 3) {
							// 0x80 mask and shift 7 give 0 or 1; the item must be a boxed byte for
							// the cast to succeed.
							_RET.Add((((byte)_paras[1]) & Convert.ToByte("10000000", 2)) >> 7);
						}
					}
				}
			}

			if (ret) {

				Text = "";
				if (_RET.Count >= 8) {
					// Input i fills bit i, so all eight flags fit the byte exactly; e.g. inputs 0
					// and 7 set give 1 + 128 = 129, shown as "0x81".
					byte retByte = (byte)(((byte)_RET[0]) + (((byte)_RET[1]) << 1) + (((byte)_RET[2]) << 2) + (((byte)_RET[3]) << 3) + (((byte)_RET[4]) << 4) + (((byte)_RET[5]) << 5) + (((byte)_RET[6]) << 6) + (((byte)_RET[7]) << 7));
					Text = "0x" + retByte.ToString("X2");
				} else {
					Text = "--";
				}
			} else {
				Text = "";
			}
			return ret;
		}
		private bool _doupdateslottcp() {
			Text = "";
			TextValue = "";
			var _cmd = new Quabelix.TCPParameterComand.TcpPara07_R_1byte();
			var ret = true;
			var res = new List<object>();
			var _ch = (int)TDIInfo_List.Channel.Content;
			var _slot = (int)TDIInfo_List.SlotIndex.Content;
			byte _bit = 0; //the last two bits ,0/1/2/3 for Ain.0~3 ,  0 for all bits
			byte _paramIndex = 0; //if the config have more than one subparas group ,the ParamIndex = 0 for the first subparas group
			// Slot is sent one higher than in the Cmd2_81 path, paired with the channel as two
			// bytes.
			ret = _cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)_ch, (byte)(_slot + 1) }, (byte)_bit, (byte)_paramIndex }, res);

			if (ret) {
				if (res.Count >= 1) {
					byte _v = (byte)res[0];
					// Shows the first result byte directly; with no result Text stays empty.
					Text = "0x" + _v.ToString("X2");
				}
			}
			return ret;
		}
		private bool _dosaveslot() {

			var ret = true;
			return ret;
		}

		protected override bool _doAfterUpdate() {
			var ret = true;
			return ret;
		}
	}
}
