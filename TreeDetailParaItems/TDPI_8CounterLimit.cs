using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// ch8 计数器限制值
    /// </summary>
    public class TDPI_8CounterLimit : TreeDetailParaItem
    {
        /// <summary>
        /// Page for the 16-bit counter limit of sub-channel 8. The serial and TCP save paths check
        /// the range 1 to 65000 first.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch8:Counter Limit Value(1k-65000k)"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslot();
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
                ret = this._doupdateslottcp();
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
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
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
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslottcp();
                }
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// The serial read uses Cmd2_84 with sub-channel 8. The value is big-endian in items 1 and
        /// 2, and item 0 is not used.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_84 cmd = new AddCommand.Cmd2_84();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;
            int ch_no = 8;
            ret = cmd._DoCmd(ret, new List<object> { channel, group_index, ch_no }, ret_data);
            if (ret)
            {
                List<Props.Prop_Text> ret_list = new List<Props.Prop_Text>();
                Text = "";
                if (ret_data.Count >= 3)
                {

                    // Example: 0x00 and 0x64 give 100.
                    int ret_int = (byte)ret_data[1] << 8 | (byte)ret_data[2];

                    Text = ret_int.ToString();
                }
                else
                {
                    // "--" marks a successful but short reply; an empty Text marks a failed read.
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }


            return ret;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // The TCP read of this limit uses TcpPara08_R_2byte, with the value bytes starting at
            // index 0.
            TCPParameterComand.TcpPara08_R_2byte cmd = new TCPParameterComand.TcpPara08_R_2byte();
            bool ret = true;
            List<object> ret_data = new List<object>();

            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;
            byte ch_no = 0x08;
            byte cmd_type = 0x00;
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel , (byte)(group_index + 1) } ,ch_no , cmd_type  }, ret_data);

            if (ret)
            {
                if (ret_data.Count >= 2)
                {
                    int ret_int = ((byte)ret_data[0]) << 8 | (byte)ret_data[1];

                    Text = ret_int.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_79 cmd = new AddCommand.Cmd2_79();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;
            int ch_no = 8;

            // Convert.ToUInt16 throws on empty text, non-digits, or values above 65535.
            int Limit_VALUE = Convert.ToUInt16(this.TextValue);
            byte Limit_l = (byte)(Limit_VALUE & 0xFF);
            // High byte first. Example: 65000 = 0xFDE8 gives Limit_h 0xFD and Limit_l 0xE8.
            byte Limit_h = (byte)((Limit_VALUE & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object> { channel, group_index, ch_no, Limit_h,Limit_l }, ret_data);
            if (ret)
            {
                List<Props.Prop_Text> ret_list = new List<Props.Prop_Text>();
                Text = "";
                // Any reply item clears the entry box; an empty reply keeps it for another try.
                if (ret_data.Count >= 1)
                {


                    TextValue = "";
                }
                else
                {
                    TextValue = this.TextValue;
                }
            }
            else
            {
                TextValue = this.TextValue;
            }
            return ret;
        }
        private bool _dosaveslottcp()
        {
            TCPParameterComand.TcpPara08_W_2byte cmd = new TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;

            byte ch_no = 0x08;
            byte cmd_type = 0x00;

            // The caller has already checked the range 1 to 65000.
            int Limit_VALUE = Convert.ToUInt16(this.TextValue);
            byte Limit_l = (byte)(Limit_VALUE & 0xFF);
            byte Limit_h = (byte)((Limit_VALUE & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel , (byte)(group_index + 1) } , (byte)ch_no , (byte)cmd_type  , (byte)Limit_h ,  (byte)Limit_l}, ret_data);

            if (ret)
            {
                // An empty TCP reply is taken as success and clears both Text and the entry box.
                if (ret_data.Count == 0)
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
        /// Accepts 1 to 65000. Empty or non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            int __4byte_int;

            if (int.TryParse(this.TextValue, out __4byte_int) && __4byte_int >= 1 && __4byte_int <= 65000)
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
