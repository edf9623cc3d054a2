/*
 * Reads and writes the ON/OFF counter value under code 23 for one slot, in two near-identical
 * classes that differ only in which TCP command types they use. Each override takes the result so
 * far in ret. The master and MSlave modes return false, and the master TCP modes hand ret back
 * untouched. The serial slot modes and the slave TCP modes forward to the private helpers, but
 * only while ret is true. Each helper reads Channel and SlotIndex from TDIInfo_List, sends code 23
 * with a fresh reply list, and turns the reply bytes into Text. Saves send fixed zero bytes rather
 * than anything entered in TextValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Every slot override below starts from ret; once it is false the helper is skipped and false
    /// is returned, so an earlier failure is carried through.
    /// </summary>
    public class TDPI_23OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch23:ON/OFF Counter Value"; }
        }

        /// <summary>
        /// Master and MSlave modes are not supported here: they return false whatever ret holds.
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
        /// The master TCP modes send nothing and return ret unchanged, so they neither fail nor
        /// touch Text.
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

        protected override bool _saveSlotMaster(bool ret)
        {

			if (ret) { ret = _dosaveslot(); }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
			if (ret) { ret = _dosaveslot(); }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
			if (ret) { }
            return ret;
        }
        

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
			if (ret) { ret = _dosaveslottcp(); }
            return ret;
        }
		
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }

        /// <summary>
        /// Serial read: clears both texts, sends Channel, SlotIndex and code 23, and fills l with
        /// the reply. Text ends as the decoded number, as "--" if the reply has fewer than five
        /// elements, or empty if the command failed.
        /// </summary>
        private bool _doupdateslot()
        {
			Text = "";
			TextValue = "";

			Cmd2_80 cmd = new Cmd2_80();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 23;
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
				Text = "";
				if (l.Count < 5)
				{
					Text = "--";
				}
				else
				{
					// Elements 1 to 4 form a big-endian 32-bit value and element 0 is skipped;
					// each must be a boxed byte or the unboxing cast throws. Example:
					// 0x00,0x01,0x86,0xA0 gives 65536+34304+160 = 100000.
					int _vTime = ((byte)l[1] << 24) + ((byte)l[2] << 16) + ((byte)l[3] << 8) + (byte)l[4];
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
       /// TCP read: the slot goes out as SlotIndex+1 (SlotIndex 0 is sent as 1) beside Channel in
       /// one byte array, followed by code 23 and R_W 0. On a short reply or a failure, Text stays
       /// empty from the reset above, unlike the serial path's "--".
       /// </summary>
       private bool _doupdateslottcp()
        {
			Text = "";
			TextValue = "";
			TcpPara09_R_4byte cmd = new TcpPara09_R_4byte();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 23;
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
				if (l.Count >= 4)
				{
					// The TCP reply carries the value from element 0, so the same four bytes sit
					// one place earlier than in the serial reply.
					int _vTime = ((byte)l[0] << 24) + ((byte)l[1] << 16) + ((byte)l[2] << 8) + (byte)l[3];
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
       /// Serial save: sends code 23 followed by four zero bytes, so what is written does not
       /// depend on TextValue. Text is cleared on any success, and TextValue is cleared only when
       /// the command succeeds with a non-empty reply; otherwise it keeps its value.
       /// </summary>
       private bool _dosaveslot()
       {
			Cmd2_76 cmd = new Cmd2_76();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 23;
			byte L2 = 0x00;
			byte L1 = 0x00;
			byte H2 = 0x00;
			byte H1 = 0x00;

			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					Channel,
					SlotIndex,
					CmdCode,
					L2,L1,H2,H1
				},
				l);
			if (ret)
			{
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
       /// TCP save: TextValue is cleared before sending, whatever the outcome, and a single zero
       /// data byte follows code 23 and R_W 0. Text is cleared only when the command succeeds and
       /// the reply list comes back empty.
       /// </summary>
       private bool _dosaveslottcp()
        {
			TextValue = "";
			TcpPara0A_W_1byte cmd = new TcpPara0A_W_1byte();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 23;
			byte R_W = 0x00;
			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					new byte[]{(byte)Channel, (byte)(SlotIndex+1)},
					(byte)CmdCode,
					(byte)R_W,
					(byte)0
				},
				l);
			if (ret)
			{
				if (l.Count == 0)
				{
					Text = "";
				}
				else
				{
					Text = Text;
				}
			}
			else
			{
				Text = Text;
			}
			return ret;
        }
		
		/// <summary>
		/// No follow-up work after an update; it reports success.
		/// </summary>
		protected override bool _doAfterUpdate()
		{
			// 6. 更新成功后要做的工作
			bool ret = true;

			return ret;
		}
        public TDPI_23OnOffCountValue()
			: base()
		{
		}
	}


	/// <summary>
	/// Same flow as the class above, except that its TCP read uses TcpPara03_R_4byte and its TCP
	/// save uses TcpPara04_W.
	/// </summary>
	public class TDPI_23OnOffCountValueRDX : TreeDetailParaItem
	{
		public override string Collection_Name
		{
			get { return "Ch23:ON/OFF Counter Value"; }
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

		protected override bool _saveSlotMaster(bool ret)
		{

			if (ret) { ret = _dosaveslot(); }
			return ret;
		}

		protected override bool _saveSlotMSlave(bool ret)
		{
			if (ret) { ret = _dosaveslot(); }
			return ret;
		}
		protected override bool _saveSlotMasterTCP(bool ret)
		{
			if (ret) { }
			return ret;
		}


		protected override bool _saveSlotMSlaveTCP(bool ret)
		{
			if (ret) { ret = _dosaveslottcp(); }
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

			Cmd2_80 cmd = new Cmd2_80();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 23;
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
				Text = "";
				if (l.Count < 5)
				{
					Text = "--";
				}
				else
				{
					int _vTime = ((byte)l[1] << 24) + ((byte)l[2] << 16) + ((byte)l[3] << 8) + (byte)l[4];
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
       /// Decodes the same four reply bytes from element 0 as the other class's TCP read; only the
       /// command type differs.
       /// </summary>
       private bool _doupdateslottcp()
		{
			Text = "";
			TextValue = "";
			TcpPara03_R_4byte cmd = new TcpPara03_R_4byte();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 23;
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
				if (l.Count >= 4)
				{
					int _vTime = ((byte)l[0] << 24) + ((byte)l[1] << 16) + ((byte)l[2] << 8) + (byte)l[3];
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

       private bool _dosaveslot()
       {
			Cmd2_76 cmd = new Cmd2_76();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 23;
			byte L2 = 0x00;
			byte L1 = 0x00;
			byte H2 = 0x00;
			byte H1 = 0x00;

			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					Channel,
					SlotIndex,
					CmdCode,
					L2,L1,H2,H1
				},
				l);
			if (ret)
			{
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
       /// Same single zero-byte write as the other class's TCP save, sent through TcpPara04_W.
       /// </summary>
       private bool _dosaveslottcp()
        {
			TextValue = "";
			TcpPara04_W cmd = new TcpPara04_W();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 23;
			byte R_W = 0x00;
			ret = cmd._DoCmd(
				ret,
				new List<object>() {
					new byte[]{(byte)Channel, (byte)(SlotIndex+1)},
					(byte)CmdCode,
					(byte)R_W,
					(byte)0
				},
				l);
			if (ret)
			{
				if (l.Count == 0)
				{
					Text = "";
				}
				else
				{
					Text = Text;
				}
			}
			else
			{
				Text = Text;
			}
			return ret;
        }
		
		protected override bool _doAfterUpdate()
		{
			// 6. 更新成功后要做的工作
			bool ret = true;

			return ret;
		}
		public TDPI_23OnOffCountValueRDX()
			: base()
		{
		}
	}

}
