/*
 * Reads and writes the 16-bit counter-limit value of parameter 31 (0x1F) for the channel and slot
 * taken from TDIInfo_List. It uses AddCommand classes or TCP classes. The base class calls the
 * _update* and _save* hooks with a ret flag, and each hook acts only while ret is true, returning
 * its command result. Reads clear Text and TextValue and then show the decoded number in Text.
 * Saves pass TextValue through _checkinput before converting it and splitting it into high and low
 * bytes. TCP commands receive the slot as SlotIndex + 1.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
	/// <summary>
	/// C画面 param-31 的比较值输入 
	/// </summary>
    public class TDPI_31CounterLimit : TreeDetailParaItem
    {
        /// <summary>
        /// Label for the item; the 1–65000 range it names is the bound _checkinput applies.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch31:Counter Limit Value(1k-65000k)"; }
        }


        /// <summary>
        /// 设置“设定main/mlaveMasterTCP/mslaveSlaveTCP” 获取数据 
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        protected override bool _updateMaster(bool ret)
        {
            // Gives false whatever ret is, so the non-slot master read always counts as failed.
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
            // ret is returned as received and no command is issued.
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

        /// <summary>
        /// The check must precede _dosaveslot, whose Convert.ToUInt16 throws on non-numeric text or
        /// values above 65535.
        /// </summary>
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
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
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
			// Both fields are emptied first so a failed or short read cannot leave a stale number.
			Text = "";
			TextValue = "";

			//初期读取
			AddCommand.Cmd2_84 cCmd2_84 = new AddCommand.Cmd2_84();
			bool ret2_84 = true;
			List<object> files = new List<object>();

			int _Channel = (int)TDIInfo_List.Channel.Content;
			int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int _param = 31;//0x1F  
			// The reply items land in files; item 0 is ignored and items 1 and 2 are the high and
			// low bytes.
			ret2_84 = cCmd2_84._DoCmd(ret2_84, new List<object>() { _Channel, _SlotIndex, _param }, files);
			if (ret2_84)
			{
				List<Prop_Text> ls = new List<Prop_Text>();
				Text = "";
				// Example: [x, 0x27, 0x10] gives (0x27 << 8) | 0x10 = 10000. Fewer than three
				// items shows "--", and a failed command leaves Text empty.
				if (files.Count >= 3)
				{
					//只读取DataL  DataH
					int value = ((byte)files[1]) << 8 | (byte)files[2];
				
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
			return ret2_84;

		}

		private bool _doupdateslottcp()
        {
          Text = "";
			TextValue = "";

			TcpPara08_R_2byte Cmd2_84 = new TcpPara08_R_2byte();
			bool ret2_084 = true;
			List<object> files = new List<object>();

			int _Channel = (int)TDIInfo_List.Channel.Content;
			int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			byte _param = 0x1F;
			byte _cmdtype = 0x00;

			// The slot travels as SlotIndex + 1 inside the two-byte address array, followed by the
			// parameter number and a zero command-type byte.
			ret2_084 = Cmd2_84._DoCmd(ret2_084, new List<object> { new byte[] { (byte)_Channel, (byte)(_SlotIndex + 1) }, _param, _cmdtype }, files);

			if (ret2_084)
			{

				// Here the data bytes are at items 0 and 1, for example [0x27, 0x10] gives 10000.
				// If fewer arrive, Text stays empty.
				if (files.Count >= 2)
				{
					//只读取DataL  DataH
					int value = ((byte)files[0]) << 8 | (byte)files[1];
					Text = value.ToString();

				}
			}

			return ret2_084;

        
        }
		//DoSaveSlot
		private bool _dosaveslot()
		{

			AddCommand.Cmd2_79 cCmd2_79 = new AddCommand.Cmd2_79();
			bool ret2_79 = true;
			List<object> files = new List<object>();

			int _Channel = (int)TDIInfo_List.Channel.Content;
			int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int _param = 31;//0x1F
			// TextValue has passed _checkinput, so it fits 16 bits. Example: 10000 = 0x2710 gives
			// DataH 0x27 and DataL 0x10.
			UInt16 _TextValue = Convert.ToUInt16(TextValue);
			byte _DataL = (byte)(_TextValue & 0x00FF);
			byte _DataH = (byte)((_TextValue & 0xFF00) >> 8); 

			// High byte is sent before low byte, matching how the read reassembles them.
			ret2_79 = cCmd2_79._DoCmd(ret2_79, new List<object>() { _Channel, _SlotIndex, _param, _DataH, _DataL }, files);

                // Success clears Text, and TextValue is emptied only if the reply returned at
                // least one item.
                if (ret2_79)
                {
                    List<Prop_Text> ls = new List<Prop_Text>();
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

                return ret2_79;
		}


        /// <summary>
        /// TCP write of parameter 31. The caller runs _checkinput first.
        /// </summary>
        private bool _dosaveslottcp()
        {

            TcpPara08_W_2byte Cmd2_79 = new TcpPara08_W_2byte();
            bool ret2_79 = true;
            List<object> files = new List<object>();

            int _Channel = (int)TDIInfo_List.Channel.Content;
            int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int _param = 31;//0x1F
            byte _datal = 0x00;
            // The same split as the AddCommand save. For example 65000 = 0xFDE8 sends DataH 0xFD
            // and DataL 0xE8.
            UInt16 _TextValue = Convert.ToUInt16(TextValue);
            byte _DataL = (byte)(_TextValue & 0x00FF);
            byte _DataH = (byte)((_TextValue & 0xFF00) >> 8); 

            // A zero byte is placed between the parameter number and the data bytes, and the slot
            // again goes out as SlotIndex + 1.
            ret2_79 = Cmd2_79._DoCmd(ret2_79, new List<object> { new byte[] { (byte)_Channel, (byte)(_SlotIndex + 1) }, (byte)_param, _datal, _DataH, _DataL }, files);

            if (ret2_79)
            {
               
                // Text and TextValue are cleared only on success with an empty reply; otherwise
                // the entered value stays.
                if (files.Count == 0)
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

            return ret2_79;
        }






		//判定输入
		private bool _checkinput()
		{
			bool ret = false;

			int _TextValue;
			// Empty, null or non-numeric text fails the parse and is rejected before the range
			// test.
			if (!int.TryParse(TextValue, out _TextValue))
			{
				return false;
			}


			// Inclusive bounds: 1 and 65000 pass, while 0 and 65001 fail and block the save.
			if ((_TextValue >= 1) && (_TextValue <= 65000))
			{
				ret = true;
			}
			else
			{

			}

			return ret;
		}
		
		/// <summary>
		/// No post-read step exists for this item, so the method always returns true.
		/// </summary>
		protected override bool _doAfterUpdate()
		{
			bool ret = true;

			return ret;
		}
    }
}
