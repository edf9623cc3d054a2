/*
 * Shows and edits an 8-bit mask as "0xXX" text, one bit per index 8 through 15. Reading calls
 * Cmd2_83 once per index, takes bit 5 of reply element 1 from each call, and packs the results
 * with index 8 as bit 0. Saving first checks TextValue with _checkinput. Then, for each index, it
 * reads the two reply bytes again, replaces only bit 5 of element 1 with the matching mask bit,
 * and sends both bytes through Cmd2_78, so every other bit is sent back as it was read. Slot
 * master and slot slave share both paths, and the TCP overrides pass the flag through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Quabelix.NoWire;
namespace Quabelix.TreeDetailParaItems
{
	public class TDPI_0_7ChannelOpenCircuitDetectionDM : TreeDetailParaItem
	{
		public override string Collection_Name
		{
			get { return "Ch7-0:Open Circuit Detection(0xXX) "; }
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
				Quabelix.AddCommand.Cmd2_83 Cmd = new Quabelix.AddCommand.Cmd2_83();
				bool ret = true;
				int ch = (int)TDIInfo_List.Channel.Content;
				int slot = (int)TDIInfo_List.SlotIndex.Content;
				
				List<int> oo = new List<int>();
				oo.Clear();
				// Each call is gated on ret, so commands stop after the first failure. A reply
				// shorter than three elements adds nothing, so oo can end with fewer than eight
				// entries.
				for (int n = 8; n < 16; n++)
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
								// Moves bit 5 of element 1 down to 0 or 1: a byte of 0x2F masks to
								// 0x20 and yields 1.
								oo.Add((int)((byte)((byte)retval[1] & Convert.ToByte("00100000", 2)) >> 5));
							}
						}
					}
				}
				if (ret)
				{
					Text = "";
					if (oo.Count >= 8)
					{
						// Packs oo[k] into bit k. If only indices 10 and 15 report the bit, oo is
						// 0,0,1,0,0,0,0,1 and the result is 0x84.
						byte oon = (byte)(oo[0] + ((oo[1]) << 1) + ((oo[2]) << 2) + ((oo[3]) << 3) + ((oo[4]) << 4)
											 + ((oo[5]) << 5) + ((oo[6]) << 6) + ((oo[7]) << 7));
					
								Text = "0x" + oon.ToString("X2");
						
					}
					else
					{
						// Fewer than eight usable replies show "--" instead of a partial mask.
						Text = "--";
					}
				}
				else
				{
					Text = "";
				}
			return ret;
		}

		private bool _dosaveslot()
		{
			bool ret = true;
			 int ch = (int)TDIInfo_List.Channel.Content;
			 int slot = (int)TDIInfo_List.SlotIndex.Content;
			 string tex = "";
			 // This relies on _checkinput having already accepted the text, so the prefix is
			 // present and the digits parse.
			 if (TextValue.Contains("0x") || TextValue.Contains("0X"))
			{
				tex = TextValue.Substring(2);
			}
			byte cal = Convert.ToByte(tex, 16);
			if (cal >= (byte)0 && cal <= 255)
			 {
                 // Splits the mask into one bit per index: 0x84 gives vv[2] = 1 and vv[7] = 1, and
                 // every other entry is 0.
                 byte[] vv = new byte[8];
                 vv[0] = (byte)(cal & 1);
                 vv[1] = (byte)((cal & 2) >> 1);
                 vv[2] = (byte)((cal & 4) >> 2);
                 vv[3] = (byte)((cal & 8) >> 3);
                 vv[4] = (byte)((cal & 16) >> 4);
                 vv[5] = (byte)((cal & 32) >> 5);
                 vv[6] = (byte)((cal & 64) >> 6);
                 vv[7] = (byte)((cal & 128) >> 7);

                 Quabelix.AddCommand.Cmd2_83 Cmdr = new AddCommand.Cmd2_83();
                 AddCommand.Cmd2_78 Cmdw = new AddCommand.Cmd2_78();                
                               
					// vv is computed before the loop, so clearing TextValue inside it does not
					// change the bits still to be sent.
					for (int i = 8; i < 16; i++)
					{
						List<object> retvalr = new List<object>();
						retvalr.Clear();
						// Each index is read again just before its own write, so the bits outside
						// bit 5 are sent back unchanged.
						ret = Cmdr._DoCmd(ret, new List<object>() { ch, slot, i }, retvalr);
						if (ret)
						{
							if (retvalr.Count >= 3)
							{

								// Clears bit 5 of element 1 and then adds the new bit in its
								// place. With element 1 at 0x0F and vv[2] = 1 for index 10, PSWH
								// is 0x2F; element 2 is forwarded as ssk untouched.
								byte zzf = ((byte)((byte)retvalr[1]&Convert.ToByte("11011111", 2)));
								byte PSWH = (byte)(zzf + ((byte)(vv[i - 8] << 5)));
                                byte ssk = (byte)retvalr[2];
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

		bool _checkinput()
		{
			bool ret = false;
			// Accepts only text with a 0x or 0X prefix followed by hex digits. Text that does not
			// parse as a byte returns false.
			if (TextValue.Contains("0x") || TextValue.Contains("0X"))
			{
				// Digits are always taken from the third character on, so the prefix only works at
				// the start: "a0x1" keeps "x1", which fails to parse.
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
