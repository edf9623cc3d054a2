/*
 * Shows and edits a 16-bit channel value on a module slot, reading it with AddCommand.Cmd2_117 and
 * writing it with Cmd2_118, both addressed with parameter number 3. Only the slot master and slot
 * mslave paths reach the device: their updates call _doupdateslot, and their saves call
 * _checkinput and then _dosaveslot. Slot index and channel are taken from TDIInfo_List on each
 * call, and results pass through Text and TextValue. Master and mslave overrides always return
 * false, and the TCP overrides do no device work.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using Quabelix;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// The ret parameter chains results between calls; a slot override returns false without
    /// touching the device when ret is already false.
    /// </summary>
    public class TDPI_1AnalogFieldCommIdleValueAM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch1:Analog Field Comm Idle Value";
            }
        }

        /// <summary>
        /// Reports failure for any ret, so the master path never succeeds for this item.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            bool bRet = false;

            // this para is not support for master!
            bRet = false;

            return bRet;
        }

        /// <summary>
        /// This and _updateSlotMSlave are the only overrides that refresh Text from the device.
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
            bool bRet = false;

            // this para is not support for mslave!
            bRet = false;

            return bRet;
        }

        /// <summary>
        /// Passes ret through, so a true result here does not mean Text was refreshed.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                // this para is not support for tcp!
            }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // this para is not support for tcp!
            }
            return ret;
        }

        protected override bool _saveMaster(bool ret)
        {
            bool bRet = false;

            // this para is not support for master!
            bRet = false;

            return bRet;
        }

        protected override bool _saveMSlave(bool ret)
        {
            bool bRet = false;

            // this para is not support for mslave!
            bRet = false;

            return bRet;
        }

        /// <summary>
        /// Validation must pass before _dosaveslot, which converts TextValue with Convert.ToUInt16
        /// and would throw on text that does not parse.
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
                // this para is not support for tcp!
            }
            return ret;
        }

        /// <summary>
        /// Only validates; nothing is written on this path, and when ret was true the return value
        /// is the validation result.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            bool bRet = false;

            if (ret)
            {
                ret = _checkinput();

                if (ret)
                {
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

        /// <summary>
        /// Clears Text and TextValue, then reads parameter 3 of the channel with Cmd2_117 and shows
        /// it in Text. The return value is the command's success; a short reply still counts as
        /// success.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";


            AddCommand.Cmd2_117 cmd = new AddCommand.Cmd2_117();
            bool bRet = true;

            List<object> OutPara_List = new List<object>();

            int nSlotIndex = -1;
            UInt16 Value = 0;

            /// 获得模块索引
            nSlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            int nChannel = (int)TDIInfo_List.Channel.Content;

            // Parameter 3 is the same number _dosaveslot writes.
            int nPara = 3;


            // Argument order is channel, slot index, parameter number.
            bRet = cmd._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, nPara }, OutPara_List);

            if (bRet)
            {
                List<Prop_Text> ListText = new List<Prop_Text>();

                Text = "";

                // Three entries are needed because the value sits in entries 1 and 2; entry 0 is
                // not used.
                if (OutPara_List.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // High byte first: high 0x00 and low 0xFA give 250. The casts unbox, so each
                    // entry must be a boxed byte.
                    Value = (UInt16)(((byte)OutPara_List[1] << 8) + (byte)OutPara_List[2]);

                    Text = Value.ToString();
                }


            }
            else
            {
                Text = "";
            }
            return bRet;
        }

        /// <summary>
        /// Reads with TcpPara08_R_2byte, addressing by a two-byte array of channel and slot index
        /// plus one, followed by two zero reserve bytes.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";


            TCPParameterComand.TcpPara08_R_2byte cmd = new TCPParameterComand.TcpPara08_R_2byte();
            bool bRet = true;

            List<object> OutPara_List = new List<object>();

            int nSlotIndex = -1;
            int nChannel = -1;
            
            int Value = 0;

            /// 获得模块索引
            nSlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            nChannel = (int)TDIInfo_List.Channel.Content;
            
            byte byte_Reserv_1 = (byte)0;

            byte byte_Reserv_2 = (byte)0;

            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[2]{ (byte)nChannel, (byte)(nSlotIndex + 1) }, byte_Reserv_1, byte_Reserv_2  }, OutPara_List);

            if (bRet)
            {
                // Unlike _doupdateslot, the value comes from entries 0 and 1, and a reply of fewer
                // than two entries leaves Text empty without returning false.
                if (OutPara_List.Count > 1)
                {
                    Value = ((byte)OutPara_List[0] << 8) + (byte)OutPara_List[1];
 
                    Text = Value.ToString();
                }
                
                
            }
            return bRet;
        }


        /// <summary>
        /// Sends TextValue as high then low byte after channel, slot index and parameter 3, using
        /// Cmd2_118.
        /// </summary>
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_118 cmd = new AddCommand.Cmd2_118();
            bool bRet = true;

            List<object> OutPara_List = new List<object>();

            int nSlotIndex = -1;
            int nChannel = -1;

            int nPara = 3;

            /// 获得模块索引
            nSlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            nChannel = (int)TDIInfo_List.Channel.Content;
            
            /// 获得参数值

            int Value = Convert.ToUInt16(TextValue);

            // Masking splits, for example, 1000 into low 0xE8 and high 0x03.
            byte byteValueLow = (byte)(Value&0xff);
            byte byteValueHigh = (byte)((Value >> 8) & 0xff);
            
            bRet = cmd._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, nPara, byteValueHigh, byteValueLow}, OutPara_List);

            if (bRet)
            {
                List<Prop_Text> ListText = new List<Prop_Text>();

                Text = "";

                // Text is cleared on any successful write; TextValue only when the reply has at
                // least one entry.
                if (OutPara_List.Count >= 1)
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
            return bRet;
        }
        
        
        /// <summary>
        /// Writes through TcpPara08_W_2byte with the channel and slot-plus-one pair, parameter byte
        /// 0, a zero reserve byte and the two value bytes.
        /// </summary>
        private bool _dosaveslottcp()
        {
            
            //cmd08
            TCPParameterComand.TcpPara08_W_2byte cmd = new TCPParameterComand.TcpPara08_W_2byte();
            bool bRet = true;

            List<object> OutPara_List = new List<object>();

            int nSlotIndex = -1;
            int nChannel = -1;
            int nPara = 0;

            /// 获得模块索引
            nSlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            nChannel = (int)TDIInfo_List.Channel.Content;

            /// 获得参数值   
            byte byte_Reserv_1 = (byte)0;
            
            int Value = Convert.ToUInt16(TextValue);

            byte byteValueLow = (byte)(Value&0xff);
            byte byteValueHigh = (byte)((Value >> 8) & 0xff);

            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[2]{ (byte)nChannel, (byte)(nSlotIndex + 1) }, (byte)nPara, byte_Reserv_1, byteValueHigh, byteValueLow }, OutPara_List);

            // An empty reply is the case that clears both texts here; any reply entries leave
            // TextValue as entered.
            if (bRet)
            {
                if (OutPara_List.Count == 0)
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
            return bRet;
        }

        /// <summary>
        /// A value that parses always passes, because every UInt16 lies in 0..65535; bad text
        /// returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool bRet = false;
 
            UInt16 nVal;
            if (UInt16.TryParse(TextValue, out nVal) && nVal >= 0 && nVal <= 65535)
            {
                bRet = true;
            }
            else
            {
            }

            return bRet;
        }

        /// <summary>
        /// Nothing to do after an update; returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;


            return bRet;
        }

        
        
    }
}
