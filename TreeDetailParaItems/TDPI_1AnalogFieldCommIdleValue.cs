/*
 * Reads and writes one 16-bit parameter of a module channel on the slot master and slot mslave
 * paths, using AddCommand.Cmd2_117 to read and Cmd2_118 to write, both with parameter number 1.
 * The slot index and channel come from TDIInfo_List on each call. The value read is shown in Text,
 * while TextValue holds the number a user enters. A save first runs _checkinput and sends only if
 * that text parses as a UInt16. The master and mslave overrides return false, and the TCP update
 * and master-TCP save overrides pass ret through without sending anything.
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
    /// Each override takes the result of earlier steps as ret and returns the new result; when ret
    /// arrives false, the slot overrides skip all device traffic and hand false back.
    /// </summary>
    public class TDPI_1AnalogFieldCommIdleValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch1:Analog Field Comm Idle Value";
            }
        }

        /// <summary>
        /// Ignores ret and returns false, so a master update through this item always reports
        /// failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            bool bRet = false;
            
            // this para is not support for master!
            bRet = false;
            
            return bRet;
        }
        
        /// <summary>
        /// Reads from the device only when earlier steps succeeded; the read's result then replaces
        /// ret.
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
        /// Returns ret unchanged, so a true result here does not mean anything was read; Text keeps
        /// whatever it held.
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
        
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // The check comes first so that Convert.ToUInt16 in _dosaveslot only sees text
                // that already parses; bad text then yields false instead of an exception there.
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
        /// Runs the input check and returns its result, but no command is sent on this path, so
        /// true means only that TextValue parsed.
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
        
        /// <summary>
        /// Uses the same read as the slot master path; both slot roles reach the device the same
        /// way.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Clears Text and TextValue first, so a failed or short read leaves no stale value on
        /// screen; returns false only when the command itself fails.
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

            int nPara = 1;

            
            // Arguments are channel, slot index and parameter number 1, in that order; the reply
            // is read back from OutPara_List.
            bRet = cmd._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, nPara}, OutPara_List);

            if (bRet)
            {
                List<Prop_Text> ListText = new List<Prop_Text>();
                
                Text = "";
                
                // A reply of fewer than three entries shows "--", yet the method still returns
                // true.
                if (OutPara_List.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // Entries 1 and 2 are the high and low byte and entry 0 is not used; for
                    // example 0x01 and 0x2C give 256 + 44 = 300, shown as "300". Each entry must
                    // hold a boxed byte, because the cast unboxes and throws on any other type.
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
        /// Reads the value with TcpPara08_R_2byte instead of the AddCommand read, taking the high
        /// byte from entry 0 and the low byte from entry 1.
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
            
            // Two zero reserve bytes follow the address pair in the argument list.
            byte byte_Reserv_1 = (byte)0;

            byte byte_Reserv_2 = (byte)0;

            // The address is a two-byte array of the channel and the slot index plus one.
            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[2]{ (byte)nChannel, (byte)(nSlotIndex + 1) }, byte_Reserv_1, byte_Reserv_2  }, OutPara_List);

            if (bRet)
            {
                // With fewer than two reply entries, Text stays empty while the method still
                // returns the command's success.
                if (OutPara_List.Count > 1)
                {
                    Value = ((byte)OutPara_List[0] << 8) + (byte)OutPara_List[1];
 
                    Text = Value.ToString();
                }
                
                
            }
            return bRet;
        }
        

        /// <summary>
        /// Writes TextValue with Cmd2_118 as a big-endian byte pair after channel, slot index and
        /// parameter number 1. It relies on _checkinput having passed, because Convert.ToUInt16
        /// throws on text that does not parse.
        /// </summary>
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_118 cmd = new AddCommand.Cmd2_118();
            bool bRet = true;

            List<object> OutPara_List = new List<object>();

            int nSlotIndex = -1;
            int nChannel = -1;

            int nPara = 1;

            /// 获得模块索引
            nSlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            nChannel = (int)TDIInfo_List.Channel.Content;
            
            /// 获得参数值

            int Value = Convert.ToUInt16(TextValue);

            // For 300 the low byte is 0x2C and the high byte 0x01; the high byte is sent first.
            byte byteValueLow = (byte)(Value&0xff);
            byte byteValueHigh = (byte)((Value >> 8) & 0xff);
            
            bRet = cmd._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, nPara, byteValueHigh, byteValueLow}, OutPara_List);

            if (bRet)
            {
                List<Prop_Text> ListText = new List<Prop_Text>();

                Text = "";

                // Text is cleared after any successful write, but TextValue only when the reply
                // has at least one entry; an empty reply or a failed command leaves the entered
                // text in place.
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
        /// Writes the value with TcpPara08_W_2byte: the channel and slot-plus-one pair, parameter
        /// byte 0, a zero reserve byte, then high and low byte.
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

            if (bRet)
            {
                // Success is read the other way round from _dosaveslot here: an empty reply clears
                // Text and TextValue, while a reply with entries keeps TextValue.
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
        /// Returns false when the text does not parse as a 16-bit unsigned value.
        /// </summary>
        private bool _checkinput()
        {
            bool bRet = false;
 
            UInt16 nVal;
            // TryParse rejects null or empty text, negative numbers such as "-5" and anything
            // above 65535, such as "70000".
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
        /// Has no post-update work and always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;


            return bRet;
        }

        

        
    }
}
