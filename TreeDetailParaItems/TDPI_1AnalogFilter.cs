/*
 * Presents a channel's averaging filter setting as one of four choices (None, 2AVG, 4AVG and 8AVG)
 * and writes a new choice back to the module slot. An update builds the Itemm choice list, reads
 * the current setting with AddCommand.Cmd2_109 and shows the matching entry in Text. A save takes
 * the index from Item_Selected, rereads the setting with Cmd2_109 to get the first two reply
 * bytes, and writes them back with the new index through Cmd2_110. Only the slot master and slot
 * mslave overrides reach the device; master and mslave return false, and the TCP overrides send
 * nothing.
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
    /// Text carries the displayed choice and Item_Selected the index chosen for saving, with -1
    /// meaning no choice.
    /// </summary>
    public class TDPI_1AnalogFilter : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch1:Analog Filter";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            bool bRet = false;
            
            // this para is not support for master!
            bRet = false;
            
            return bRet;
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
            bool bRet = false;
            
            // this para is not support for mslave!
            bRet = false;
            
            return bRet;
        }
        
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
        /// The save goes straight to _dosaveslot with no text check, since the value comes from
        /// Item_Selected rather than from typed text.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {

                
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
        /// Returns ret unchanged without sending anything.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            bool bRet = false;
            
            if (ret)
            {

                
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
        /// Rebuilds the four choices on every call, and their order is the code mapping: reply code
        /// 0 means None and 3 means 8AVG.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            
            Itemm = new List<string>();
            
            
            Itemm.Add("None");
            
            Itemm.Add("2AVG");

            Itemm.Add("4AVG");

            Itemm.Add("8AVG");

            Text = "";
            // Every branch of this method leaves Item_Selected at -1, so a save right after an
            // update sends nothing until a new choice is made.
            Item_Selected = -1;
            
            AddCommand.Cmd2_109 cmd = new AddCommand.Cmd2_109();
            bool bRet = true;

            List<object> OutPara_List = new List<object>();

            int nSlotIndex = -1;

            /// 获得模块索引
            nSlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            int nChannel = (int)TDIInfo_List.Channel.Content;

            int nPara = 1;

            
            // Reads with channel, slot index and parameter 1.
            bRet = cmd._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, nPara}, OutPara_List);

            if (bRet)
            {
                List<Prop_Text> ListText = new List<Prop_Text>();
                
                Text = "";
                
                if (OutPara_List.Count < 3)
                {
                    Text = "--";

                    Item_Selected = -1;
                }
                else
                {
                    // The third reply entry is the index; for example, an entry 2 of value 2 shows
                    // "4AVG". An index of 4 or more sets Text to "--" and returns false even
                    // though the command succeeded.
                    int nIndex = (int)(byte)OutPara_List[2];
                    
                    if (nIndex >= 0 && nIndex < Itemm.Count)
                    {
                        Text = Itemm[nIndex];

                        Item_Selected = -1;
                    }
                    else
                    {
                        bRet = false;
                        Text = "--";

                        Item_Selected = -1;
                    }
                }
                
                
            }
            else
            {
                Text = "--";

                Item_Selected = -1;
            }
            return bRet;
        }
        
        /// <summary>
        /// Reads a two-byte value over TcpPara08_R_2byte for the channel and slot index plus one,
        /// and puts the number, not a choice name, into Text; Itemm is not used.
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
                if (OutPara_List.Count > 1)
                {
                    Value = ((byte)OutPara_List[0] << 8) + (byte)OutPara_List[1];
 
                    Text = Value.ToString();
                }
                
                
            }
            return bRet;
        }


        /// <summary>
        /// Writes by read-modify-write: Cmd2_109 supplies entries 0 and 1, which are resent
        /// unchanged with the selected index as the third byte through Cmd2_110.
        /// </summary>
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_109 cmd = new AddCommand.Cmd2_109();
            AddCommand.Cmd2_110 cmdSave = new AddCommand.Cmd2_110();
            
            
            bool bRet = true;

            List<object> OutPara_List = new List<object>();

            int nSlotIndex = -1;
            int nChannel = -1;

            int nPara = 1;

            /// 获得模块索引
            nSlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            nChannel = (int)TDIInfo_List.Channel.Content;
            
            /// 获得参数值

            byte byteValue = 0;

            // Item_Selected is the position in Itemm, so it is also the code byte written below.
            int nItemSelect = Item_Selected;

            // With no choice made, Item_Selected is -1 and nothing is sent.
            if (nItemSelect < 0)
            {
                return false;
            }

            byteValue = (byte)(nItemSelect);
            
            

            // The read must succeed and return three entries before any write is attempted.
            bRet = cmd._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, nPara}, OutPara_List);

            if (bRet)
            {
                if (OutPara_List.Count >= 3)
                {
                    // For example, a read reply of [1, 0, 0] with 2AVG chosen (index 1) sends
                    // channel, slot index, 1, 0, 1.
                    byte byt0 = (byte)OutPara_List[0];
                    byte byt1 = (byte)OutPara_List[1];
                    byte byt2 = byteValue;
                    
                    // A fresh list receives the save reply, so entries from the read reply are not
                    // counted as save output.
                    OutPara_List = new List<object>();
                    
                    OutPara_List.Clear();
                    
                    bRet = cmdSave._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, (int)byt0, byt1, byt2 }, OutPara_List);

                    if (bRet)
                    {
                        // Only a save reply with at least one entry clears Text and resets
                        // Item_Selected; an empty one leaves both and still returns true.
                        if (OutPara_List.Count >= 1)
                        {
                            Text = "";

                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply skips the write, shows "--" and keeps the selection, but
                    // returns true.
                    Text = "--";

                    Item_Selected = Item_Selected;
                }
                
                
            }
            else
            {
                // A failed read returns false and keeps the selection.
                Text = "--";

                Item_Selected = Item_Selected;
            }
            return bRet;
        }
        
        
        /// <summary>
        /// Parses TextValue as base 10 and writes it through TcpPara08_W_2byte after the channel
        /// and slot-plus-one pair, parameter byte 0 and a zero reserve byte.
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
            
            UInt16 val = Convert.ToUInt16(TextValue,10);
            
            byte byteValueLow = (byte)(val & 0xff);
            // Example: 1000 gives low 0xE8 and high (0x0300 >> 8) = 0x03, and the high byte is
            // sent first.
            byte byteValueHigh = (byte)((val & 0xff00)>>8);
            
            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[2]{ (byte)nChannel, (byte)(nSlotIndex + 1) }, (byte)nPara, byte_Reserv_1, byteValueHigh,byteValueLow }, OutPara_List);

            if (bRet)
            {
                // An empty reply on success clears both texts; a reply with entries keeps
                // TextValue.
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
        /// Accepts 1 to 65000 inclusive: "0" fails and "65000" passes. Convert.ToInt32 throws on
        /// non-numeric text instead of returning false, and returns 0 for null, which then fails
        /// the range.
        /// </summary>
        private bool _checkinput()
        {
            bool bRet = false;

            int nValue = Convert.ToInt32(TextValue);
            if (nValue >= 1 && nValue <= 65000)
            {
                bRet = true;
            }
            else
            {
            }

            return bRet;
        }

        /// <summary>
        /// No follow-up after an update; always true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;


            return bRet;
        }

        

        
    }
}
