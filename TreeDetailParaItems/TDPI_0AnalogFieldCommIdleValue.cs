/*
 * Presents a 16-bit idle value as a tree detail item, reading it with Cmd2_117 and writing it with
 * Cmd2_118 at parameter index 0. Every override receives the chain's ret flag and acts only while
 * it is true. Slot reads go to _doupdateslot, which sets Text. Slot saves first confirm with
 * _checkinput that TextValue parses as an unsigned 16-bit number, then hand it to _dosaveslot.
 * Master and MSlave paths answer false, and the TCP overrides send no command.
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
    //"0模拟现场通讯空闲值",long, Cmd2_117 Cmd2_118
    public class TDPI_0AnalogFieldCommIdleValue : TreeDetailParaItem
    {
        /// <summary>
        /// Display label for this item in the parameter tree.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch0:Analog Field Comm Idle Value";
            }
        }

        //when it is master 不消息的，直接返回false
        protected override bool _updateMaster(bool ret)
        {
            // Fixed false: no master-mode read exists for this value.
            return false;
        }
        //when it is slot master
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                // Skipped when an earlier stage already failed.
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
        /// Returns the flag untouched; no TCP read happens here.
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
            // Master-mode saving always fails without contacting the device.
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
                // The order matters: _dosaveslot calls Convert.ToUInt16, which throws for text
                // that fails this parse.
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
                // Validation is the only work on this TCP path; a good value yields true with
                // nothing written.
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
            // Both fields start empty, so nothing stale remains if the read fails or the reply is
            // short.
            Text = "";
            TextValue = "";
            Cmd2_117 cmd = new Cmd2_117();
            bool ret = true;
            List<object> Reply = new List<object>();
            int channel = (int)(TDIInfo_List.Channel.Content);
            int slotindex = (int)(TDIInfo_List.SlotIndex.Content);
            int ParaIndex = 0;

            // Sends channel, slot index and parameter index 0; Reply receives the device's
            // elements.
            ret = cmd._DoCmd(ret, new List<object>{channel,slotindex,ParaIndex}, Reply);

            if (ret)
            {
                List<Quabelix.Props.Prop_Text> u = new List<Quabelix.Props.Prop_Text>();
                Text = "";

                // A reply shorter than three elements displays "--" and still returns true.
                if (Reply.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    UInt16 ValueShow;
                    // Reply[0] is skipped and the value is built big-endian from Reply[1] and
                    // Reply[2], e.g. 0x27 and 0x10 give 10000.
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
            // TCP read helper using TcpPara08_R_2byte.
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();
            bool ret = true;
            List<object> Reply = new List<object>();
            int channel = (int)(TDIInfo_List.Channel.Content);
            int slotindex = (int)(TDIInfo_List.SlotIndex.Content);
            byte Type = 0x00;
            byte ParaIndex = 0;
            // The first argument packs the channel and the slot index plus one into two bytes,
            // followed by type 0 and parameter index 0.
            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)channel, (byte)(slotindex + 1) },
                Type,ParaIndex}, Reply);

            if (ret)
            {
                // The TCP layout holds the value in elements 0 and 1; with fewer elements Text
                // stays blank.
                if (Reply.Count >= 2)
                {
                    int ValueShow;
                    ValueShow = (((byte)(Reply[0]) << 8) + (byte)(Reply[1]));
                    Text = ValueShow.ToString();


                }
            }
            return ret;
        }
        //for slotmaster
        private bool _dosaveslot()
        {
            // Serial write helper; it expects TextValue to have passed _checkinput.
            Cmd2_118 cmd = new Cmd2_118();
            bool ret = true;
            List<object> Reply = new List<object>();
            int channel = (int)(TDIInfo_List.Channel.Content);
            int slotindex = (int)(TDIInfo_List.SlotIndex.Content);
            int ParaIndex = 0;
            UInt16 ValueSet = Convert.ToUInt16(TextValue);

            //transfer to two bytes
            byte byteLow = (byte)(ValueSet & 0x00ff);
            // 10000 (0x2710) splits into byteHigh 0x27 and byteLow 0x10, sent in that order.
            byte byteHigh = (byte)((ValueSet & 0xff00) >> 8);

            // Channel, slot index, parameter index 0, then the high and low value bytes.
            ret = cmd._DoCmd(ret, new List<object> { channel,slotindex,ParaIndex,byteHigh,byteLow }, Reply);

            if (ret)
            {
                List<Quabelix.Props.Prop_Text> u = new List<Quabelix.Props.Prop_Text>();
                Text = "";
                // On success Text is cleared, and TextValue is cleared only when the reply has at
                // least one element.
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
            // TCP write helper with the same addressing as the TCP read.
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

            ret = cmd._DoCmd(ret, new List<object> { new byte[2] { (byte)channel, (byte)(slotindex + 1) },
                (byte)Type,ParaIndex,byteHigh,byteLow}, Reply);

            if (ret)
            {
                // For TCP an empty reply clears both Text and TextValue; any returned element
                // keeps the typed value.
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
            // Defaults to false, so null or unparsable text reports invalid input.
            bool ret = false;

            // The range rule comes from this parse, which fails on text outside 0 to 65535.
            UInt16 ValueSet;
            if (UInt16.TryParse(TextValue, out ValueSet) && ValueSet >= 0 && ValueSet <= 0xffff)
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// No post-update work; the method always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
