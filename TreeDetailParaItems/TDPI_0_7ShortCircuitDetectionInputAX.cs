/*
 * Reads one status flag from each of four analog inputs of a slot and shows them packed into one
 * hex byte in Text. The master and slave slot update hooks both run _doupdateslot, which sends one
 * Cmd2_81 request per input index and takes bit 7 of the second reply item. The other update and
 * save hooks return false or pass ret through unchanged. Channel and slot are read from
 * TDIInfo_List on each call, so they must be set before an update runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Quabelix.TreeDetailParaItems {
	public class TDPI_0_7ShortCircuitDetectionInputAX : TreeDetailParaItem {
		public override string Collection_Name {
			get {
				return "Ch 7-0:Short Circuit Detection(INPUT)";
			}
		}

		protected override bool _updateMaster(bool ret) { return false; }

		protected override bool _updateSlotMaster(bool ret) {
			// The read runs only when earlier steps succeeded; a false ret comes back unchanged
			// and Text keeps its old value.
			if (ret) ret = this._doupdateslot();
			return ret;
		}

		protected override bool _updateMSlave(bool ret) { return false; }
		protected override bool _updateSlotMasterTCP(bool ret) {
			return ret;
		}


		protected override bool _updateSlotMSlaveTCP(bool ret) {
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

		/// <summary>
		/// 读取 ID 7-0:Short Circuit Detection(INPUT) Ain.0~3
		/// </summary>
		private bool _doupdateslot() {
			// Cleared first so an old value is not left on show after a failed read.
			Text = "";

			var _cmd = new AddCommand.Cmd2_81();

			var ret = true;

			var _ch = (int)TDIInfo_List.Channel.Content;
			var _slot = (int)TDIInfo_List.SlotIndex.Content;

			var _RET = new List<int>();
			_RET.Clear();

			// Index i is the input number passed to the command; once a request fails, ret is
			// false and the remaining indices are skipped.
			for (var i = 0; i < 4; i++) {
				if (ret) {//A_IN0

					var _paras = new List<object>();
					_paras.Clear();
					ret = _cmd._DoCmd(ret, new List<object>() { _ch, _slot, i }, _paras);

					if (ret) {
						// A reply with fewer than three items adds nothing, so the count check
						// below shows "--" rather than shifting later inputs into lower bits.
						if (_paras.Count >= 3) {
							// Masking with 0x80 and shifting by 7 gives 0 or 1; the item must be a
							// boxed byte, since unboxing any other type throws.
							_RET.Add((((byte)_paras[1]) & Convert.ToByte("10000000", 2)) >> 7);
						}
					}
				}
			}

			if (ret) {

				Text = "";
				if (_RET.Count >= 4) {
					// Input i lands in bit i, e.g. flags 1,0,1,1 give 1 + 0 + 4 + 8 = 13, shown as
					// "0x0D".
					byte retByte = (byte)(((byte)_RET[0]) + (((byte)_RET[1]) << 1) + (((byte)_RET[2]) << 2) + (((byte)_RET[3]) << 3));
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
			// Channel and slot go as a byte pair with the slot raised by one, unlike the slot
			// passed unchanged to Cmd2_81.
			ret = _cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)_ch, (byte)(_slot + 1) }, (byte)_bit, (byte)_paramIndex }, res);

			if (ret) {
				if (res.Count >= 1) {
					// Shows the first returned byte as is; with an empty result Text stays empty
					// even though ret can be true.
					byte _v = (byte)res[0];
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
