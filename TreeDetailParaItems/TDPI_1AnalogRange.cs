/*
 * Shows and sets a channel's signal range as one of eight choices, from -10..+10V to 4..20mA, on a
 * module slot. An update fills Itemm with the eight labels, reads the current code with
 * AddCommand.Cmd2_37 and shows its label in Text. A save reads with Cmd2_37 again, keeps the first
 * two reply bytes, and sends them with the index from Item_Selected through Cmd2_107. Only the
 * slot master and slot mslave overrides talk to the device; the master and mslave ones return
 * false, and the TCP ones pass ret on without sending.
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
    /// Item_Selected at -1 means no range has been picked; both an update and a confirmed save set
    /// it there.
    /// </summary>
    public class TDPI_1AnalogRange : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch1:Analog Range";
            }
        }

        /// <summary>
        /// Fails on every call, whatever ret is.
        /// </summary>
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
        /// No text check comes before the save, since the value is the list index in Item_Selected.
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
        /// Both nested checks are empty, so this returns ret without sending.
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
        /// The order of Itemm is the code mapping: index 0 is -10..+10V and index 7 is 4..20mA.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            
            Itemm = new List<string>();
            
            
            Itemm.Add("-10..+10V");

            Itemm.Add("-5..+5V");

            Itemm.Add("-20..+20mA");

            Itemm.Add("0..10V");

            Itemm.Add("0..5V");
            
            Itemm.Add("1..5V");

            Itemm.Add("0..20mA");
            
            Itemm.Add("4..20mA");

            Text = "";
            // Reset before the read, and every branch below keeps it at -1.
            Item_Selected = -1;


            AddCommand.Cmd2_37 cmd = new AddCommand.Cmd2_37();
            
            bool bRet = true;

            List<object> OutPara_List = new List<object>();

            int nSlotIndex = -1;

            /// 获得模块索引
            nSlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            int nChannel = (int)TDIInfo_List.Channel.Content;

            int nPara = 1;

            
            // Channel, slot index and parameter 1 are the read arguments.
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
                    // The code is reply entry 2; a code of 5 shows "1..5V".
                    int nIndex = (int)(byte)OutPara_List[2];
                    
                    // The literal 7 is the last index of the eight-entry list, so adding or
                    // removing a label means changing this bound to match. Codes above 7 give "--"
                    // and a false return.
                    if (nIndex >= 0 && nIndex <= 7)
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
        /// Shows a raw two-byte number from TcpPara08_R_2byte, with the high byte in entry 0,
        /// instead of a range label.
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
        /// Saves the selected range after reading the current setting, so that entries 0 and 1 of
        /// the read reply can be sent back around the new code.
        /// </summary>
        private bool _dosaveslot()
        {   
            
            AddCommand.Cmd2_37 cmd = new AddCommand.Cmd2_37();
            AddCommand.Cmd2_107 cmdSave = new AddCommand.Cmd2_107();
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

            int nItemSelect = Item_Selected;

            // If nothing is selected, no code is sent to the device.
            if (nItemSelect < 0)
            {
                return false;
            }

            // Index 7 (4..20mA) becomes code byte 7.
            byteValue = (byte)(nItemSelect);
            
            

            bRet = cmd._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, nPara}, OutPara_List);

            if (bRet)
            {
                if (OutPara_List.Count >= 3)
                {
                    byte byt0 = (byte)OutPara_List[0];
                    byte byt1 = (byte)OutPara_List[1];
                    byte byt2 = byteValue;
                    
                    OutPara_List = new List<object>();
                    
                    OutPara_List.Clear();
                    
                    // Save arguments are channel, slot index, read entry 0 as int, read entry 1
                    // and the new code. With a read reply of [1, 0, 3] and index 7 chosen, this
                    // sends channel, slot index, 1, 0, 7.
                    bRet = cmdSave._DoCmd(bRet, new List<object>() { nChannel, nSlotIndex, (int)byt0, byt1, byt2 }, OutPara_List);

                    if (bRet)
                    {
                        // Only a non-empty save reply clears Text and the selection; an empty
                        // reply keeps both but still returns true.
                        if (OutPara_List.Count >= 1)
                        {
                            Text = "";

                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A read reply that is too short means no write, "--" in Text and a true
                    // return.
                    Text = "--";

                    Item_Selected = Item_Selected;
                }
                
                
            }
            else
            {
                // A failed read returns false and keeps the selection for another attempt.
                Text = "--";

                Item_Selected = Item_Selected;
            }
            return bRet;
        }
        
        
        /// <summary>
        /// Converts TextValue as base 10 and sends it high byte first with TcpPara08_W_2byte, after
        /// the channel and slot-plus-one pair, parameter byte 0 and a zero reserve byte.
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
            byte byteValueHigh = (byte)((val & 0xff00)>>8);
            
            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[2]{ (byte)nChannel, (byte)(nSlotIndex + 1) }, (byte)nPara, byte_Reserv_1, byteValueHigh,byteValueLow }, OutPara_List);

            if (bRet)
            {
                // Success with an empty reply clears Text and TextValue; a reply with entries
                // keeps TextValue.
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
        /// Range is 1 to 65000 inclusive, so "1" passes and "65001" fails; non-numeric text throws
        /// from Convert.ToInt32 rather than returning false.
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
        /// No work after an update; always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;


            return bRet;
        }

        

        
    }
}
