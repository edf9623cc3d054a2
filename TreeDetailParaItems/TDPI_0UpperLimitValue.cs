/*
 * Three parameter items each read and write a signed 16-bit upper-limit value for one slot, either
 * over a serial command or over a network command that takes a two-byte address. The base class
 * calls the update and save hooks with a running success flag. The master and M-slave hooks here
 * return false. The slot hooks act only when the flag is true and then hand it to a private
 * helper. Each enabled save hook runs _checkinput before the write helper, so the text is
 * range-checked before it is parsed into bytes. Reads and writes use Channel and SlotIndex from
 * TDIInfo_List, and put their results in Text and TextValue. The classes differ in sub-index,
 * command pair, and whether network values are signed.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Upper-limit value of channel 0, a signed 16-bit number, read and written over the serial
    /// link.
    /// </summary>
    public class TDPI_0UpperLimitValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The label's bounds, -32766 to 32767, match what _checkinput accepts.
                return "Ch0:Upper Limit Value(-32766-32767)";
            }
        }

        /// <summary>
        /// Returns false whatever flag comes in, so this item never reports a successful read on
        /// the master path.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// A false flag skips the read and stays false. A true flag is replaced by the result of
        /// the serial read.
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
        /// The branch is empty, so the flag comes back unchanged and no network read happens on the
        /// master path.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// Network reads are not wired here; the flag passes through and the field stays as it was.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {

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
        /// _checkinput runs first, so non-numeric or out-of-range text is rejected with false
        /// before Convert.ToInt16 in _dosaveslot could throw on it.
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
        /// This does the same as the slot-master save: both routes reach the one serial write,
        /// _dosaveslot.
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
        /// The flag passes through and nothing is written over the network on the master path.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// On the network sub-station path the input is checked but nothing is sent.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {

                }
            }
            return ret;
        }

        /// <summary>
        /// Shares _doupdateslot with the slot-master read, so both routes show the same value.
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
        /// Serial read: the second and third reply bytes are the value, high byte first.
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are cleared before the command runs, so a failed read shows no stale
            // value.
            Text = "";
            TextValue = "";
            Cmd2_34 _cmd_0x2_x22 = new Cmd2_34();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            // Sub-index 0 selects the value on the serial link; TDPI_0UpperLimitValueAM sends 2
            // here.
            int sbst1 = 0;
            // The serial read takes channel, slot index and sub-index as plain ints, in that
            // order.
            cmdret = _cmd_0x2_x22._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1 }, _list);
            if (cmdret)
            {
                List<Quabelix.Props.Prop_Text> _listContent = new List<Props.Prop_Text>();
                Text = "";
                // Reply element 0 is not part of the value; only elements 1 and 2 are decoded.
                if (_list.Count >= 3)
                {
                    // Combines big-endian bytes and casts to short so the top bit gives a negative
                    // number: 0xFF, 0xFE gives -2.
                    short value = (short)((((byte)_list[1]) << 8) + (byte)_list[2]);
                    Text = value.ToString();
                }else
                {
                    Text = "--";
                }
            }
            else
            {
                // A failed command leaves an empty field, while a short reply shows "--".
                Text = "";
            }
            // Returns the command result, not whether a value was decoded, so a short reply still
            // returns true with "--" shown.
            return cmdret;
        }

        /// <summary>
        /// Network read keeps the value as int, so 0xFF, 0xFE shows 65534 rather than -2.
        /// </summary>
        private bool _doupdateslottcp()
        {
            // Both fields are cleared here too. Unlike the serial read, a short reply leaves Text
            // empty instead of showing "--".
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte _cmd_0x2_x52 = new TcpPara08_R_2byte();
            bool cmdret = true;
            List<object> _slotAdd_list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            byte _Index = 0;
            byte _SubIndex = 0;
            // The address is two bytes: the channel, then SlotIndex plus one, so SlotIndex 0 goes
            // out as 1. The byte casts keep only the low 8 bits, so a channel of 256 would be sent
            // as 0.
            cmdret = _cmd_0x2_x52._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) }, _Index, _SubIndex }, _slotAdd_list);
            if (cmdret)
            {
                // Only two items are needed, because the value starts at element 0 with no leading
                // byte to skip.
                if (_slotAdd_list.Count >= 2)
                {
                    int value = (((byte)_slotAdd_list[0]) << 8) + (byte)_slotAdd_list[1];
                    Text = value.ToString();
                }
            }
            // A reply shorter than two items still returns true, with Text left empty.
            return cmdret;
        }

        /// <summary>
        /// Serial write: parses the decimal text as a signed 16-bit value and sends it high byte
        /// first.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_113 _cmd_0x2_x71 = new Cmd2_113();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            // Sub-index 0 matches the read in _doupdateslot, so the value written is the one read
            // back.
            int sbst1 = 0;
            // Convert.ToInt16 throws on text outside -32768 to 32767 or not decimal; it is not
            // caught here.
            int _inputValue = System.Convert.ToInt16(TextValue);
            // Splits into two bytes from the two's-complement form: -2 gives low 0xFE and high
            // 0xFF.
            byte sbst2 = (byte)(_inputValue & 0x00FF);
            // The mask takes bits 8 to 15 of the sign-extended int. For example, -300 (0xFED4)
            // gives a high byte of 0xFE.
            byte sbst3 = (byte)((_inputValue & 0xff00) >> 8);
            // The high byte (sbst3) is sent before the low byte (sbst2).
            cmdret = _cmd_0x2_x71._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1, sbst3, sbst2 }, _list);
            if (cmdret)
            {
                List<Quabelix.Props.Prop_Text> _listContent = new List<Props.Prop_Text>();
                // Text is cleared after a successful write, so no value shows until the next
                // update reads it again.
                Text = "";
                // The entry is cleared only when the reply holds at least one item; otherwise the
                // typed text stays for retry.
                if (_list.Count >= 1)
                {
                    TextValue = "";
                }else
                {
                    TextValue = TextValue;
                }
            }else
            {
                // When the command fails, the entered text is kept and Text is left as it was, so
                // the last value read still shows.
                TextValue = TextValue;
            }


            // A true result can come with an empty reply, in which case the typed text stays in
            // TextValue.
            return cmdret;
        }
        /// <summary>
        /// Network write parses as unsigned, so negative text throws here even though _checkinput
        /// allows it.
        /// </summary>
        private bool _dosaveslottcp()
        {
            // This is the write paired with the TcpPara08_R_2byte read, and it uses the same
            // slot+1 address.
            TcpPara08_W_2byte _cmd_0x2_x72 = new TcpPara08_W_2byte();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int sbst1 = 0;
            byte _Index = 0;
            // Text from 32768 to 65535 parses here, but short.TryParse in _checkinput rejects it.
            int _inputValue = System.Convert.ToUInt16(TextValue);
            byte sbst2 = (byte)(_inputValue & 0x00FF);
            byte sbst3 = (byte)((_inputValue & 0xff00) >> 8);
            // The arguments go in this order: address bytes, sub-index as a byte, index, then the
            // high byte and the low byte.
            cmdret = _cmd_0x2_x72._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) }, (byte)sbst1, _Index, sbst3, sbst2 }, _list);
            if (cmdret)
            {
                // This is the opposite of the serial write: here an empty reply clears both
                // fields, while the serial write clears TextValue only when the reply has items.
                if (_list.Count == 0)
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

            return cmdret;

        }
        /// <summary>
        /// Non-numeric or out-of-range text returns false; within range only -32768 and -32767 are
        /// refused.
        /// </summary>
        private bool _checkinput()
        {
            bool chk = false;
            short result;
            // The && stops at a failed parse, so the bounds are compared only for valid shorts.
            // For example, "-32767" parses but fails the lower bound, and "32768" fails the parse
            // itself.
            if(short.TryParse(TextValue, out result) && result >= -32766 && result <= 32767 )
            {
                chk = true;
            }else
            {
            }
            return chk;
        }


        /// <summary>
        /// Nothing runs after an update, and success is reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool cmdret = true;
            return cmdret;
        }

    };
    /// <summary>
    /// Same as TDPI_0UpperLimitValue, but the serial read and write use sub-index 2 instead of 0.
    /// </summary>
    public class TDPI_0UpperLimitValueAM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The label is the same string as TDPI_0UpperLimitValue's, so the two items cannot
                // be told apart by their name.
                return "Ch0:Upper Limit Value(-32766-32767)";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The slot-master and slave serial reads both go through _doupdateslot, with sub-index 2.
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
        /// The flag passes through and no network read is made.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// This is empty as well, so the network slave read leaves Text and TextValue as they were.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {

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
        /// The range check comes before the write, for the same reason as in TDPI_0UpperLimitValue.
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
        /// This uses the same check-then-write sequence as the slot-master save, so both reach the
        /// sub-index 2 serial write.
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
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// The result is only that of _checkinput: valid text returns true even though no network
        /// command is sent.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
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

        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_34 _cmd_0x2_x22 = new Cmd2_34();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            // Sub-index 2 picks a different value than the sub-index 0 used by
            // TDPI_0UpperLimitValue.
            int sbst1 = 2;
            // The serial read is sent as channel, slot and sub-index 2.
            cmdret = _cmd_0x2_x22._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1 }, _list);
            if (cmdret)
            {
                List<Quabelix.Props.Prop_Text> _listContent = new List<Props.Prop_Text>();
                Text = "";
                if (_list.Count >= 3)
                {
                    // This decodes the same way as the sub-index 0 item: elements 1 and 2, signed.
                    short value = (short)((((byte)_list[1]) << 8) + (byte)_list[2]);
                    Text = value.ToString();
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
            // A reply with fewer than three items still returns true here, with "--" shown.
            return cmdret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte _cmd_0x2_x52 = new TcpPara08_R_2byte();
            bool cmdret = true;
            List<object> _slotAdd_list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            byte _Index = 0;
            // Both network indices are 0 here, while the serial paths of this class use sub-index
            // 2.
            byte _SubIndex = 0;
            cmdret = _cmd_0x2_x52._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) }, _Index, _SubIndex }, _slotAdd_list);
            if (cmdret)
            {
                if (_slotAdd_list.Count >= 2)
                {
                    // The value is held as an int, so 0xFF then 0xFE shows 65534 rather than -2.
                    int value = (((byte)_slotAdd_list[0]) << 8) + (byte)_slotAdd_list[1];
                    Text = value.ToString();
                }
            }
            return cmdret;
        }

        private bool _dosaveslot()
        {
            Cmd2_113 _cmd_0x2_x71 = new Cmd2_113();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            // Write must use the same sub-index 2 as the read so the value written is the one
            // shown.
            int sbst1 = 2;
            // Convert.ToInt16 throws on text outside the short range. The save hooks call
            // _checkinput first to rule that out.
            int _inputValue = System.Convert.ToInt16(TextValue);
            byte sbst2 = (byte)(_inputValue & 0x00FF);
            byte sbst3 = (byte)((_inputValue & 0xff00) >> 8);
            cmdret = _cmd_0x2_x71._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1, sbst3, sbst2 }, _list);
            if (cmdret)
            {
                List<Quabelix.Props.Prop_Text> _listContent = new List<Props.Prop_Text>();
                // A successful write clears Text, so the read-back value has to come from a later
                // update.
                Text = "";
                if (_list.Count >= 1)
                {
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


            return cmdret;
        }
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte _cmd_0x2_x72 = new TcpPara08_W_2byte();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            // The network write still sends sub-index 0, unlike the serial paths of this class.
            int sbst1 = 0;
            byte _Index = 0;
            // The unsigned parse throws on negative text, which the signed serial write accepts.
            int _inputValue = System.Convert.ToUInt16(TextValue);
            byte sbst2 = (byte)(_inputValue & 0x00FF);
            byte sbst3 = (byte)((_inputValue & 0xff00) >> 8);
            cmdret = _cmd_0x2_x72._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) }, (byte)sbst1, _Index, sbst3, sbst2 }, _list);
            if (cmdret)
            {
                // An empty reply counts as success and clears both fields. Any reply items leave
                // the entry as typed.
                if (_list.Count == 0)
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

            return cmdret;

        }
        /// <summary>
        /// This accepts the same -32766 to 32767 range as the other two classes.
        /// </summary>
        private bool _checkinput()
        {
            bool chk = false;
            short result;
            if (short.TryParse(TextValue, out result) && result >= -32766 && result <= 32767)
            {
                chk = true;
            }
            else
            {
            }
            return chk;
        }


        /// <summary>
        /// Nothing runs after an update, and success is reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool cmdret = true;
            return cmdret;
        }

    };
    /// <summary>
    /// Upper-limit detection value of an analog channel; on the serial path only the sub-station
    /// read and write are active.
    /// </summary>
    public class TDPI_0UpperLimitValueAnalog : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // Unlike the other two labels, this one shows no numeric range, although
                // _checkinput applies the same bounds.
                return "Upper Limit Detection Value";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Only the slave paths read this value; the slot-master hook just passes the flag through.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {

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

        /// <summary>
        /// The network slave read uses TcpPara05_R_2byte, not the TcpPara08 pair used by the
        /// classes above.
        /// </summary>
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
        /// Nothing is checked or sent on the slot-master save, and the flag comes back unchanged.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// The serial slave save writes with Cmd2_113, the same command the other classes use,
        /// although this class reads with Cmd2_130.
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
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// The network save is active in this class: the range check runs, then TcpPara05_W_2byte
        /// sends the value.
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
            // The read uses Cmd2_130 rather than Cmd2_34.
            Cmd2_130 _cmd_0x2_x2 = new Cmd2_130();
            // The slot type is set before _DoCmd so the command is built for that slot kind.
            _cmd_0x2_x2.SlotType = Cmd2_130.SlotTypes.EX600;
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            // This is sub-index 0, the same as the one used by the write in _dosaveslot.
            int sbst1 = 0;
            cmdret = _cmd_0x2_x2._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1 }, _list);
            if (cmdret)
            {
                List<Quabelix.Props.Prop_Text> _listContent = new List<Props.Prop_Text>();
                Text = "";
                // At least three items are needed, because element 0 is not part of the value.
                if (_list.Count >= 3)
                {
                    short value = (short)((((byte)_list[1]) << 8) + (byte)_list[2]);
                    Text = value.ToString();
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
            // A short reply still returns true with "--" shown, while a failed command returns
            // false with Text empty.
            return cmdret;
        }

        /// <summary>
        /// Network read casts to short, so 0xFF, 0xFE shows -2, unlike the unsigned network reads
        /// of the classes above.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara05_R_2byte _cmd_0x2_x55 = new TcpPara05_R_2byte();
            bool cmdret = true;
            List<object> _slotAdd_list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            byte _Index = 0;
            byte _SubIndex = 0;
            // The slot is sent as SlotIndex plus one in the second address byte, as in the other
            // network calls.
            cmdret = _cmd_0x2_x55._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) }, _Index, _SubIndex }, _slotAdd_list);
            if (cmdret)
            {
                // If fewer than two items come back, Text stays empty even though the call returns
                // true.
                if (_slotAdd_list.Count >= 2)
                {
                    short value = (short)((((byte)_slotAdd_list[0]) << 8) + (byte)_slotAdd_list[1]);
                    Text = value.ToString();
                }
            }
            return cmdret;
        }

        /// <summary>
        /// Serial write: the same signed split and high-byte-first order as the read, so a value
        /// read back matches what was written.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_113 _cmd_0x2_x71 = new Cmd2_113();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            // Sub-index 0 matches _doupdateslot, so a value written can be read back from the same
            // place.
            int sbst1 = 0;
            // Throws on text that is not a decimal short. The save hook's _checkinput stops that
            // from reaching this point.
            int _inputValue = System.Convert.ToInt16(TextValue);
            byte sbst2 = (byte)(_inputValue & 0x00FF);
            byte sbst3 = (byte)((_inputValue & 0xff00) >> 8);
            // The high byte (sbst3) is sent before the low byte (sbst2), the same order the read
            // decodes.
            cmdret = _cmd_0x2_x71._DoCmd(cmdret, new List<object>() { _Channel1, _slot, sbst1, sbst3, sbst2 }, _list);
            if (cmdret)
            {
                List<Quabelix.Props.Prop_Text> _listContent = new List<Props.Prop_Text>();
                Text = "";
                if (_list.Count >= 1)
                {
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


            return cmdret;
        }
        /// <summary>
        /// Network write parses as signed, so negative values pass; -2 goes out as 0xFF, 0xFE, and
        /// an empty reply counts as success.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara05_W_2byte _cmd_0x2_x56 = new TcpPara05_W_2byte();
            bool cmdret = true;
            List<object> _list = new List<object>();
            int _Channel1 = (int)this.TDIInfo_List.Channel.Content;
            int _slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int sbst1 = 0;
            byte _Index = 0;
            int _inputValue = System.Convert.ToInt16(TextValue);
            byte sbst2 = (byte)(_inputValue & 0x00FF);
            // For example, -300 becomes 0xFED4, so the high byte is 0xFE and the low byte 0xD4.
            byte sbst3 = (byte)((_inputValue & 0xff00) >> 8);
            cmdret = _cmd_0x2_x56._DoCmd(cmdret, new List<object>() { new byte[] { (byte)_Channel1, (byte)(_slot + 1) }, (byte)sbst1, _Index, sbst3, sbst2 }, _list);
            if (cmdret)
            {
                // An empty reply clears both Text and TextValue. A reply with items keeps the
                // entered text.
                if (_list.Count == 0)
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

            return cmdret;

        }
        private bool _checkinput()
        {
            bool chk = false;
            short result;
            // Null or empty TextValue fails TryParse, so no write is attempted with a blank entry.
            if (short.TryParse(TextValue, out result) && result >= -32766 && result <= 32767)
            {
                chk = true;
            }
            else
            {
            }
            return chk;
        }


        /// <summary>
        /// Nothing runs after an update, and success is reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool cmdret = true;
            return cmdret;
        }

    };

}
