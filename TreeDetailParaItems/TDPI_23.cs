using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Parameter page for the channel 23 counter limit. It uses the same layout as the channel 22
    /// limit page, but reads and writes over TCP through TcpPara08 instead of TcpPara02.
    /// </summary>
    public class TDPI_23CounterLimit : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch23:Counter Limit Value(1k-65000k)"; }
        }

        protected override bool _updateMaster(bool ret)
        {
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
            if (ret)
            {
                // A false range check stops the save, and the typed text is kept.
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
            this.Text = "";
            this.TextValue = "";
            Cmd2_84 cmd2_84 = new Cmd2_84();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 23;
            ret = cmd2_84._DoCmd(ret, new List<object> { ch, slot_index, command }, readdatas);

            if (ret)
            {
                this.Text = "";
                // The reply carries a leading byte and then a big-endian 16-bit limit; for example
                // 0x00, 0x01 gives 1.
                if (readdatas.Count >= 3)
                {
                    int limitvalue = ((byte)readdatas[1] << 8) + (byte)readdatas[2];
                    this.Text = (limitvalue).ToString();
                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara08_R_2byte tcpPara08_R_2byte = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte command = 23;
            byte sub_command = 0;

            // The slot number is sent one-based over TCP.
            ret = tcpPara08_R_2byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, command, sub_command }, readdatas);

            if (ret)
            {
                if (readdatas.Count >= 2)
                {
                    int limitvalue = ((byte)readdatas[0] << 8) + (byte)readdatas[1];
                    this.Text = (limitvalue).ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_79 cmd2_79 = new Cmd2_79();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 23;
            // This throws unless the text is a decimal from 0 to 65535, and the slot save only
            // calls it after the 1 to 65000 check.
            int inputvalue = Convert.ToUInt16(this.TextValue);
            byte low_value = (byte)(inputvalue & 0xff);
            byte high_value = (byte)((inputvalue & 0xff00) >> 8);
            ret = cmd2_79._DoCmd(ret, new List<object> { ch, slot_index, command, high_value, low_value }, readdatas);

            if (ret)
            {
                this.Text = "";
                if (readdatas.Count >= 1)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }

            return ret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte tcpPara08_W_2byte = new TcpPara08_W_2byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            int command = 23;
            byte sub_command = 0;
            // The caller has run the 1 to 65000 check before this is reached.
            int inputvalue = Convert.ToUInt16(this.TextValue);
            byte low_value = (byte)(inputvalue & 0xff);
            byte high_value = (byte)((inputvalue & 0xff00) >> 8);
           
            ret = tcpPara08_W_2byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, (byte)command, sub_command, high_value, low_value }, readdatas);

            if (ret)
            {
                // Fields are cleared only on an empty reply. Any returned bytes keep the input.
                if (readdatas.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return ret;
        }

        /// <summary>
        /// Valid limits are 1 to 65000 inclusive, matching the range in the page label.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int value;
            if (int.TryParse(this.TextValue, out value) && value >= 1 && value <= 65000)
            {
                ret = true;
            }
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }


    /// <summary>
    /// A second channel 23 limit page. It is identical to TDPI_23CounterLimit except that TCP uses
    /// TcpPara02, as the channel 22 limit page does.
    /// </summary>
    public class TDPI_23CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch23:Counter Limit Value(1k-65000k)"; }
        }

        protected override bool _updateMaster(bool ret)
        {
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
            this.Text = "";
            this.TextValue = "";
            Cmd2_84 cmd2_84 = new Cmd2_84();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 23;
            ret = cmd2_84._DoCmd(ret, new List<object> { ch, slot_index, command }, readdatas);

            if (ret)
            {
                this.Text = "";
                if (readdatas.Count >= 3)
                {
                    // Index 0 of the slot reply is skipped. For example, bytes 1 and 2 of 0x27,
                    // 0x10 give 10000.
                    int limitvalue = ((byte)readdatas[1] << 8) + (byte)readdatas[2];
                    this.Text = (limitvalue).ToString();
                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara02_R_2byte tcpPara02_R_2byte = new TcpPara02_R_2byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte command = 23;
            byte sub_command = 0;

            ret = tcpPara02_R_2byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, command, sub_command }, readdatas);

            if (ret)
            {
                if (readdatas.Count >= 2)
                {
                    // The TCP reply has no leading byte, so the limit is read from indices 0 and
                    // 1.
                    int limitvalue = ((byte)readdatas[0] << 8) + (byte)readdatas[1];
                    this.Text = (limitvalue).ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_79 cmd2_79 = new Cmd2_79();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 23;
            int inputvalue = Convert.ToUInt16(this.TextValue);
            // Low byte first here, but it is sent after the high byte in the command list.
            byte low_value = (byte)(inputvalue & 0xff);
            byte high_value = (byte)((inputvalue & 0xff00) >> 8);
            ret = cmd2_79._DoCmd(ret, new List<object> { ch, slot_index, command, high_value, low_value }, readdatas);

            if (ret)
            {
                this.Text = "";
                if (readdatas.Count >= 1)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }

            return ret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte tcpPara02_W_2byte = new TcpPara02_W_2byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            int command = 23;
            byte sub_command = 0;
            // The caller has run the 1 to 65000 check before this is reached.
            int inputvalue = Convert.ToUInt16(this.TextValue);
            byte low_value = (byte)(inputvalue & 0xff);
            byte high_value = (byte)((inputvalue & 0xff00) >> 8);
           
            ret = tcpPara02_W_2byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, (byte)command, sub_command, high_value, low_value }, readdatas);

            if (ret)
            {
                if (readdatas.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return ret;
        }

        private bool _checkinput()
        {
            bool ret = false;
            // Non-numeric text also returns false.
            int value;
            if (int.TryParse(this.TextValue, out value) && value >= 1 && value <= 65000)
            {
                ret = true;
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
