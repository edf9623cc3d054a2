/*
 * Handles the 32-bit ON/OFF counter of parameter 30 for the channel and slot given by
 * TDIInfo_List. Reads decode the value into Text, and writes send only zero data bytes. The base
 * class drives the _update* and _save* hooks with a ret flag that each hook forwards only after
 * its own command succeeds. Reads use Cmd2_80 or TcpPara03_R_4byte, and writes use Cmd2_76 or
 * TcpPara04_W. Because the writes never read TextValue, no input check is made, and TCP commands
 * address the slot as SlotIndex + 1.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
	/// <summary>
	/// C画面 param-30 的比较值输入 
	/// </summary>
    public class TDPI_30OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch30:ON/OFF Counter Value"; }
        }


        /// <summary>
        /// 设置“设定main/mlaveMasterTCP/mslaveSlaveTCP” 获取数据 
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        protected override bool _updateMaster(bool ret)
        {
            // Returns false regardless of ret, so the non-slot read path reports failure.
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
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            // Sends nothing and hands ret back as given.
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

        /// <summary>
        /// 设置“设定main/mlave” 保存数据,slave only 
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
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
            if (ret)
            {
                // Runs without an input check because the write carries constant zero bytes.
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {

                ret = _dosaveslot();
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
                ret = _dosaveslottcp();
            }

            return ret;

        }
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
			// Emptied first so the display never keeps a previous count after a failed or short
			// reply.
			Text = "";
			TextValue = "";

			//初期读取
			AddCommand.Cmd2_80 cCmd2_80 = new AddCommand.Cmd2_80();
			bool ret2_80 = true;
			List<object> files = new List<object>();

			int _Channel = (int)TDIInfo_List.Channel.Content;
			int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int _param = 30;//0x1E  
			ret2_80 = cCmd2_80._DoCmd(ret2_80, new List<object>() { _Channel, _SlotIndex, _param }, files);
			if (ret2_80)
			{
				Text = "";
				// The value is built from items 1–4, most significant first. For example [x, 0x00,
				// 0x00, 0x03, 0xE8] gives 1000. A reply under five items shows "--", and a failed
				// command keeps Text empty.
				if (files.Count >= 5)
				{
					int value = ((byte)files[1] << 24) | ((byte)files[2] << 16) | ((byte)files[3] << 8) | (byte)files[4];
					
					Text = value.ToString();
				}
				else
				{
					Text = "--";
				}
			}
			else
			{
				Text = "";
			}
			return ret2_80;


		}

		private bool _doupdateslottcp()
        {

            Text = "";
			TextValue = "";

			TcpPara03_R_4byte Cmd2_079 = new TcpPara03_R_4byte();
			bool ret2_079 = true;
			List<object> files = new List<object>();

			int _Channel = (int)TDIInfo_List.Channel.Content;
			int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int _param = 30;
			byte _cmdtype = 0x00;

			// The first argument packs the channel with SlotIndex + 1, so slot 0 becomes 1. It is
			// followed by the parameter number and a zero command-type byte.
			ret2_079 = Cmd2_079._DoCmd(ret2_079, new List<object> { new byte[] { (byte)_Channel, (byte)(_SlotIndex + 1) }, (byte)_param, _cmdtype }, files);

			if (ret2_079)
			{

				// The four data bytes sit at items 0–3 of the TCP reply. If fewer came back, Text
				// stays empty.
				if (files.Count >= 4)
				{
					int value = ((byte)files[0] << 24) | ((byte)files[1] << 16) | ((byte)files[2] << 8) | (byte)files[3];

					Text = value.ToString();

				}
			}

			return ret2_079;

        
        }
		//DoSaveSlot
		private bool _dosaveslot()
		{

			AddCommand.Cmd2_76 cCmd2_76 = new AddCommand.Cmd2_76();
			bool ret2_76 = true;
			List<object> files = new List<object>();

			int _Channel = (int)TDIInfo_List.Channel.Content;
			int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int _param = 30;
			// Four zero bytes follow the channel, slot and parameter as the written data,
			// independent of TextValue.
			ret2_76 = cCmd2_76._DoCmd(ret2_76, new List<object>() { _Channel, _SlotIndex, _param, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 }, files);
			// Success clears Text, and TextValue is emptied only when the reply holds at least one
			// item.
			if (ret2_76)
			{
				Text = "";
				if (files.Count >= 1)
				{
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

			return ret2_76;
		}
        private bool _dosaveslottcp()
        {

         
			// Blanked before sending, so TextValue is empty after the call whatever the outcome.
			TextValue = "";

			TcpPara04_W Cmd2_76 = new TcpPara04_W();
			bool ret2_76 = true;
			List<object> files = new List<object>();

			int _Channel = (int)TDIInfo_List.Channel.Content;
			int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int _param = 30;
			byte _datal = 0x00;
			// The payload is the address array with SlotIndex + 1, the parameter number, and two
			// zero bytes.
			ret2_76 = Cmd2_76._DoCmd(ret2_76, new List<object> { new byte[] { (byte)_Channel, (byte)(_SlotIndex + 1) }, (byte)_param, _datal, (byte)0x00 }, files); 

			if (ret2_76)
			{
				// Only a successful write with an empty reply clears Text.
				if (files.Count == 0)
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

			return ret2_76;
        }
        
        
		
		
		
		/// <summary>
		/// Always reports success; no extra work follows a read.
		/// </summary>
		protected override bool _doAfterUpdate()
		{
			bool ret = true;

			return ret;
		}
    }
}
