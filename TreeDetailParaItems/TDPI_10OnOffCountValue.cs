/*
 * Shows a four-byte ON/OFF counter held as parameter 10 of a slot and lets the user reset it.
 * Serial slot updates read it with Cmd2_80 and TCP slave updates read it with TcpPara09_R_4byte.
 * Both join four bytes, most significant first, into a decimal number in Text. Saves ignore the
 * typed text and write zero: four zero bytes through Cmd2_76 over serial, or one zero byte through
 * TcpPara0A_W_1byte over TCP. Non-slot paths return false, and TCP master slot paths pass the flag
 * through without touching the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_10OnOffCountValue : TreeDetailParaItem
    {
        //====COLLECTION NAME====
        //====COLLECTION NAME====
        public override string Collection_Name
        {
            get { return "Ch10:ON/OFF Counter Value"; }
        }
        //=======================
        #region UPDATE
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
        #endregion
        #region SAVE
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
            // No input check runs first, since the value written does not come from TextValue.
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
        #endregion
        #region U/S
        private bool _doupdateslot()
        {
            // Cleared first so that a failed read shows nothing instead of an old count.
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_80 _Command = new AddCommand.Cmd2_80(); //LC8 input
            bool TcpRet = true;
            List<object> VGetList = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VParaIndex = 10;
            // Parameter index 10 goes as the third argument after channel and slot.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, VParaIndex }, VGetList);
            if (TcpRet)     //645=>GetList:len,rel1,rel2,rel3,rel4
            {
                // Items 1 to 4 of the reply are joined most significant first, so
                // 0x00,0x00,0x01,0x2C gives 300; fewer than five items shows "--".
                Text = ""; if (!(VGetList.Count < 5)) { int temp = ((byte)VGetList[1] << 24) + ((byte)VGetList[2] << 16) + ((byte)VGetList[3] << 8) + (byte)VGetList[4]; Text = temp.ToString(); } else
                { Text = "--"; }
            }
            else { Text = ""; }
            return TcpRet;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TCPParameterComand.TcpPara09_R_4byte _Command = new TCPParameterComand.TcpPara09_R_4byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte VParaIndex = (byte)10;
            byte subindex = (byte)0;// output
            // The slot goes one-based in the address, followed by parameter index 10 and subindex
            // 0.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, VParaIndex, subindex }, VCommandBack);
            if (TcpRet)
            {
                if (!(VCommandBack.Count < 4))
                {
                    // Here the count starts at item 0 with no leading item, so 0x00,0x00,0x03,0xE8
                    // gives 1000; fewer than four items leaves Text empty.
                    int temp = ((byte)VCommandBack[0] << 24) + ((byte)VCommandBack[1] << 16) + ((byte)VCommandBack[2] << 8) + (byte)VCommandBack[3];
                    Text = temp.ToString();
                }
            }
            return TcpRet;
        }
        #endregion
        #region SAVE
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_76 _Command = new AddCommand.Cmd2_76();
            bool TcpRet = true;
            List<object> VSaveList = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VParaIndex = 10;
            // Writes zero to parameter 10 as four bytes, whatever TextValue holds.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, VParaIndex, (byte)0, (byte)0, (byte)0, (byte)0 }, VSaveList);
            if (TcpRet)
            {
                //645=>Save NO back
                Text = "";
                // After a successful command Text is cleared, and TextValue is cleared only when
                // the reply holds at least one item.
                if (!(VSaveList.Count < 1)) { TextValue = ""; } else  //Save is OK
                { TextValue = TextValue; }//Send back
            }
            else { TextValue = TextValue; }
            return TcpRet;
        }
        private bool _dosaveslottcp()
        {
            // Cleared before the write, so it stays empty even if the command fails.
            TextValue = "";//Only can save 0
            TCPParameterComand.TcpPara0A_W_1byte _Command = new TCPParameterComand.TcpPara0A_W_1byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            int VPara = 10;
            {
                byte subindex = (byte)0;// output
                // Sends one zero byte after parameter 10 and subindex 0.
                TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, (byte)VPara, subindex, (byte)0 }, VCommandBack);
            }
            if (TcpRet)
            {
                // An empty reply clears Text; otherwise Text keeps its value.
                if (VCommandBack.Count == 0) { Text = ""; } else { Text = Text; }
            }
            else { Text = Text; }
            return TcpRet;
        }
        #endregion

        //---OTHERS---
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
        //---OTHERS---
    }
}
