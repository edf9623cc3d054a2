/*
 * Reads the short-circuit detection flag of eight output entries of a slot and shows the flags as
 * one hex byte, with bit n for entry n. Serial slot updates gather bit 6 of each entry through
 * Cmd2_81. The TCP slave update reads the byte whole with TcpPara0D_R_1byte, using a one-based
 * slot. The value is read-only here: save paths send no command, non-slot and master slot saves
 * return false, and the slave slot save passes the flag through.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7ShortCircuitDetectionOutput : TreeDetailParaItem
    {
        //====COLLECTION NAME====
        public override string Collection_Name
        {
            get { return "Ch 7-0:Short Circuit Detection(OUTPUT)"; }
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
            // A true flag passes through unchanged, so the TCP master slot update reports success
            // without reading.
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
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            // Returns the incoming flag without writing, so a slave slot save succeeds and changes
            // nothing on the device.
            return ret;
        }
        #endregion
        #region U/S
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        private bool _doupdateslot()
        {
            Text = "";
            AddCommand.Cmd2_81 _Command = new AddCommand.Cmd2_81(); //input 
            bool TcpRet = true;
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> StateBits = new List<int>(); StateBits.Clear();
            // Passes 0 to 7 as the third argument and stops reading after the first failure.
            for (int num = 0; num < 8; num++)
            {
                if (TcpRet)
                {
                    List<object> VGetList = new List<object>(); VGetList.Clear();
                    TcpRet = _Command._DoCmd(TcpRet, new List<object>() { VChannel, VSlot, num }, VGetList);
                    if (TcpRet)
                    {
                        // Bit 6 of the second returned item, shifted down to 0 or 1, is this
                        // entry's flag.
                        if (!(VGetList.Count < 3)) { StateBits.Add(((((byte)VGetList[1] & Convert.ToByte("01000000", 2)) >> 6))); }
                    }
                }
            }
            if (TcpRet)
            {
                Text = "";
                // A short reply from any entry leaves fewer than eight flags, which shows as "--".
                if (!(StateBits.Count < 8))
                {
                    // Flags [0,1,0,0,0,0,0,1] sum to 2 + 128 = 130, shown as 0x82.
                    byte result = (byte)(StateBits[0] +
                                        (StateBits[1] << 1) +
                                        (StateBits[2] << 2) +
                                        (StateBits[3] << 3) +
                                        (StateBits[4] << 4) +
                                        (StateBits[5] << 5) +
                                        (StateBits[6] << 6) +
                                        (StateBits[7] << 7));
                    Text = "0x" + result.ToString("X2");
                }
                else { Text = "--"; }
            }
            else { Text = ""; }
            return TcpRet;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TCPParameterComand.TcpPara0D_R_1byte _Command = new TCPParameterComand.TcpPara0D_R_1byte();
            bool TcpRet = true;
            List<object> VCommandBack = new List<object>();
            int VChannel = (int)TDIInfo_List.Channel.Content;
            int VSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte subindex = (byte)0;// output
            byte m_cmdcode = (byte)0;// R
            // Slot index 0 is sent as 1 in the two-byte address; subindex and command code are
            // both 0.
            TcpRet = _Command._DoCmd(TcpRet, new List<object>() { new byte[] { (byte)VChannel, (byte)(VSlot + 1) }, subindex, m_cmdcode }, VCommandBack);
            if (TcpRet)
            {
                // An empty reply leaves Text empty.
                if (!(VCommandBack.Count < 1))
                {
                    byte temp = (byte)VCommandBack[0];
                    Text = "0x" + temp.ToString("X2");
                }
            }
            return TcpRet;
        }
        #endregion
        #region SAVE
        private bool _dosaveslot()
        {
            // Sends nothing and reports success.
            bool TcpRet = true;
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
