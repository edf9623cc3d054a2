using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Update time read and written only in the remote-slave modes, over serial with Cmd2_87/88 or
    /// over TCP.
    /// </summary>
    public class TDPI_UnitADUpdateTime : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:AD Update Time"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }


        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }


        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveremote();
                }
            }
            return ret;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }

        
        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveremotetcp();
                }
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        private bool _doupdateremote()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_87 cmd2_87 = new Quabelix.AddCommand.Cmd2_87();
            bool ret = true;
            int key_ch = (int)TDIInfo_List.Channel.Content;
            int key_bank = 0;
            // The serial read sends no slot, only channel, bank and rw 100.
            byte rw = 100;
            List<object> str = new List<object>();
            ret = cmd2_87._DoCmd(ret, new List<object>() { key_ch, key_bank, rw }, str);
            if (ret)
            {
                if (str.Count >= 3)
                {
                    // Bytes 1 and 2 of the reply form the value, high byte first, e.g. 0xEA and
                    // 0x60 give 60000.
                    int value = ((byte)str[1] << 8) + (byte)str[2];

                    Text = value.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }
        private bool _doupdateremotetcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara03_R_2byte cmd2_03 = new Quabelix.TCPParameterComand.TcpPara03_R_2byte();
            bool ret = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte rw1 = 254;
            byte rw2 = 0;
            List<object> str = new List<object>();
            // The TCP slot number is sent as is, without adding 1.
            ret = cmd2_03._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)slot }, rw1, rw2 }, str);
            if (ret)
            {
                // A reply shorter than two bytes leaves Text empty but still reports success.
                if (str.Count >= 2)
                {
                    int value = ((byte)str[0] << 8) + (byte)str[1];

                    Text = value.ToString();
                }
            }


            return ret;
        }

        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_88 cmd2_88 = new Quabelix.AddCommand.Cmd2_88();
            bool ret = true;
            int key_ch = (int)TDIInfo_List.Channel.Content;
            int key_bank = 0;
            byte rw = 100;
            // ToUInt16 throws above 65535; the check keeps the value at 60000 or below, so it fits
            // in two bytes.
            Int32 Value = Convert.ToUInt16(TextValue);
            Byte Value_L = (Byte)(Value & 0xFF);
            Byte Value_H = (Byte)((Value & 0xFF00) >> 8);
            List<object> str = new List<object>();
            // Sent high byte first, e.g. 60000 goes out as 0xEA then 0x60.
            ret = cmd2_88._DoCmd(ret, new List<object>() { key_ch, key_bank, rw, Value_H, Value_L }, str);
            if (ret && str.Count >= 1)
            {
                Text = "";
                TextValue = "";
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara03_W_2byte cmd2_03_1 = new Quabelix.TCPParameterComand.TcpPara03_W_2byte();
            bool ret = true;
            List<object> str = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte rw1 = 254;
            byte rw2 = 0;

            Int32 value = Convert.ToUInt16(TextValue);
            Byte Value_L = (Byte)(value & 0xFF);
            Byte Value_H = (Byte)((value & 0xFF00) >> 8);
            ret = cmd2_03_1._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)slot }, rw1, rw2, Value_H, Value_L }, str);
           
            // The reply is checked even when the command fails, so an empty reply clears the
            // display whatever ret is.
            if (str.Count == 0)
            {
                Text = "";
                TextValue = "";
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }
        private bool _checkinput()
        {
            bool ret = false;
            Int32 value;
            if (!Int32.TryParse(TextValue, out value))
            {
                return false;
            }

            // Accepted range is 0 to 60000 inclusive, which fits in an unsigned 16-bit value.
            if ((value >= 0) && (value <= 60000))
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }
   
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
