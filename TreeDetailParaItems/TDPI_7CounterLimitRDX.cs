/*
 * Reads and writes a 16-bit limit for sub-channel 7 of the channel and slot taken from
 * TDIInfo_List. The serial slot paths read with Cmd2_84 and write with Cmd2_79, and the TCP MSlave
 * path uses the TcpPara02 read and write classes. Both paths send the value high byte first. Every
 * save runs _checkinput before any device call. Text shows the decimal value read back, and
 * TextValue holds the user's entry, which is cleared once a write is accepted.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 计数器限制值
    /// </summary>
    public class TDPI_7CounterLimitRDX : TreeDetailParaItem
    {
        /// <summary>
        /// Page for the 16-bit counter limit of sub-channel 7. The serial and TCP save paths check the
        /// range 1 to 65000 first.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch7:Counter Limit Value(1k-65000k)"; }
        }

        /// <summary>
        /// Master and MSlave level reads and saves return false whatever ret holds, with no device
        /// traffic.
        /// </summary>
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

        /// <summary>
        /// Returns ret unchanged; no read is sent on this path, and _saveSlotMasterTCP does the
        /// same for saves.
        /// </summary>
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

        /// <summary>
        /// The TCP save also runs _checkinput first, so _dosaveslottcp converts text already known
        /// to lie in 1 to 65000.
        /// </summary>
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
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            AddCommand.Cmd2_84 cmd = new AddCommand.Cmd2_84();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;
            int ch_no = 7;
            ret = cmd._DoCmd(ret, new List<object> { channel, group_index, ch_no }, ret_data);
            if (ret)
            {
                List<Props.Prop_Text> ret_list = new List<Props.Prop_Text>();
                Text = "";
                // A reply with fewer than three items shows "--" while ret stays true.
                if (ret_data.Count >= 3)
                {

                    // Reply item 0 is not used. Items 1 and 2 are the high and low bytes; for
                    // example, 0x03 and 0xE8 give 1000.
                    int ret_int = (byte)ret_data[1] << 8 | (byte)ret_data[2];

                    Text = ret_int.ToString();
                }
                else
                {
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
            TCPParameterComand.TcpPara02_R_2byte cmd = new TCPParameterComand.TcpPara02_R_2byte();
            bool ret = true;
            List<object> ret_data = new List<object>();

            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;
            byte ch_no = 0x07;
            byte cmd_type = 0x00;
            // The slot goes out one-based as group_index + 1, and sub-channel 7 is sent as a byte.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel , (byte)(group_index + 1) } ,ch_no , cmd_type  }, ret_data);

            if (ret)
            {
                if (ret_data.Count >= 2)
                {
                    // The TCP reply has no leading item, so bytes 0 and 1 hold the value, high
                    // byte first.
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
            int ch_no = 7;

            // ToUInt16 would throw on text outside 0 to 65535, but every value _checkinput accepts
            // fits.
            int Limit_VALUE = Convert.ToUInt16(this.TextValue);
            // For example, 65000 is 0xFDE8, giving Limit_h 0xFD and Limit_l 0xE8.
            byte Limit_l = (byte)(Limit_VALUE & 0xFF);
            byte Limit_h = (byte)((Limit_VALUE & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object> { channel, group_index, ch_no, Limit_h,Limit_l }, ret_data);
            if (ret)
            {
                List<Props.Prop_Text> ret_list = new List<Props.Prop_Text>();
                Text = "";
                // On the serial path, a reply with at least one item clears TextValue, and an
                // empty reply keeps the entry.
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
            TCPParameterComand.TcpPara02_W_2byte cmd = new TCPParameterComand.TcpPara02_W_2byte();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;

            byte ch_no = 0x07;
            byte cmd_type = 0x00;

            // The caller has already checked the range 1 to 65000.
            int Limit_VALUE = Convert.ToUInt16(this.TextValue);
            byte Limit_l = (byte)(Limit_VALUE & 0xFF);
            byte Limit_h = (byte)((Limit_VALUE & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel , (byte)(group_index + 1) } , (byte)ch_no , (byte)cmd_type  , (byte)Limit_h ,  (byte)Limit_l}, ret_data);

            if (ret)
            {
                // On TCP, an empty reply is what counts as accepted, and it clears both Text and
                // TextValue.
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

            // For example, "12000" passes, while "0", "65001" and text with non-digit characters
            // fail.
            if (int.TryParse(this.TextValue, out __4byte_int) && __4byte_int >= 1 && __4byte_int <= 65000)
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }
        /// <summary>
        /// No post-processing is done; this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
