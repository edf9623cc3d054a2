/*
 * Reads and writes the ON/OFF counter value under code 24 for one slot, with the same flow as the
 * code-23 counter. The serial read decodes a four-byte value from elements 1 to 4 into Text, the
 * slave TCP read decodes it from element 0, and both saves send zero bytes instead of TextValue.
 * Master and MSlave modes return false, and the master TCP modes return ret untouched. The other
 * slot modes forward to the private helpers only while ret is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch24:ON/OFF Counter Value"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The serial slot modes, master and slave alike, share the same read helper.
        /// </summary>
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
        

        /// <summary>
        /// No input check runs before this save, since the value written does not come from
        /// TextValue.
        /// </summary>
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
        /// Text ends as the number, as "--" when fewer than five reply elements arrive, or empty on
        /// failure.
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
				Text = "";
				if (l.Count < 5)
				{
					Text = "--";
				}
				else
				{
					// The value is big-endian across elements 1 to 4, with element 0 skipped.
					// Example: 0x00,0x00,0x27,0x10 gives 9984+16 = 10000.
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
       /// TCP read: SlotIndex is sent plus one (slot 2 goes out as 3). A short reply or a failure
       /// leaves Text empty.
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
			int CmdCode = 24;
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

       /// <summary>
       /// Sends four zero bytes after code 24. Text is cleared on any success, while TextValue is
       /// cleared only on success with a non-empty reply.
       /// </summary>
       private bool _dosaveslot()
       {
			Cmd2_76 cmd = new Cmd2_76();

			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 24;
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
       /// Clears TextValue up front regardless of the outcome, then writes one zero byte. Text is
       /// cleared only on success with an empty reply.
       /// </summary>
       private bool _dosaveslottcp()
        {
			TextValue = "";
			TcpPara0A_W_1byte cmd = new TcpPara0A_W_1byte();
			bool ret = true;
			List<object> l = new List<object>();
			int Channel = (int)TDIInfo_List.Channel.Content;
			int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int CmdCode = 24;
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
		/// No follow-up work; returns true.
		/// </summary>
		protected override bool _doAfterUpdate()
		{
			// 6. 更新成功后要做的工作
			bool ret = true;

			return ret;
		}
        public TDPI_24OnOffCountValue()
			: base()
		{
		}
	}
}
