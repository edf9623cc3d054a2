/*
 * Turns one bit from a slot command's reply into a "No error" or "Error" label held in Text. The
 * serial slot-slave path runs Cmd2_81 with index 0 and tests bit 0 of reply element 1. The TCP
 * slot-slave path runs TcpPara08_R_1byte and uses reply element 0 directly. Both fill Itemm before
 * decoding so that Text can be taken from it by index, and both show "--" when the command fails.
 * Host, sub-host and slot-master overrides either return false or pass the incoming flag through,
 * and no save override sends anything.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Quabelix.NoWire;
namespace Quabelix.TreeDetailParaItems
{
	public class TDPI_0UserSettingValueLowerLimitErrorAnalog : TreeDetailParaItem
	{
		public override string Collection_Name
		{
			get { return "User Setting Value Lower Limit Error"; }
		}

		#region Update override
		protected override bool _updateMaster(bool ret)
		{
			//没有主机数据\
			return false;
		}
		/// <summary>
		/// Passes the incoming flag through without issuing any command.
		/// </summary>
		protected override bool _updateSlotMaster(bool ret)
		{
			if (ret)
			{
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
				ret = _doupdateslottcp();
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
            Itemm = new List<string> { "No error", "Error" };
            Text = "";
            Item_Selected = -1;
				Quabelix.AddCommand.Cmd2_81 Cmd = new AddCommand.Cmd2_81();
				bool ret = true;
				// Content must hold a boxed int, otherwise this cast throws before any command is
				// sent.
				int ch = (int)TDIInfo_List.Channel.Content;
				int slot = (int)TDIInfo_List.SlotIndex.Content;
				int index = 0;
				List<object> retval = new List<object>();
				retval.Clear();
				ret = Cmd._DoCmd(ret, new List<object>() { ch, slot, index }, retval);
				if (ret)
				{
					// Element 1 carries the flag byte; a shorter reply shows "--" to mark the
					// value as unknown.
					if (retval.Count >= 3)
					{
					// Keeps bit 0 only, so na is 0 or 1: a flag byte of 0x05 gives 1 and shows
					// "Error", while 0x04 gives 0 and shows "No error".
					byte na = (byte)((byte)retval[1] & Convert.ToByte("00000001", 2));
					if (na == 0 || na == 1)
						{
                            Text = Itemm[na];
                            Item_Selected = -1;
						}
					}
					else
					{
						Text = "--";
                        Item_Selected = -1;
					}
				}
				else//读取失败
				{
					Text = "--";
                    Item_Selected = -1;
				}
			return ret;
		}

		private bool _doupdateslottcp()
		{
			Text = "";
			Itemm = new List<string> { "No error", "Error" };
			Text = "";
			Item_Selected = -1;
			TCPParameterComand.TcpPara08_R_1byte Cmd = new TCPParameterComand.TcpPara08_R_1byte();
			bool ret = true;
			List<object> retval = new List<object>();
			int chn = (int)TDIInfo_List.Channel.Content;
			int slot = (int)TDIInfo_List.SlotIndex.Content;
			byte channel = 0;
			byte ods = 0;
			// The TCP command takes the channel and a one-based slot as a two-byte array, so slot
			// index 2 is sent as 3.
			ret = Cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)chn, (byte)(slot + 1) }, channel, ods }, retval);
			if (ret)
			{
				// On this path a successful but empty reply, or a byte other than 0 or 1, leaves
				// Text empty rather than "--".
				if (retval.Count >= 1)
				{
					byte na = (byte)retval[0];
					if (na == 0 || na == 1)
					{
						Text = Itemm[na];
						Item_Selected = -1;
					}
				}
			}
			else//读取失败
			{
				Text = "--";
				Item_Selected = -1;
			}
			return ret;
		}


		private bool _dosaveslot()
		{
			bool ret = true;
			return ret;
		}

		protected override bool _doAfterUpdate()
		{
			bool ret = true;
			return ret;
		}
	}
}
