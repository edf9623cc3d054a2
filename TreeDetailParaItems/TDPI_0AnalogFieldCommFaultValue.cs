/*
 * Exposes one 16-bit device value as a tree detail item. Reading it fills Text, and saving sends
 * the number typed into TextValue. Each override receives the running ret flag and does its work
 * only while that flag is true, so a false from an earlier stage is passed on unchanged. Slot
 * master and slot MSlave reads go through _doupdateslot with Cmd2_115. Their saves run _checkinput
 * and then _dosaveslot with Cmd2_116. Master and MSlave variants return false outright, and the
 * TCP overrides call no device command.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    //"0模拟现场通讯失效值",long, Cmd2_115 Cmd2_116
    public class TDPI_0AnalogFieldCommFaultValue : TreeDetailParaItem
    {
        /// <summary>
        /// Label under which this item is listed; TDPI_0AnalogFieldCommFaultValueAM returns the
        /// same text.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch0:Analog Field Comm Fault Value";
            }
        }

        //when it is master 不消息的，直接返回false
        protected override bool _updateMaster(bool ret)
        {
            // Reports failure whatever the incoming flag is, so a plain master read never queries
            // the device for this item.
            return false;
        }
        //when it is slot master
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                // A false ret coming in skips the device read and is returned as it is.
                ret = _doupdateslot();
            }
            return ret;
        }
        //when it is MSlave 主从传输的，没有消息参数
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Passes the flag through unchanged; no TCP read is issued, so Text keeps whatever it
        /// already held.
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
            }
            return ret;
        }

        //when it is master
        protected override bool _saveMaster(bool ret)
        {
            // Saving is refused in master mode: the incoming flag is ignored and false comes back.
            return false;
        }
        //when it is MSlave 主从传输的，没有消息参数
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        //when it is slot master
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // Validation must come first, because _dosaveslot converts TextValue with
                // Convert.ToUInt16, which throws on text that the TryParse in _checkinput rejects.
                ret = _checkinput();
            }
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        //when it is slot MSlave
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
            }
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
                // Only the input is checked on this path; a valid value returns true, but no write
                // is sent.
                ret = _checkinput();
            }
            if (ret)
            {
            }
            return ret;
        }

        //when it is slot MSlave
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        //for slotmaster
        private bool _doupdateslot()
        {
            // Both fields are cleared before the command, so a failed or short reply never leaves
            // an earlier reading on screen.
            Text = "";
            TextValue = "";
            Cmd2_115 cmd = new Cmd2_115();
            bool ret = true;
            List<object> Reply = new List<object>();
            int channel = (int)(TDIInfo_List.Channel.Content);
            int slotindex = (int)(TDIInfo_List.SlotIndex.Content);
            int ParaIndex = 0;

            // Arguments go in the order channel, slot index, parameter index 0; the command fills
            // Reply and its result becomes ret.
            ret = cmd._DoCmd(ret, new List<object>{channel,slotindex,ParaIndex}, Reply);

            if (ret)
            {
                List<Quabelix.Props.Prop_Text> u = new List<Quabelix.Props.Prop_Text>();
                Text = "";

                // A reply with fewer than three elements is shown as "--" and is not treated as a
                // failure, so ret stays true.
                if (Reply.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    UInt16 ValueShow;
                    // Element 0 is skipped; elements 1 and 2 are the high and low byte, e.g. 0x01
                    // and 0x2C give 0x012C, shown as "300". Each element must be a boxed byte,
                    // because the cast unboxes it.
                    ValueShow = (UInt16)(((byte)(Reply[1]) << 8) + (byte)(Reply[2]));
                    Text = ValueShow.ToString();
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }
        /// <summary>
        /// just for TCP
        /// </summary>
        private bool _doupdateslottcp()
        {
            // TCP read helper: it clears both fields, then reads through TcpPara08_R_2byte.
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> Reply = new List<object>();
            int channel = (int)(TDIInfo_List.Channel.Content);
            int slotindex = (int)(TDIInfo_List.SlotIndex.Content);
            byte Type = 0x00;
            byte ParaIndex = 0;
            // The target is packed as two bytes, the channel and then the slot index plus one, so
            // slot index 0 goes out as 1; both are truncated to a byte.
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)channel, (byte)(slotindex + 1) },
                Type,ParaIndex}, Reply);

            if (ret)
            {
                // With fewer than two elements, Text stays empty from the start of the method
                // while ret remains true.
                if (Reply.Count >= 2)
                {
                    int ValueShow;
                    // Unlike the serial reply, the value starts at element 0, with the high byte
                    // first.
                    ValueShow = (((byte)(Reply[0]) << 8) + (byte)(Reply[1]));
                    Text = ValueShow.ToString();


                }
            }
            return ret;
        }
        //for slotmaster
        private bool _dosaveslot()
        {
            // Serial write of TextValue; both slot save overrides run _checkinput before calling
            // this.
            Cmd2_116 cmd = new Cmd2_116();
            bool ret = true;
            List<object> Reply = new List<object>();
            int channel = (int)(TDIInfo_List.Channel.Content);
            int slotindex = (int)(TDIInfo_List.SlotIndex.Content);
            int ParaIndex = 0;
            // There is no check here: text outside 0 to 65535 would throw, which is why validation
            // has to run first.
            UInt16 ValueSet = Convert.ToUInt16(TextValue);

            //transfer to two bytes
            byte byteLow = (byte)(ValueSet & 0x00ff);
            // The value is split big-endian: 300 (0x012C) becomes byteHigh 0x01 and byteLow 0x2C.
            byte byteHigh = (byte)((ValueSet & 0xff00) >> 8);

            // Five arguments: channel, slot index, parameter index 0, then the high and low value
            // bytes.
            ret = cmd._DoCmd(ret, new List<object> { channel,slotindex,ParaIndex,byteHigh,byteLow }, Reply);

            if (ret)
            {
                List<Quabelix.Props.Prop_Text> u = new List<Quabelix.Props.Prop_Text>();
                Text = "";
                // After a successful write Text is cleared; TextValue is cleared only when the
                // device returned at least one element, otherwise the typed value is kept.
                if (Reply.Count < 1)
                {
                    TextValue = TextValue;
                }
                else
                {
                    TextValue = "";
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }
        /// <summary>
        /// just for TCP
        /// </summary>
        private bool _dosaveslottcp()
        {
            // TCP write helper using TcpPara08_W_2byte with the same two-byte target as the TCP
            // read.
            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();

            bool ret = true;
            List<object> Reply = new List<object>();
            int channel = (int)(TDIInfo_List.Channel.Content);
            int slotindex = (int)(TDIInfo_List.SlotIndex.Content);
            byte Type = (byte)0x00;
            byte ParaIndex = (byte)0x00;
            UInt16 ValueSet = Convert.ToUInt16(TextValue);

            //transfer to two bytes
            byte byteLow = (byte)(ValueSet & 0x00ff);
            byte byteHigh = (byte)((ValueSet & 0xff00) >> 8);

            // Type 0 and parameter index 0 follow the target, then the high and low value bytes.
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)channel, (byte)(slotindex + 1) },
                (byte)Type,ParaIndex,byteHigh,byteLow}, Reply);

            if (ret)
            {
                // Here an empty reply clears both Text and TextValue, while any reply element
                // leaves TextValue as typed.
                if (Reply.Count == 0)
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
            return ret;
        }

        //Check the input
        private bool _checkinput()
        {
            // Starts false, so any parse failure, including null or empty text, reports invalid
            // input.
            bool ret = false;

            // The 16-bit range is enforced by this parse, which returns false for bad text.
            UInt16 ValueSet;
            if (UInt16.TryParse(TextValue, out ValueSet) && ValueSet >= 0 && ValueSet <= 0xffff)
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// No step runs after an update; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
