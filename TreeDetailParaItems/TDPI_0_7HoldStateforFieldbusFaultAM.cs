/*
 * Shows and edits a two-bit mask as "0xXX" text. The mask is built from bit 2 of reply element 2
 * of Cmd2_83 at indices 2 and 3, with index 2 as bit 0. Saving runs _checkinput first. Then, for
 * each index, it reads the reply again, replaces only bit 2 of element 2 with the matching mask
 * bit, and sends element 1 unchanged together with the new element 2 through Cmd2_78. Only the low
 * two bits of the entered value take effect. Slot master and slot slave share these paths, while
 * the TCP overrides just pass the flag through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Quabelix.NoWire;
namespace Quabelix.TreeDetailParaItems
{
	public class TDPI_0_7HoldStateforFieldbusFaultAM : TreeDetailParaItem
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
            return ret ;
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
            return ret ;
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
				// Only indices 2 and 3 are queried. Once a command fails, the remaining index is
				// skipped and ret stays false.
				for (int n = 2; n < 4; n++)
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
								// Bit 2 of element 2 becomes 0 or 1: a byte of 0x06 masks to 0x04
								// and yields 1.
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
						// Index 2 is bit 0 and index 3 is bit 1, so 1 and 0 give 0x01, and the
						// displayed value never exceeds 0x03.
						byte oon = (byte)(oo[0] + ((oo[1]) << 1));

						Text = "0x" + oon.ToString("X2");

					}
					else
					{
						// A reply too short to supply both bits shows "--".
						Text = "--";
					}
				}
				else
				{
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
			// Sends the channel and a one-based slot as a two-byte array; the first reply byte is
			// shown whole as hex.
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
			// When called after _checkinput, the text is known to carry 0x or 0X followed by
			// digits that fit a byte, so this parse succeeds.
			byte cal = Convert.ToByte(tex, 16);
			if (cal >= (byte)0 && cal <= 255)
			 {
				 // Only bits 0 and 1 of the entered byte are kept: "0xFE" gives vv = 0,1, the same
				 // as "0x02".
				 byte[] vv = new byte[2];
				 vv[0] = (byte)(cal & 1);
				 vv[1] = (byte)((cal & 2) >> 1);
               

				Quabelix.AddCommand.Cmd2_83 Cmdr = new AddCommand.Cmd2_83();
				AddCommand.Cmd2_78 Cmdw = new AddCommand.Cmd2_78();                
				for (int i = 2; i < 4; i++)
					{
						List<object> retvalr = new List<object>();
						retvalr.Clear();
						// The reply is fetched again right before each write so that the untouched
						// bits of both bytes are sent back as read.
						ret = Cmdr._DoCmd(ret, new List<object>() { ch, slot, i }, retvalr);
						if (ret)
						{
							if (retvalr.Count >= 3)
							{

								// Clears bit 2 of element 2 before adding the new bit. With
								// element 2 at 0x10 and vv[1] = 1 for index 3, ssk is 0x14.
								byte zzf = ((byte)((byte)retvalr[2] & Convert.ToByte("11111011", 2)));
								// Element 1 is echoed back unchanged; only element 2 carries the
								// edit.
								byte PSWH = (byte)retvalr[1];
								byte ssk = (byte)(zzf +((byte)(vv[i - 2] << 2)));
								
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
			// The whole entered byte is sent as ods, with value and channel both 0, whereas the
			// serial slot path uses only two bits.
			byte ods =Convert.ToByte(tex, 16);
            ret = Cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)chn, (byte)(slot + 1) }, (byte)value, channel, ods }, retval);
			if (ret)
			{
				// An empty reply counts as acceptance and clears TextValue; a reply with content
				// leaves the text in place.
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
		/// The value must start with 0x or 0X, and the hex digits that follow must fit in one byte.
		/// Unparsable digits return false.
		/// </summary>
		bool _checkinput()
		{
			bool ret = false;
			if (TextValue.Contains("0x") || TextValue.Contains("0X"))
			{
				// Digits are taken from the third character on, so only a leading prefix leaves a
				// parsable tail.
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
				// Reached only when the digits parsed into a byte, so any parsed value is
				// accepted.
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
