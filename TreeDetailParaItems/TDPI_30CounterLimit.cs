/*
 * Reads and writes the 16-bit counter-limit value of parameter 30 (0x1E) for one channel and slot,
 * over an AddCommand path or a TCP path. The base class calls the _update* and _save* hooks with a
 * running ret flag. Each hook acts only when ret is true and passes back the command result, so an
 * earlier failure skips later steps. Reads clear Text and TextValue and then place the decoded
 * number in Text. Saves first check TextValue with _checkinput and then split it into high and low
 * bytes. Channel and slot are read from TDIInfo_List on every call.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
	/// <summary>
	/// C画面 param-30 的比较值输入 
	/// </summary>
    public class TDPI_30CounterLimit : TreeDetailParaItem
    {
        /// <summary>
        /// Label shown for this item; the 1–65000 span in it is the same bound that _checkinput
        /// enforces.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch30:Counter Limit Value(1k-65000k)"; }
        }


        /// <summary>
        /// 设置“设定main/mlaveMasterTCP/mslaveSlaveTCP” 获取数据 
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        protected override bool _updateMaster(bool ret)
        {
            // Returns false whatever ret is, so a caller chaining on ret sees this read path as
            // failed.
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
            // Passes ret through without sending any command, so Text and TextValue keep whatever
            // they held.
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
        /// Validation must come first because _dosaveslot converts TextValue with Convert.ToUInt16,
        /// which throws on non-numeric text or values outside 0–65535.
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
			// Both fields are emptied first so a failed or short reply never leaves the previous
			// value displayed.
			Text = "";
			TextValue = "";

			//初期读取
			AddCommand.Cmd2_84 cCmd2_84 = new AddCommand.Cmd2_84();
			bool ret2_84 = true;
			List<object> files = new List<object>();

			int _Channel = (int)TDIInfo_List.Channel.Content;
			int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
			int _param = 30;//0x1E  
			// Reply items are collected in files; below, item 0 is skipped and items 1 and 2 are
			// taken as the high and low bytes.
			ret2_84 = cCmd2_84._DoCmd(ret2_84, new List<object>() { _Channel, _SlotIndex, _param }, files);
			if (ret2_84)
			{
				List<Prop_Text> ls = new List<Prop_Text>();
				Text = "";
				// Example: items [x, 0x04, 0xD2] give (0x04 << 8) | 0xD2 = 1234. A reply with
				// fewer than three items shows "--", while a failed command leaves Text empty.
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
			byte _param = 0x1E;
			byte _cmdtype = 0x00;

			// The channel and SlotIndex + 1 are packed into one byte array, so slot 0 goes out as
			// 1. The parameter number and a zero command-type byte follow.
			ret2_084 = Cmd2_84._DoCmd(ret2_084, new List<object> { new byte[] { (byte)_Channel, (byte)(_SlotIndex + 1) }, _param, _cmdtype }, files);

			if (ret2_084)
			{

				// The TCP reply carries the data bytes at items 0 and 1, for example [0x04, 0xD2]
				// gives 1234. With fewer items Text stays empty.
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
			int _param = 30;//0x1E
			// TextValue has already passed _checkinput, so it fits 16 bits. Example: 1234 = 0x04D2
			// gives DataH 0x04 and DataL 0xD2.
			UInt16 _TextValue = Convert.ToUInt16(TextValue);
			byte _DataL = (byte)(_TextValue & 0x00FF);
			byte _DataH = (byte)((_TextValue & 0xFF00) >> 8); 

			// The high byte is sent before the low byte, the same order the read path decodes.
			ret2_79 = cCmd2_79._DoCmd(ret2_79, new List<object>() { _Channel, _SlotIndex, _param, _DataH, _DataL }, files);

                // On success Text is cleared, and TextValue is emptied only when at least one
                // reply item came back.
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
        /// TCP write of the same 16-bit value. The caller runs _checkinput first.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte Cmd2_79 = new TcpPara08_W_2byte();
            bool ret2_79 = true;
            List<object> files = new List<object>();

            int _Channel = (int)TDIInfo_List.Channel.Content;
            int _SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int _param = 30;//0x1E
            byte _datal = 0x00;
            UInt16 _TextValue = Convert.ToUInt16(TextValue);
            byte _DataL = (byte)(_TextValue & 0x00FF);
            byte _DataH = (byte)((_TextValue & 0xFF00) >> 8); 

            // A zero byte sits between the parameter number and the two data bytes, and the slot
            // is again sent as SlotIndex + 1.
            ret2_79 = Cmd2_79._DoCmd(ret2_79, new List<object> { new byte[] { (byte)_Channel, (byte)(_SlotIndex + 1) }, (byte)_param, _datal, _DataH, _DataL }, files);

            if (ret2_79)
            {
               
                // An empty reply on success is what clears both Text and TextValue; any reply
                // items leave the entered value in place.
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


			// Accepts only whole numbers from 1 to 65000 inclusive. Empty or null text, "1.5", "0"
			// and "65001" all return false, so the save stops before any command is sent.
			if (int.TryParse(TextValue, out _TextValue) && (_TextValue >= 1) && (_TextValue <= 65000))
			{
				ret = true;
			}
			else
			{

			}

			return ret;
		}
		
		/// <summary>
		/// Nothing follows a read for this item, so it reports success every time.
		/// </summary>
		protected override bool _doAfterUpdate()
		{
			bool ret = true;

			return ret;
		}
    }
}
