/*
 * Shows and sets one open-circuit-detection flag for each of channels 8 to 15 of a slot device.
 * The flags are packed into a byte shown as "0x" and two hex digits, with channel 8 as bit 0 and
 * channel 15 as bit 7. On the serial path each channel is read with Cmd2_83, bit 5 of its reply
 * byte 1 is taken, and the eight bits are packed together. A serial save reads each channel again,
 * replaces only bit 5 and writes both bytes back with Cmd2_78. The slave TCP path reads or writes
 * the whole byte in one TcpPara06_R_1byte or TcpPara06_W_1byte call. Serial saves run _checkinput
 * first, while the TCP save parses the entry itself.
 */
using Quabelix;
using Quabelix.Props;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Quabelix;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    //Ch15-8:OpenCircuitDetection用RPA指令执行并写入

    /// <summary>
    /// 新增
    /// </summary>
    public class TDPI_8_15ChannelOpenCircuitDetection : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Ch15-8:Open Circuit Detection(0xXX)";
            }
        }

        /// <summary>
        /// 读取主站参数实现
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// 读取从站参数实现
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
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

        /// <summary>
        /// 主站
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// 从站
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // _checkinput must pass first because _dosaveslot converts the text after the
                // prefix with Convert.ToByte, which throws on empty text or bad hex.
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
                // There is no _checkinput call here, because _dosaveslottcp does its own prefix
                // and hex checks.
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
        /// 读取从站通道8-15的参数
        /// </summary>
        /// <returns></returns>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_83 Cmd = new Quabelix.AddCommand.Cmd2_83();
            bool Status = true;
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> Vs = new List<int>();
            Vs.Clear();
            // One command is sent for each of channels 8 to 15. Once a call fails, Status is false
            // and the remaining channels are skipped.
            for (int i = 8; i < 16; i++)
            {
                if (Status)
                {
                    List<object> RetList = new List<object>();
                    RetList.Clear();
                    Status = Cmd._DoCmd(Status, new List<object>() { card, slot, i }, RetList);

                    if (Status)
                    {
                        // A reply shorter than three values adds nothing to Vs, so the count falls
                        // below eight and "--" is shown.
                        if (RetList.Count >= 3)
                        {
                            // Convert.ToByte with base 2 gives 0x20, so this keeps bit 5 of reply
                            // byte 1 and shifts it down to 0 or 1.
                            Vs.Add((((byte)RetList[1] & Convert.ToByte("00100000", 2)) >> 5));
                        }
                    }
                }
            }
            if (Status)
            {
                Text = "";
                if (Vs.Count >= 8)
                {
                    // Vs[0] is channel 8 and becomes bit 0. Example: if only channels 8 and 10
                    // have bit 5 set, Vs is 1, 0, 1, 0, 0, 0, 0, 0 and v is 0x05.
                    byte v = (byte)((int)Vs[0] +
                    (int)(Vs[1] << 1) +
                    (int)(Vs[2] << 2) +
                    (int)(Vs[3] << 3) +
                    (int)(Vs[4] << 4) +
                    (int)(Vs[5] << 5) +
                    (int)(Vs[6] << 6) +
                    (int)(Vs[7] << 7)
                    );
                    // X2 gives two uppercase digits, so 5 is shown as "0x05".
                    Text = "0x" + v.ToString("X2");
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
            return Status;
        }

        /// <summary>
        /// 读 TCP模式
        /// </summary>
        /// <returns></returns>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara06_R_1byte Cmd = new TcpPara06_R_1byte();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte j = 8;
            byte j1 = 0;
            // The address is card and slot plus one, followed by 8 and a zero byte. Element 0 of
            // the reply is the whole packed byte for channels 8 to 15.
            Status = Cmd._DoCmd(Status, new List<object>() { new byte[] { (byte)card, (byte)(slot + 1) }, (byte)j, (byte)j1 }, RetList);
            if (Status)
            {

                if (RetList.Count >= 1)
                {
                    byte v = (byte)RetList[0];
                    // This uses the same "0x" and two-digit format as the serial read. An empty
                    // reply leaves Text empty.
                    Text = "0x" + v.ToString("X2");
                }
                else
                {

                }
            }
            return Status;
        }



        /// <summary>
        /// 写从站通道8-15的参数
        /// </summary>
        /// <returns></returns>
        private bool _dosaveslot()
        {
            bool Status = true;
          
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            string sv = "";
            // _checkinput has already required the prefix, so sv holds the hex after it. Without
            // the prefix sv would stay empty and Convert.ToByte would throw.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                sv = TextValue.Substring(2);
            }
            byte ov = Convert.ToByte(sv,16);
            if (ov >= 0 && ov <= 0xff)
            {
                // Splits the byte into one bit per channel, so 0x05 gives vs[0] = 1, vs[2] = 1 and
                // zero elsewhere.
                byte[] vs = new byte[8];
                vs[0] = (byte)(ov & 0x01);
                vs[1] = (byte)((ov & 0x02) >> 1);
                vs[2] = (byte)((ov & 0x04) >> 2);
                vs[3] = (byte)((ov & 0x08) >> 3);
                vs[4] = (byte)((ov & 0x10) >> 4);
                vs[5] = (byte)((ov & 0x20) >> 5);
                vs[6] = (byte)((ov & 0x40) >> 6);
                vs[7] = (byte)((ov & 0x80) >> 7);
                Quabelix.AddCommand.Cmd2_83 Cmd2_83 = new Quabelix.AddCommand.Cmd2_83();
                Quabelix.AddCommand.Cmd2_78 Cmd2_78 = new Quabelix.AddCommand.Cmd2_78();
                // Each channel is read before it is written so that the write can carry the
                // channel's other bits and byte 2 unchanged.
                for (int i = 8; i < 16; i++)
                {
                    List<object> RetList = new List<object>();
                    RetList.Clear();
                    Status = Cmd2_83._DoCmd(Status, new List<object>() { card, slot, i }, RetList);

                    if (Status)
                    {
                        if (RetList.Count >= 3)
                        {
                            // Example: a reply byte of 0x2A becomes 0x0A, because only bit 5 is
                            // cleared.
                            Byte bv0 = (byte)((byte)RetList[1] & 0xDF);//配合打开或关闭不影响报警配置
                            // Puts the channel's new bit into position 5. With vs[i - 8] = 1, 0x0A
                            // becomes 0x2A, and with 0 it stays 0x0A.
                            Byte bv = (byte)(bv0 + (byte)(vs[i - 8] << 5));
                            // Byte 2 is written back exactly as it was read.
                            Byte bv2 = (byte)RetList[2];
                           
                            List<object> RetList2 = new List<object>();
                            RetList2.Clear();
                            // Sends card, slot, channel and the two bytes, so each channel whose
                            // read succeeded gets one read and one write.
                            Status = Cmd2_78._DoCmd(Status, new List<object>() 
                            { 
                                card, 
                                slot, 
                                i, 
                                bv,
                                bv2
                            }, RetList2);
                            if (Status)
                            {
                                if (RetList2.Count >= 0)
                                {
                                    TextValue = "";
                                }
                                else
                                {
                                    TextValue = TextValue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed read of one channel empties Text, and the loop goes on to the
                        // next channel with Status false.
                        Text = "";
                        TextValue = TextValue;
                    }
                }
            }
            else
            {
                Status = false;
            }
            return Status;
        }

        /// <summary>
        /// 写 TCP
        /// </summary>
        /// <returns></returns>
        private bool _dosaveslottcp()
        {
            TcpPara06_W_1byte Cmd = new TcpPara06_W_1byte();

            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;

            byte j2 = 8;
            byte j1 = 0;

            string sv = "";
            // Only a lowercase "0x" is accepted here, unlike the serial path. Without the prefix,
            // or with hex that does not fit a byte, Status is set false.
            if (TextValue.Contains("0x"))
            {
                sv = TextValue.Substring(2);
            }
            else
            {
                Status = false;
            }
            byte ov = 0;
            // With AllowHexSpecifier, byte.TryParse takes bare hex digits such as "A5". Values
            // above FF or any non-hex characters fail.
            if (Status && !byte.TryParse(sv, System.Globalization.NumberStyles.AllowHexSpecifier, null, out ov))
            {
                Status = false;
            }

            // ov stays 0 when parsing failed, and the call still receives the argument list with
            // Status false as its first argument.
            Status = Cmd._DoCmd(Status, new List<object>() 
            { 
                new byte[] { (byte)card, (byte)(slot + 1) }, 
                (byte)j2,
                (byte)j1, 
                (byte)ov
            }, RetList);
            if (Status)
            {

                // Only an empty reply clears the entry.
                if (RetList.Count == 0)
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
            return Status;
        }

        /// <summary>
        /// 检查输入
        /// </summary>
        /// <returns></returns>
        private bool _checkinput()
        {
            bool ret = false;
            // Input without an 0x or 0X prefix is rejected. Hex after the prefix that does not fit
            // a byte is rejected too.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string sv = TextValue.Substring(2);
                byte ov;
                // Example: "0x5A" gives sv "5A" and passes, while "0x1FF" and "0xZZ" fail.
                if (byte.TryParse(sv, System.Globalization.NumberStyles.AllowHexSpecifier, null, out ov) && ov >= 0 && ov <= 0xff)
                {
                    ret = true;
                }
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
