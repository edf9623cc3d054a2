/*
 * Handles one signed 16-bit parameter, sub-index 3 of the selected channel and slot, read with
 * Cmd2_34 and written with Cmd2_113. On the two slot paths an update fills Text through
 * _doupdateslot, and a save first validates TextValue in _checkinput before _dosaveslot sends it.
 * The Master and MSlave overrides without a slot return false. The TCP overrides issue no command,
 * and the MSlave TCP save returns only the validation result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Quabelix.AddCommand;
using Quabelix.NoWire;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_1UpperLimitValueAM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The range shown matches the bounds in _checkinput.
                return "Ch1:Upper Limit Value(-32766-32767)";
            }
        }

        #region Update

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The slot overrides only act when the incoming flag is true; otherwise false is passed
        /// back untouched.
        /// </summary>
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

        #region Save
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Checking before saving keeps Convert.ToInt16 in _dosaveslot from meeting text that does
        /// not parse.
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
            // Validation only; nothing is sent over TCP and the check result is returned.
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                }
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

        /// <summary>
        /// Reads sub-index 3 via Cmd2_34 and shows reply elements 1 and 2 as one signed number.
        /// </summary>
        private bool _doupdateslot()
        {
            // Clearing first means a failure leaves the display blank rather than showing an old
            // value.
            Text = "";
            TextValue = "";

            #region ZW

            Cmd2_34 sendCmd = new Cmd2_34();
            bool isSuccess = true;
            List<object> para_send = new List<object>();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            int subindex = 3;

            isSuccess = sendCmd._DoCmd(isSuccess,
                new List<object>() { ch_index, slot_index, subindex }, para_send
                );

            if (isSuccess)
            {
                List<Prop_Text> mlist = new List<Prop_Text>();
                Text = "";
                if (para_send.Count >= 3)
                {
                    // High byte first, then reinterpreted as signed: 0x80, 0x00 gives 32768, which
                    // becomes -32768.
                    Int16 tempint = (Int16)((((byte)para_send[1]) << 8) + (byte)para_send[2]);
                    Text = tempint.ToString();
                }
                else
                {
                    // A successful but short reply, under three elements, is shown as "--".
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            #endregion

            return isSuccess;
        }

        /// <summary>
        /// TCP read via TcpPara08_R_2byte with the slot addressed as slot_index + 1; elements 0 and
        /// 1 are joined high-first.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            #region TCP
            TcpPara08_R_2byte totalSendCmd = new TcpPara08_R_2byte();
            bool isSuccess = true;
            List<object> para_send = new List<object>();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            byte subindex = 0x00;
            byte param = 0x00;

            isSuccess = totalSendCmd._DoCmd(isSuccess, new List<object> { new byte[] {(byte)ch_index,(byte)(slot_index+1)},(byte)subindex,(byte)param }, para_send);

            if (isSuccess)
            {
                if (para_send.Count >= 2)
                {
                    // No signed cast on this path, so 0x80, 0x00 displays as 32768.
                    int tempint = (((byte)para_send[0]) << 8) + (byte)para_send[1];
                    Text =tempint.ToString();
                }
                
            }

            #endregion
            return isSuccess;
        }
        /// <summary>
        /// Sends TextValue to sub-index 3 with Cmd2_113, after _checkinput has accepted it.
        /// </summary>
        private bool _dosaveslot()
        {
            #region ZW
            Cmd2_113 sendCmd = new Cmd2_113();
            bool isSuccess = true;
            List<object> para_recv = new List<object>();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            int subIndex = 3;

            int temp = System.Convert.ToInt16(TextValue);
            // tempHigh gets the low 8 bits and tempLow the upper 8, and tempLow is listed first:
            // 300 (0x012C) goes out as 0x01 then 0x2C.
            byte tempHigh = (byte)(temp & 0x00FF);
            byte tempLow = (byte)((temp & 0xFF00) >>8);


            isSuccess = sendCmd._DoCmd(isSuccess, new List<object>() { ch_index, slot_index, subIndex,tempLow,tempHigh }, para_recv);

            if (isSuccess)
            {
                List<Prop_Text> mlist = new List<Prop_Text>();
                Text = "";
                // A successful write with any reply clears TextValue; on failure it is kept as
                // entered.
                if (para_recv.Count >= 1)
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
            #endregion
            return isSuccess;
        }
        /// <summary>
        /// TCP write via TcpPara08_W_2byte; the value is parsed as unsigned 16-bit and sent high
        /// byte, then low byte, after two zero id bytes.
        /// </summary>
        private bool _dosaveslottcp()
        {
            #region TCP
            TcpPara08_W_2byte totalSendCmd = new TcpPara08_W_2byte();
            bool isSuccess = true;
            List<object> para_send = new List<object>();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            int idlow = 00;
            byte idhigh = 0x0;

            int tempvalue =System.Convert.ToUInt16(TextValue)  ;
            byte lowvalue = (byte)((tempvalue & 0x00FF));
            byte highvalue =(byte) ((tempvalue & 0xFF00) >> 8);

            isSuccess = totalSendCmd._DoCmd(isSuccess, new List<object> { new byte[] {(byte)ch_index,(byte)(slot_index+1)},(byte)idlow,(byte)idhigh,highvalue,lowvalue }, para_send);

            if (isSuccess)
            {
                // No reply elements means the write was accepted, so both fields are cleared.
                if (para_send.Count == 0)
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
            #endregion
            return isSuccess;
        }

        /// <summary>
        /// 检查输入数据是否有效
        /// </summary>
        /// <returns></returns>
        private bool _checkinput()
        {
            bool ret = false;

            Int16 isSave;
            if (!Int16.TryParse(TextValue, out isSave))
            {
                return false;
            }
            // TryParse has already limited the value to Int16; this test additionally refuses
            // -32768 and -32767.
            if (isSave >= -32766 && isSave <= 32767)
            {
                ret = true;
            }
            else
            {

            }
            return ret;
        }

        /// <summary>
        /// Reports success with no post-update work.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
