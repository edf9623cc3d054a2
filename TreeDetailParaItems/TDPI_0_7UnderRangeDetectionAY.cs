/*
 * Reads one status flag from each of two analog inputs of a slot and shows them as one hex byte in
 * Text. The master and slave slot update hooks both run _doupdateslot, which sends a Cmd2_81
 * request for input 0 and then input 1 and keeps bit 2 of the second reply item. All save hooks
 * and the other update hooks return false or hand ret back unchanged. Channel and slot are read
 * from TDIInfo_List on each call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Quabelix.TreeDetailParaItems {
	public class TDPI_0_7UnderRangeDetectionAY : TreeDetailParaItem {
		public override string Collection_Name {
			get {
				return "Ch 7-0:Under Range Detection";
			}
		}

		protected override bool _updateMaster(bool ret) { return false; }

		protected override bool _updateSlotMaster(bool ret) {
			// Skipped when ret is false, leaving Text as it was.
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
		/// 读取 ID 7-0:Under Range Detection Ain.0~1
		/// </summary>
		private bool _doupdateslot() {
			// Cleared up front so no earlier value survives a failed read.
			Text = "";

			var _cmd = new AddCommand.Cmd2_81();

			var ret = true;

			var _ch = (int)TDIInfo_List.Channel.Content;
			var _slot = (int)TDIInfo_List.SlotIndex.Content;

			var _RET = new List<int>();
			_RET.Clear();

			// Each pass checks ret, so a failed first request skips the second.
			for (var i = 0; i < 2; i++) {
				if (ret) {//A_IN0

					var _paras = new List<object>();
					_paras.Clear();
					ret = _cmd._DoCmd(ret, new List<object>() { _ch, _slot, i }, _paras);

					if (ret) {
						// A reply shorter than three items adds nothing, which leads to "--"
						// below.
						if (_paras.Count >= 3) {
							// Mask 0x04 and shift 2 give 0 or 1; the cast needs a boxed byte or it
							// throws.
							_RET.Add((((byte)_paras[1]) & Convert.ToByte("00000100", 2)) >> 2);
						}
					}
				}
			}

			if (ret) {

				Text = "";
				if (_RET.Count >= 2) {
					// Input 0 fills bit 0 and input 1 bit 1, e.g. both set give 3, shown as
					// "0x03".
					byte retByte = (byte)(((byte)_RET[0]) + (((byte)_RET[1]) << 1) );
					Text = "0x" + retByte.ToString("X2");
				} else {
					Text = "--";
				}
			} else {
				// A failed command ends with an empty Text, while short replies end with "--".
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
			// Slot goes one higher than in the Cmd2_81 path, packed with the channel into two
			// bytes.
			ret = _cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)_ch, (byte)(_slot + 1) }, (byte)_bit, (byte)_paramIndex }, res);

			if (ret) {
				if (res.Count >= 1) {
					byte _v = (byte)res[0];
					// Shows the first result byte directly; no result leaves Text empty.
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
