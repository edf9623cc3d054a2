/*
 * Reads a 32-bit value for sub-channel 7 of the channel and slot taken from TDIInfo_List and shows
 * it as a decimal number in Text. The serial slot paths match TDPI_7OnOffCountValue: they read
 * with Cmd2_80 and save by sending four zero bytes with Cmd2_76. The TCP MSlave path reads with
 * TcpPara03_R_4byte and saves by sending one zero byte with TcpPara04_W. No save reads TextValue.
 */
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// void OnOff对比输入值
    /// </summary>
    public class TDPI_7OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch7:ON/OFF Counter Value"; }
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

        /// <summary>
        /// The save ignores TextValue, so no input check runs before _dosaveslot.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = this._dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._dosaveslot();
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
                ret = this._dosaveslottcp();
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
            AddCommand.Cmd2_80 cmd = new AddCommand.Cmd2_80();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;
            int ch_no = 7;
            ret = cmd._DoCmd(ret, new List<object> { channel, group_index, ch_no }, ret_data);
            if (ret)
            {
                Text = "";
                // The first reply item is skipped, and items 1 to 4 give the value high byte
                // first; for example, 00 01 00 00 gives 65536.
                if (ret_data.Count >= 5)
                {

                    // The value is held in a signed int, so a first byte of 0x80 or more is shown
                    // as a negative number.
                    int ret_int = (byte)ret_data[1] << 24 | (byte)ret_data[2] << 16 | (byte)ret_data[3] << 8 | (byte)ret_data[4];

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
            TCPParameterComand.TcpPara03_R_4byte cmd = new TCPParameterComand.TcpPara03_R_4byte();
            bool ret = true;
            List<object> ret_data = new List<object>();

            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;

            int ch_no = 0x07;
            byte cmd_type = 0x00;
            // The slot goes out one-based, so SlotIndex 0 is sent as 1.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel , (byte)(group_index + 1) } , (byte)ch_no , (byte)cmd_type  }, ret_data);

            if (ret)
            {
                if (ret_data.Count >= 4)
                {

                    // Unlike the serial reply, the TCP reply starts with the value, so bytes 0 to
                    // 3 are used.
                    int ret_int = ((byte)ret_data[0] << 24) | ((byte)ret_data[1] << 16) | ((byte)ret_data[2] << 8) | (byte)ret_data[3];
                    Text = ret_int.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_76 cmd = new AddCommand.Cmd2_76();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;
            int ch_no = 7;
            // Four zero bytes follow the sub-channel number, so the value written is 0 whatever
            // was entered.
            ret = cmd._DoCmd(ret, new List<object> { channel, group_index, ch_no ,(byte)0 , (byte)0 , (byte)0 , (byte)0 }, ret_data);
            if (ret)
            {
                Text = "";
                // A reply with at least one item clears TextValue, and an empty reply keeps it.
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
            // TextValue is cleared before the call, so it is empty afterwards even if the write
            // fails.
            this.TextValue = "";
            TCPParameterComand.TcpPara04_W cmd = new TCPParameterComand.TcpPara04_W();
            bool ret = true;
            List<object> ret_data = new List<object>();
            int channel = (int)this.TDIInfo_List.Channel.Content;
            int group_index = (int)this.TDIInfo_List.SlotIndex.Content;
            int ch_no = 0x07;
            byte cmd_type = 0x00;
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel , (byte)(group_index + 1) } , (byte)ch_no , (byte)cmd_type ,(byte)0 }, ret_data);

            if (ret)
            {
                // Only an empty reply with success clears Text; any other outcome leaves Text as
                // it was.
                if (ret_data.Count == 0)
                {
                    this.Text = "";
                }
                else
                {
                    this.Text = this.Text;
                }
            }
            else
            {
                this.Text = this.Text;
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
