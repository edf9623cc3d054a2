/*
 * Reads and writes the counter limit under code 24 for one slot, again as a pair of classes that
 * differ only in their TCP command types. Reads decode a two-byte big-endian reply into Text.
 * Saves take the number entered in TextValue, check it with _checkinput, split it into a high byte
 * and a low byte, and send both. The check must run before either save helper, because those
 * helpers parse TextValue with Convert.ToUInt16, which throws on text that is not a number in
 * 0..65535. Master and MSlave modes return false, and the master TCP modes pass ret through.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24CounterLimit : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            // The range in this label matches the 1..65000 bounds that _checkinput enforces on the
            // entered number.
            get { return "Ch24:Counter Limit Value(1k-65000k)"; }
        }

        /// <summary>
        /// Master and MSlave modes are unsupported and return false regardless of ret.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The master TCP modes send nothing and return ret unchanged.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
			if (ret) { }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
			if (ret) { ret = _doupdateslottcp(); }
            return ret;
        }

        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Validation comes first; if the entry is out of range, nothing is sent and false is
        /// returned.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {

			if (ret)
			{
				//ON/OFF count limit input data error check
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
				//ON/OFF count limit input data error check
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
			if (ret) { }
            return ret;
        }

        /// <summary>
        /// The TCP save calls _checkinput before _dosaveslottcp.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
			// A failed check leaves TextValue as entered, so it can be corrected and saved again.
			if (ret) { ret = _checkinput() && _dosaveslottcp(); }
            return ret;
        }
		
		protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }

        /// <summary>
        /// Serial read with Cmd2_84: Text becomes the decoded limit, "--" if the reply has fewer
        /// than three elements, or empty on failure.
        /// </summary>
        private bool _doupdateslot()
        {
			Text = "";
			TextValue = "";
			Cmd2_84 cmd = new Cmd2_84();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 24;
			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					Channel,
					SlotIndex,
					CmdCode, 
				},
				l);

			if (ret)
			{
				List<Prop_Text> _Ptlist = new List<Prop_Text>();
				Text = "";
				if (l.Count < 3)
				{
					Text = "--";
				}
				else
				{
					// Element 0 is skipped, and elements 1 and 2 form a big-endian 16-bit value.
					// Example: 0x03,0xE8 gives 768+232 = 1000.
					int _vTime = ((byte)l[1] << 8) + (byte)l[2];
					Text = _vTime.ToString();

				}
			}
			else
			{
				Text = "";
			}

			return ret;
        }

       /// <summary>
       /// TCP read: Channel and SlotIndex+1 travel as one byte array, followed by code 24 and R_W
       /// 0. A reply shorter than two elements, or a failure, leaves Text empty.
       /// </summary>
       private bool _doupdateslottcp()
        {
			Text = "";
			TextValue = "";
			TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			byte CmdCode = 24;
            byte R_W = 0x00;
			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					new byte[]{(byte)Channel, (byte)(SlotIndex+1)},
					(byte)CmdCode,
                    (byte)R_W,
				},
				l);

			if (ret)
			{
				if (l.Count >= 2)
				{
					// These are the same two bytes as in the serial reply, but they start at
					// element 0.
					int _vTime = ((byte)l[0] << 8) + (byte)l[1];
					Text = _vTime.ToString();
				}
				else
				{
				}
            }
            else
            {
            }
            return ret;
        }

       /// <summary>
       /// Serial save: relies on _checkinput having passed, since Convert.ToUInt16 throws a
       /// FormatException or OverflowException on other text. On success Text is cleared, and
       /// TextValue is cleared only if the reply list is non-empty.
       /// </summary>
       private bool _dosaveslot()
       {
			Cmd2_79 cmd = new Cmd2_79();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 24;
			int iTextValue = Convert.ToUInt16(TextValue);
			// Splits the value into a low byte and a high byte, which are sent high first.
			// Example: 1000 = 0x03E8 gives Limit2 0x03 and Limit1 0xE8.
			byte Limit1 = (byte)(iTextValue & 0x00ff);
			byte Limit2 = (byte)((iTextValue & 0xff00) >> 8);

			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					Channel,
					SlotIndex,
					CmdCode,
					Limit2,Limit1
				},
				l);
			if (ret)
			{
				List<Prop_Text> _Ptlist = new List<Prop_Text>();
				Text = "";
				if (l.Count < 1)
				{
					TextValue = TextValue;
				}
				else
				{
					TextValue = "";					
				}
				
			}
			else
			{
				TextValue = TextValue;
			}

			return ret;
		 

       }
       /// <summary>
       /// TCP save: sends the same high-then-low byte pair after code 24 and R_W 0. Both texts are
       /// cleared only when the command succeeds with an empty reply; otherwise TextValue keeps the
       /// entry.
       /// </summary>
       private bool _dosaveslottcp()
        {
			TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			byte CmdCode = 24;
			byte R_W = 0x00;
			
			int iTextValue = Convert.ToUInt16(TextValue);
			byte Limit1 = (byte)(iTextValue & 0x00ff);
			byte Limit2 = (byte)((iTextValue & 0xff00) >> 8);
			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					new byte[]{(byte)Channel, (byte)(SlotIndex+1)},
					(byte)CmdCode,
					(byte)R_W,
					(byte)Limit2,
					(byte)Limit1
				},
				l);
			if (ret)
			{
				if (l.Count == 0)
				{
					Text = "";
					TextValue = "";
				}
				else
				{
					TextValue = TextValue;
				}
			}
			else
			{
				TextValue = TextValue;
			}
			return ret;
        }


		/// <summary>
		/// Accepts TextValue only as a whole number from 1 to 65000. Text that does not parse
		/// counts as 0 and fails, so "abc", "", "0" and "65001" all return false, while "1" and
		/// "65000" pass. It reports the result but changes neither text.
		/// </summary>
		private Boolean _checkinput()
		{
			Boolean bRet = false;
			// ON/OFF count limit input data error check
			int iTextValue;
			if (!int.TryParse(TextValue, out iTextValue))
			{
				iTextValue = 0;
			}
			if (iTextValue >= 1 && iTextValue <= 65000)
			{
				bRet = true;
			}
			else
			{

			}

			return bRet;
		}


		/// <summary>
		/// No extra work after an update; returns true.
		/// </summary>
		protected override bool _doAfterUpdate()
		{
			// 6. 更新成功后要做的工作
			bool ret = true;

			return ret;
		}
        public TDPI_24CounterLimit()
			: base()
		{
		}
	}
        /// <summary>
        /// Same as the class above, except that its TCP read and write use TcpPara02_R_2byte and
        /// TcpPara02_W_2byte.
        /// </summary>
        public class TDPI_24CounterLimitRDX : TreeDetailParaItem
	{
		public override string Collection_Name
		{
			get { return "Ch24:Counter Limit Value(1k-65000k)"; }
		}

		protected override bool _updateMaster(bool ret)
		{
			return false;
		}

		protected override bool _updateSlotMaster(bool ret)
		{
			if (ret) { ret = _doupdateslot(); }
			return ret;
		}

		protected override bool _updateMSlave(bool ret)
		{
			return false;
		}

		protected override bool _updateSlotMasterTCP(bool ret)
		{
			if (ret) { }
			return ret;
		}

		protected override bool _updateSlotMSlaveTCP(bool ret)
		{
			if (ret) { ret = _doupdateslottcp(); }
			return ret;
		}

		protected override bool _saveMaster(bool ret)
		{
			return false;
		}

		protected override bool _saveMSlave(bool ret)
		{
			return false;
		}

		/// <summary>
		/// As in the other class, an out-of-range entry stops the save before any command is built.
		/// </summary>
		protected override bool _saveSlotMaster(bool ret)
		{

			if (ret)
			{
				//ON/OFF count limit input data error check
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
				//ON/OFF count limit input data error check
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
			if (ret) { }
			return ret;
		}

		protected override bool _saveSlotMSlaveTCP(bool ret)
		{
			if (ret) { ret = _checkinput() && _dosaveslottcp(); }
			return ret;
		}

		protected override bool _updateSlotMSlave(bool ret)
		{
			if (ret) { ret = _doupdateslot(); }
			return ret;
		}

		private bool _doupdateslot()
		{
			Text = "";
			TextValue = "";
			Cmd2_84 cmd = new Cmd2_84();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 24;
			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					Channel,
					SlotIndex,
					CmdCode, 
				},
				l);

			if (ret)
			{
				List<Prop_Text> _Ptlist = new List<Prop_Text>();
				Text = "";
				if (l.Count < 3)
				{
					Text = "--";
				}
				else
				{
					int _vTime = ((byte)l[1] << 8) + (byte)l[2];
					Text = _vTime.ToString();

				}
			}
			else
			{
				Text = "";
			}

			return ret;
		}

       /// <summary>
       /// Decodes the two-byte value from element 0, as in the other TCP read, through
       /// TcpPara02_R_2byte.
       /// </summary>
       private bool _doupdateslottcp()
		{
			Text = "";
			TextValue = "";
			TcpPara02_R_2byte cmd = new TcpPara02_R_2byte();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			byte CmdCode = 24;
            byte R_W = 0x00;
			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					new byte[]{(byte)Channel, (byte)(SlotIndex+1)},
					(byte)CmdCode,
                    (byte)R_W,
				},
				l);

			if (ret)
			{
				if (l.Count >= 2)
				{
					int _vTime = ((byte)l[0] << 8) + (byte)l[1];
					Text = _vTime.ToString();
				}
				else
				{
				}
            }
            else
            {
            }
            return ret;
        }

       /// <summary>
       /// Relies on _checkinput as in the other class; Convert.ToUInt16 would throw on text it
       /// cannot convert.
       /// </summary>
       private bool _dosaveslot()
       {
			Cmd2_79 cmd = new Cmd2_79();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 24;
			int iTextValue = Convert.ToUInt16(TextValue);
			byte Limit1 = (byte)(iTextValue & 0x00ff);
			byte Limit2 = (byte)((iTextValue & 0xff00) >> 8);

			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					Channel,
					SlotIndex,
					CmdCode,
					Limit2,Limit1
				},
				l);
			if (ret)
			{
				List<Prop_Text> _Ptlist = new List<Prop_Text>();
				Text = "";
				if (l.Count < 1)
				{
					TextValue = TextValue;
				}
				else
				{
					TextValue = "";					
				}
				
			}
			else
			{
				TextValue = TextValue;
			}

			return ret;
		 

       }
       /// <summary>
       /// Same high-then-low limit write as the other class, sent through TcpPara02_W_2byte;
       /// _checkinput must have passed first.
       /// </summary>
       private bool _dosaveslottcp()
        {
			TcpPara02_W_2byte cmd = new TcpPara02_W_2byte();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			byte CmdCode = 24;
			byte R_W = 0x00;
			
			int iTextValue = Convert.ToUInt16(TextValue);
			byte Limit1 = (byte)(iTextValue & 0x00ff);
			byte Limit2 = (byte)((iTextValue & 0xff00) >> 8);
			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					new byte[]{(byte)Channel, (byte)(SlotIndex+1)},
					(byte)CmdCode,
					(byte)R_W,
					(byte)Limit2,
					(byte)Limit1
				},
				l);
			if (ret)
			{
				if (l.Count == 0)
				{
					Text = "";
					TextValue = "";
				}
				else
				{
					TextValue = TextValue;
				}
			}
			else
			{
				TextValue = TextValue;
			}
			return ret;
        }


		/// <summary>
		/// Same 1..65000 check as in the class above; the two copies must stay in step with each
		/// other and with the label.
		/// </summary>
		private Boolean _checkinput()
		{
			Boolean bRet = false;
			// ON/OFF count limit input data error check
			int iTextValue;
			if (!int.TryParse(TextValue, out iTextValue))
			{
				iTextValue = 0;
			}
			if (iTextValue >= 1 && iTextValue <= 65000)
			{
				bRet = true;
			}
			else
			{

			}

			return bRet;
		}


		protected override bool _doAfterUpdate()
		{
			// 6. 更新成功后要做的工作
			bool ret = true;

			return ret;
		}

		public TDPI_24CounterLimitRDX()
			: base()
		{
		}
	}
}
