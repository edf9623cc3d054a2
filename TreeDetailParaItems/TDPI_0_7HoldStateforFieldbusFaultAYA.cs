/*
 * Shows and edits a two-bit mask as "0xXX" text. The mask comes from bit 2 of reply element 2 of
 * Cmd2_83 at indices 0 and 1, with index 0 as bit 0. A save is allowed only after _checkinput
 * accepts TextValue. For each index, the save reads the reply again, swaps bit 2 of element 2 for
 * the matching bit of the entered value, and passes element 1 through unchanged to Cmd2_78. Slot
 * master and slot slave use the same read and save helpers. The TCP overrides pass their flag
 * through, and the TCP helpers sit alongside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Quabelix.NoWire;
namespace Quabelix.TreeDetailParaItems
{
	public class TDPI_0_7HoldStateforFieldbusFaultAYA : TreeDetailParaItem
	{
		public override string Collection_Name
		{
			get { return "Ch7-0:Hold State for Fieldbus Fault(0xXX) "; }
		}

		#region Update override
		protected override bool _updateMaster(bool ret)
		{
			//没有主机数据\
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
			//没有副机数据
			return false;
		}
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
			}
			return ret;
		}
		#endregion
		#region Save override
		protected override bool _saveMaster(bool ret)
		{
			//无主机保存数据
			return false;
		}
		protected override bool _saveMSlave(bool ret)
		{
			//无副机保存数据
			return false;
		}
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
		protected override bool _saveSlotMSlaveTCP(bool ret)
		{
			if (ret)
			{
			}
			return ret;
		}
		#endregion

		protected override bool _updateSlotMSlave(bool ret)
		{
			if (ret)
			{
				ret = _doupdateslot();
			}
			return ret;
		}

		private bool _doupdateslot()
		{
			Text = "";
			TextValue = "";
				bool ret = true;
				int ch = (int)TDIInfo_List.Channel.Content;
				int slot = (int)TDIInfo_List.SlotIndex.Content;
				List<int> oo = new List<int>();
				oo.Clear();
				//读取PSW
				Quabelix.AddCommand.Cmd2_83 Cmd = new Quabelix.AddCommand.Cmd2_83();
				// Indices 0 and 1 are queried in order, and a failure on index 0 stops index 1
				// from being sent.
				for (int n = 0; n < 2; n++)
				{
					if (ret)
					{
						List<object> retval = new List<object>();
						retval.Clear();
						ret = Cmd._DoCmd(ret, new List<object>() { ch, slot, n }, retval);
						if (ret)
						{
							if (retval.Count >= 3)
							{
								// Isolates bit 2 of element 2: 0x04 or 0x0C both yield 1, while
								// 0x03 yields 0.
								oo.Add((int)((byte)((byte)retval[2] & Convert.ToByte("00000100", 2)) >> 2));
							}
						}
					}
				}
				if (ret)
				{
					Text = "";
					if (oo.Count >= 2)
					{
						// Index 0 supplies bit 0 and index 1 supplies bit 1, so 0 and 1 give 0x02.
						byte oon = (byte)(oo[0] + ((oo[1]) << 1));

						Text = "0x" + oon.ToString("X2");

					}
					else
					{
						// Fewer than two usable replies show "--" rather than a one-bit value.
						Text = "--";
					}
				}
				else
				{
					// A failed command leaves Text empty.
					Text = "";
				}

			return ret;
		}

		private bool _doupdateslottcp()
		{
			Text = "";
			TextValue = "";
			TCPParameterComand.TcpPara00_R Cmd = new TCPParameterComand.TcpPara00_R();
			bool ret = true;
			List<object> retval = new List<object>();
			int chn = (int)TDIInfo_List.Channel.Content;
			int slot = (int)TDIInfo_List.SlotIndex.Content;
			byte channel = 0; 
			byte ods = 0; 
			// The slot goes out one-based beside the channel, and the first reply byte is shown
			// whole as hex.
			ret = Cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)chn, (byte)(slot + 1) }, channel, ods }, retval);
			if (ret)
			{
				if (retval.Count >= 1)
				{
					byte na = (byte)retval[0];	
						Text = "0x" + na.ToString("X2");
				}
			}
			return ret;
		}

		private bool _dosaveslot()
		{
			bool ret = true;
			 int ch = (int)TDIInfo_List.Channel.Content;
			 int slot = (int)TDIInfo_List.SlotIndex.Content;
			 string tex = "";
			 if (TextValue.Contains("0x") || TextValue.Contains("0X"))
			{
				tex = TextValue.Substring(2);
			}
			// Called only after _checkinput has accepted the text, so the hex digits parse here.
			byte cal = Convert.ToByte(tex, 16);
			if (cal >= (byte)0 && cal <= 255)
			 {
				 // Only the two low bits of the entered byte matter: "0x07" gives vv = 1,1, the
				 // same as "0x03".
				 byte[] vv = new byte[2];
				 vv[0] = (byte)(cal & 1);
				 vv[1] = (byte)((cal & 2) >> 1);
               

				Quabelix.AddCommand.Cmd2_83 Cmdr = new AddCommand.Cmd2_83();
				AddCommand.Cmd2_78 Cmdw = new AddCommand.Cmd2_78();                
				for (int i = 0; i < 2; i++)
					{
						List<object> retvalr = new List<object>();
						retvalr.Clear();
						// Re-reading each index right before writing keeps every bit except bit 2
						// of element 2 as the device reported it.
						ret = Cmdr._DoCmd(ret, new List<object>() { ch, slot, i }, retvalr);
						if (ret)
						{
							if (retvalr.Count >= 3)
							{

								// Clears bit 2 of element 2 and then inserts vv[i] there. With
								// element 2 at 0x0C and vv[0] = 0 for index 0, ssk becomes 0x08.
								byte zzf = ((byte)((byte)retvalr[2] & Convert.ToByte("11111011", 2)));
								// Element 1 is sent back as read.
								byte PSWH = (byte)retvalr[1];
								byte ssk = (byte)(zzf +((byte)(vv[i] << 2)));
								
								List<object> retvalw = new List<object>();
								retvalw.Clear();
								ret = Cmdw._DoCmd(ret, new List<object>() { ch, slot, i ,PSWH , ssk}, retvalw);
								if (ret && retvalw.Count >= 0)
								{
									TextValue = "";
								}
								else
								{
									TextValue = TextValue;
								}
							}
						}
						else
						{
							Text = "";
							TextValue = TextValue;
						}
					}
			 }
			 else
			 {
				 ret = false ;
			 }
			return ret;
		}

		private bool _dosaveslottcp()
		{
			TCPParameterComand.TcpPara00_W Cmd = new TCPParameterComand.TcpPara00_W();
			bool ret = true;
			List<object> retval = new List<object>();
			int chn = (int)TDIInfo_List.Channel.Content;
			int slot = (int)TDIInfo_List.SlotIndex.Content;
			int value = 0;
			byte channel = 0;
			string tex = "";
			if (TextValue.Contains("0x"))
			{
				tex = TextValue.Substring(2);
			}
			else {
                ret = false;
            }
			// The full entered byte is handed to the command as ods, with the value and channel
			// arguments fixed at 0.
			byte ods =Convert.ToByte(tex, 16);
            ret = Cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)chn, (byte)(slot + 1) }, (byte)value, channel, ods }, retval);
			if (ret)
			{
				// An empty reply clears TextValue; any returned content leaves the entered text as
				// it was.
				if (retval.Count == 0)
				{
					TextValue = "";
				}
				else
				{
					TextValue = TextValue;
				}

			}
			return ret;
		}

		/// <summary>
		/// Accepts 0x or 0X followed by hex that fits in a byte. A non-hex or too-large value
		/// returns false.
		/// </summary>
		bool _checkinput()
		{
			bool ret = false;
			if (TextValue.Contains("0x") || TextValue.Contains("0X"))
			{
				// The first two characters are always dropped, so "0X1F" keeps "1F", but a prefix
				// found later in the text leaves unparsable characters.
				string tex = TextValue.Substring(2);
				byte cal;
				try
				{
					cal = Convert.ToByte(tex, 16);
				}
				catch (Exception)
				{
					return false;
				}
				// Any byte that parsed passes this range test.
				if (cal >= (byte)0 && cal <= 255)
				{
					ret = true;
				}
			}
			else
			{       
			}
			return ret;
		}


		protected override bool _doAfterUpdate()
		{
			bool ret = true;
			return ret;
		}
	}
}
