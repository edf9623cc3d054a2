/*
 * Three tree-detail parameter items handle command 22 for one channel and slot: a 16-bit limit
 * value and two variants of a 32-bit ON/OFF count. Each item overrides the base class's update and
 * save hooks. The slot-level serial hooks and the MSlave TCP hooks send commands. The non-slot
 * hooks return false, and the MasterTCP hooks return ret unchanged. Reads clear Text and
 * TextValue, send a command built from the channel and slot held in TDIInfo_List, and rebuild the
 * value in Text from big-endian reply bytes. Saves on the limit item range-check TextValue and
 * send it as two bytes. Saves on the count items send zeros instead of user input.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Reads and writes the 16-bit limit value for command 22. The serial and TCP paths use
    /// different command classes and reply layouts, and every save path that sends anything runs
    /// _checkinput first.
    /// </summary>
    public class TDPI_22CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch22:Counter Limit Value(1k-65000k)"; }
        }

        /// <summary>
        /// Non-slot update is not handled here and returns false even when ret is true.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// When ret is already false nothing is sent and false comes back; otherwise the serial
        /// read decides the result.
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
            return false;
        }

        /// <summary>
        /// Sends nothing and hands back ret as given, so this hook reports success without any TCP
        /// traffic when ret is true.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }

            return ret;

        }

        /// <summary>
        /// Gated on ret like the serial hooks; the TCP read result replaces it.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }

        /// <summary>
        /// Non-slot saves are not handled and report false whatever ret holds.
        /// </summary>
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Validation runs before the send so that non-numeric text never reaches Convert.ToUInt16
        /// in _dosaveslot, where it would throw.
        /// </summary>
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

        /// <summary>
        /// Follows the same check-then-send order as _saveSlotMaster.
        /// </summary>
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
        /// <summary>
        /// No TCP write happens on this hook; ret passes through unchanged.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }

            return ret;
        }

        /// <summary>
        /// The TCP save runs the same range check as the slot save paths.
        /// </summary>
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

        /// <summary>
        /// Uses the same serial read as _updateSlotMaster.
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
        /// Both fields are blanked first, so a failed read leaves the item empty rather than
        /// showing a stale value.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_84 cmd2_84 = new Cmd2_84();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            // Arguments go in the order channel, slot index, command, with the slot index sent as
            // stored; the TCP paths add one to it instead.
            ret = cmd2_84._DoCmd(ret, new List<object> { ch, slot_index, command }, readdatas);

            if (ret)
            {
                this.Text = "";
                // The value comes from elements 1 and 2, high byte first, and element 0 is not
                // used. Example: a reply of [x, 0x03, 0xE8] gives (3 << 8) + 232 = 1000.
                if (readdatas.Count >= 3)
                {
                    int limitvalue = ((byte)readdatas[1] << 8) + (byte)readdatas[2];
                    this.Text = (limitvalue).ToString();
                }
                else
                {
                    // A successful call with fewer than three reply elements shows "--" to mark
                    // that no value came back.
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }
            return ret;
        }
        /// <summary>
        /// Expects TextValue to have passed _checkinput already, which both callers ensure, so the
        /// conversion to UInt16 fits.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_79 cmd2_79 = new Cmd2_79();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            // Example: "1000" becomes 1000, split into low byte 0xE8 (232) and high byte 0x03,
            // which are sent high byte first after the command.
            int inputvalue = Convert.ToUInt16(this.TextValue);
            byte low_value = (byte)(inputvalue & 0xff);
            byte high_value = (byte)((inputvalue & 0xff00) >> 8);
            ret = cmd2_79._DoCmd(ret, new List<object> { ch, slot_index, command, high_value, low_value }, readdatas);

            if (ret)
            {
                this.Text = "";
                // On success Text is cleared, but TextValue is cleared only when the reply holds
                // at least one element; otherwise the entered text stays.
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
                // A failed send leaves TextValue as entered so the user can retry.
                this.TextValue = this.TextValue;
            }

            return ret;
        }

        /// <summary>
        /// TCP read of the same value. Here the reply carries the value from element 0, whereas the
        /// serial reply skips element 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara02_R_2byte tcpPara02_R_2byte = new TcpPara02_R_2byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte command = 22;
            byte sub_command = 0;

            // The address is a two-byte array of channel and slot index plus one, each cut to a
            // byte, followed by the command and sub-command 0. Example: channel 2, slot index 0
            // gives address {2, 1}.
            ret = tcpPara02_R_2byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, command, sub_command }, readdatas);

            if (ret)
            {
                // With fewer than two reply elements Text stays blank; unlike the serial path, no
                // "--" is shown.
                if (readdatas.Count >= 2)
                {
                    // Example: [0xFD, 0xE8] gives 253 * 256 + 232 = 65000.
                    int limitvalue = ((byte)readdatas[0] << 8) + (byte)readdatas[1];
                    this.Text = (limitvalue).ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// TCP write of the limit value, reached only through _saveSlotMSlaveTCP after its range
        /// check.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte tcpPara02_W_2byte = new TcpPara02_W_2byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            byte sub_command = 0;
            // The caller has run the 1 to 65000 check before this is reached.
            int inputvalue = Convert.ToUInt16(this.TextValue);
            byte low_value = (byte)(inputvalue & 0xff);
            byte high_value = (byte)((inputvalue & 0xff00) >> 8);
           
            // The address layout matches the TCP read, followed by the value's high byte and then
            // its low byte.
            ret = tcpPara02_W_2byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, (byte)command, sub_command, high_value, low_value }, readdatas);

            if (ret)
            {
                // An empty reply counts as completion and clears both fields; any returned data
                // leaves TextValue as entered.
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
                // On failure the entered text is kept.
                this.TextValue = this.TextValue;
            }
            return ret;
        }

        /// <summary>
        /// Accepts 1 to 65000 inclusive. Null, empty or non-numeric text is rejected.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int value;
            // int.TryParse with default settings also accepts surrounding whitespace and a leading
            // sign, so " 5 " or "+5" pass. "0" and "65001" fail.
            if (int.TryParse(this.TextValue, out value) && value >= 1 && value <= 65000)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// No follow-up work after an update; reports success in every case.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }


    /// <summary>
    /// Reads the 32-bit ON/OFF count for command 22 and writes zero to it on save, never sending
    /// TextValue. Its TCP paths use TcpPara09_R_4byte to read and TcpPara0A_W_1byte to write, which
    /// sets it apart from the RDX variant below.
    /// </summary>
    public class TDPI_22OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch22:ON/OFF Counter Value"; }
        }

        /// <summary>
        /// Non-slot update is not handled and returns false whatever ret holds.
        /// </summary>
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

        /// <summary>
        /// Sends nothing over TCP and returns ret as given.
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

        /// <summary>
        /// No input check here, because the save sends fixed zeros and the content of TextValue
        /// plays no part.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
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
        /// TCP save, gated on ret; it writes zero like the serial save.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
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
        /// Blanks both fields first so a failed read shows nothing.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_80 cmd2_80 = new Cmd2_80();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            ret = cmd2_80._DoCmd(ret, new List<object> { ch, slot_index, command }, readdatas);

            if (ret)
            {
                Text = "";
                if (readdatas.Count >= 5)
                {
                    // Elements 1 to 4 are combined high byte first, and element 0 is skipped.
                    // Example: [x, 0x00, 0x01, 0x86, 0xA0] gives 65536 + 34304 + 160 = 100000.
                    int limitvalue = ((byte)readdatas[1] << 24) + ((byte)readdatas[2] << 16) + ((byte)readdatas[3] << 8) + (byte)readdatas[4];
                    this.Text = (limitvalue).ToString();
                }
                else
                {
                    // A successful call with fewer than five reply elements shows "--".
                    this.Text = "--";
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
            this.Text = "";
            this.TextValue = "";
            TcpPara09_R_4byte tcpPara09_R_4byte = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            byte sub_command = 0;

            // The address is channel and slot index plus one as bytes, the same as the limit
            // item's TCP read.
            ret = tcpPara09_R_4byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, (byte)command, sub_command }, readdatas);

            if (ret)
            {
                if (readdatas.Count >= 4)
                {
                    // TCP replies carry the count in elements 0 to 3, high byte first, with no
                    // leading element to skip.
                    int limitvalue = ((byte)readdatas[0] << 24) + ((byte)readdatas[1] << 16) + ((byte)readdatas[2] << 8) + (byte)readdatas[3];
                    this.Text = (limitvalue).ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_76 cmd2_76 = new Cmd2_76();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;

            // Four zero bytes follow channel, slot and command, so the value written is zero
            // regardless of TextValue.
            ret = cmd2_76._DoCmd(ret, new List<object> { ch, slot_index, command, (byte)0, (byte)0, (byte)0, (byte)0 }, readdatas);

            if (ret)
            {
                this.Text = "";
                // TextValue is cleared only when the reply has at least one element; Text is
                // cleared on any success.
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
            // TextValue is cleared before the send, so it ends up empty whatever the outcome.
            this.TextValue = "";
            TcpPara0A_W_1byte tcpPara0A_W_1byte = new TcpPara0A_W_1byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            byte sub_command = 0;
           
            // A single zero byte is the written value on this path, not four as on the serial
            // save.
            ret = tcpPara0A_W_1byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, (byte)command, sub_command, (byte)0 }, readdatas);

            if (ret)
            {
                // An empty reply clears Text; otherwise Text keeps the last value read.
                if (readdatas.Count == 0)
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
        /// Nothing follows an update, and the result is always true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// Uses the same serial read and zero write as TDPI_22OnOffCountValue, with the same label.
    /// Only the TCP paths differ: TcpPara03_R_4byte reads and TcpPara04_W writes.
    /// </summary>
    public class TDPI_22OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch22:ON/OFF Counter Value"; }
        }

        /// <summary>
        /// Non-slot update is not handled and returns false even when ret is true.
        /// </summary>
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

        /// <summary>
        /// No TCP work on the Master side; ret is returned unchanged.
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

        /// <summary>
        /// Sends zeros without checking TextValue, as in the non-RDX count item.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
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
                ret = _dosaveslottcp();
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
            Text = "";
            TextValue = "";
            Cmd2_80 cmd2_80 = new Cmd2_80();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            ret = cmd2_80._DoCmd(ret, new List<object> { ch, slot_index, command }, readdatas);

            if (ret)
            {
                Text = "";
                if (readdatas.Count >= 5)
                {
                    // Same layout as the serial read above: elements 1 to 4, high byte first, with
                    // element 0 unused.
                    int limitvalue = ((byte)readdatas[1] << 24) + ((byte)readdatas[2] << 16) + ((byte)readdatas[3] << 8) + (byte)readdatas[4];
                    this.Text = (limitvalue).ToString();
                }
                else
                {
                    this.Text = "--";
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
            this.Text = "";
            this.TextValue = "";
            TcpPara03_R_4byte tcpPara03_R_4byte = new TcpPara03_R_4byte();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            byte sub_command = 0;

            // Reads through TcpPara03_R_4byte with the address built from channel and slot index
            // plus one.
            ret = tcpPara03_R_4byte._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, (byte)command, sub_command }, readdatas);

            if (ret)
            {
                if (readdatas.Count >= 4)
                {
                    // Example: [0x00, 0x00, 0x27, 0x10] gives 39 * 256 + 16 = 10000.
                    int limitvalue = ((byte)readdatas[0] << 24) + ((byte)readdatas[1] << 16) + ((byte)readdatas[2] << 8) + (byte)readdatas[3];
                    this.Text = (limitvalue).ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_76 cmd2_76 = new Cmd2_76();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot_index = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;

            // Four zero bytes are the written value; TextValue is not sent.
            ret = cmd2_76._DoCmd(ret, new List<object> { ch, slot_index, command, (byte)0, (byte)0, (byte)0, (byte)0 }, readdatas);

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
            // TextValue is emptied up front, so it never holds user text after a TCP save.
            this.TextValue = "";
            TcpPara04_W tcpPara04_W = new TcpPara04_W();
            bool ret = true;
            List<object> readdatas = new List<object>();
            int nCh = (int)TDIInfo_List.Channel.Content;
            int nSlot = (int)TDIInfo_List.SlotIndex.Content;
            int command = 22;
            byte sub_command = 0;

            // TcpPara04_W receives a single zero byte as the value after the address, command and
            // sub-command 0.
            ret = tcpPara04_W._DoCmd(ret, new List<object>() { new byte[] { (byte)nCh, (byte)(nSlot + 1) }, (byte)command, sub_command, (byte)0 }, readdatas);

            if (ret)
            {
                // An empty reply clears Text; any returned data or a failed call leaves Text as it
                // was.
                if (readdatas.Count == 0)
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
        /// No follow-up work after an update; returns true in every case.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
