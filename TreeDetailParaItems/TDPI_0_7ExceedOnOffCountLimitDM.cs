/*
 * Displays a read-only 8-bit mask in Text as "0xXX". The mask is built from bit 4 of reply element
 * 1 of Cmd2_81, queried once for each index 8 through 15. Index 8 becomes bit 0 and index 15
 * becomes bit 7. Only the slot-master and slot-slave updates refresh it, and every save override
 * returns false or the incoming flag without sending anything.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Quabelix.NoWire;
namespace Quabelix.TreeDetailParaItems
{
	public class TDPI_0_7ExceedOnOffCountLimitDM : TreeDetailParaItem
	{
		public override string Collection_Name
		{
			get { return "Ch 7-0:Exceeded ON/OFF Counter Limit "; }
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
			return false;
		}
		protected override bool _saveSlotMSlave(bool ret)
		{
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
				Quabelix.AddCommand.Cmd2_81 Cmd = new Quabelix.AddCommand.Cmd2_81();
				bool ret = true;
				int ch = (int)TDIInfo_List.Channel.Content;
				int slot = (int)TDIInfo_List.SlotIndex.Content;
				
				List<int> oo = new List<int>();
				oo.Clear();
				// Once one call fails, the remaining calls are skipped. A reply shorter than three
				// elements contributes no bit, which later shows "--".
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
								// Moves bit 4 of element 1 down to 0 or 1: a byte of 0x18 masks to
								// 0x10 and yields 1.
								oo.Add((int)((byte)((byte)retval[1] & Convert.ToByte("00010000", 2)) >> 4));
							}
						}
					}
				}
				if (ret)
				{
					Text = "";
					if (oo.Count >= 8)
					{
						// oo[k] lands in bit k, so if indices 8 and 9 alone report the bit the
						// packed value is 0x03.
						byte oon = (byte)(oo[0] + ((oo[1]) << 1) + ((oo[2]) << 2) + ((oo[3]) << 3) + ((oo[4]) << 4)
											 + ((oo[5]) << 5) + ((oo[6]) << 6) + ((oo[7]) << 7));
					
								Text = "0x" + oon.ToString("X2");
						
					}
					else
					{
						Text = "--";
					}
				}
				else
				{
					// A failed command leaves Text empty, not "--".
					Text = "";
				}
			return ret;
		}

		/// <summary>
		/// Issues TcpPara0B_R_1byte for the channel and one-based slot, then shows the first reply
		/// byte whole as hex.
		/// </summary>
		private bool _doupdateslottcp()
		{
			Text = "";
			TextValue = "";
			TCPParameterComand.TcpPara0B_R_1byte Cmd = new TCPParameterComand.TcpPara0B_R_1byte();
			bool ret = true;
			List<object> retval = new List<object>();
			int chn = (int)TDIInfo_List.Channel.Content;
			int slot = (int)TDIInfo_List.SlotIndex.Content;
			byte channel = 0; 
			byte ods = 0; 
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


		private bool _dosaveslot(bool ret)
		{
			return ret;
		}

		protected override bool _doAfterUpdate()
		{
			bool ret = true;
			return ret;
		}
	}
}
