/*
 * Shows and changes the channel 8 counter limit of a slot device, reading it as a two-byte
 * big-endian number into Text and writing the number typed into TextValue. The serial path reads
 * with Cmd2_84 and writes with Cmd2_79, and the slave TCP path uses TcpPara02_R_2byte and
 * TcpPara02_W_2byte. Each save runs _checkinput before any write, so only 1 to 65000 reaches the
 * device. Every command call takes the running Status, an argument list and a list it fills with
 * reply values, and its return becomes the new Status. Card and slot come from TDIInfo_List, and
 * the TCP path addresses the slot as its index plus one.
 */
using Quabelix;
using Quabelix.Props;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Quabelix;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    //Ch8:计数器设定值用RDX命令更改

    /// <summary>
    /// 新增
    /// </summary>
    public class TDPI_8CounterLimitRDX : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Ch8:Counter Limit Value(1k-65000k)";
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
                // Validation comes before the write so that _dosaveslot can convert TextValue to
                // UInt16 without a format or overflow exception.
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

        /// <summary>
        /// The TCP save path calls _checkinput first, so the 1 to 65000 range is enforced here
        /// too.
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

        /// <summary>
        /// 读取从站通道8的参数
        /// </summary>
        /// <returns></returns>
        private bool _doupdateslot()
        {
            // Both fields are cleared first so that a failed read leaves the display empty rather
            // than showing an older value.
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_84 Cmd = new Quabelix.AddCommand.Cmd2_84();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content; ;
            int j = 8;
            // The arguments are card, slot and channel number 8, passed as boxed ints.
            Status = Cmd._DoCmd(Status, new List<object>() { card, slot, j }, RetList);

            if (Status)
            {
                List<Prop_Text> props = new List<Prop_Text>();
                Text = "";
                // Reply element 0 is not used, and elements 1 and 2 hold the high and low bytes.
                // Each element is unboxed as a byte, so the reply must hold bytes there. Example:
                // 0x03 and 0xE8 give 3 × 256 + 232 = 1000.
                if (RetList.Count >= 3)
                {

                    int v = ((byte)RetList[1] << 8) + (byte)RetList[2];
                    Text = v.ToString();
                }
                else
                {
                    // A successful call with fewer than three reply values shows "--", which keeps
                    // a short reply apart from a failed call, which leaves Text empty.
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

            TcpPara02_R_2byte Cmd = new TcpPara02_R_2byte();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte j = 8;
            byte j1 = 0;
            // The TCP address is a two-byte array of card and slot plus one, followed by channel 8
            // and a zero byte, so slot 0 is sent as 1.
            Status = Cmd._DoCmd(Status, new List<object>() { new byte[] { (byte)card, (byte)(slot + 1) }, (byte)j, (byte)j1 }, RetList);
            if (Status)
            {

                // Unlike the serial reply, the value starts at element 0, so 0x03 and 0xE8 give
                // 1000. With fewer than two values Text stays empty.
                if (RetList.Count >= 2)
                {

                    int v = ((byte)RetList[0] << 8) + (byte)RetList[1];
                    Text = v.ToString();
                }
                else
                {

                }
            }
            return Status;
        }



        /// <summary>
        /// 写从站通道8的参数
        /// </summary>
        /// <returns></returns>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 Cmd2_79 = new Quabelix.AddCommand.Cmd2_79();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int x = 8;
            // _checkinput must already have accepted TextValue, because Convert.ToUInt16 throws on
            // empty or non-numeric text. The 1 to 65000 range fits a UInt16.
            int lcolimit = Convert.ToUInt16(TextValue);
            // Splits the value into bytes, so 1000 gives bv0 = 0xE8 and bv1 = 0x03. The 0x00ff00
            // mask keeps bits 8 to 15, which is every bit above the low byte that a value up to
            // 65000 can have.
            byte bv0 = (byte)(lcolimit & 0x00ff);
            byte bv1 = (byte)((lcolimit & 0x00ff00) >> 8);
           
            // The high byte is sent before the low byte, the same order in which the read decodes
            // them.
            Status = Cmd2_79._DoCmd(Status, new List<object>() 
            { 
                card, 
                slot, 
                x, 
                bv1,     
                bv0
            }, RetList);
            if (Status)
            {
                List<Prop_Text> props = new List<Prop_Text>();
                Text = "";
                // When the call succeeds with any reply value, the entry is cleared and Text is
                // emptied rather than set to the written value.
                if (RetList.Count >= 1)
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
        /// 写 TCP
        /// </summary>
        /// <returns></returns>
        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte Cmd = new TcpPara02_W_2byte();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte j = 8;
            byte j1 = 0;

            // The same parse applies here, after the same range check.
            int lcolimit = Convert.ToUInt16(TextValue);
            byte bv0 = (byte)(lcolimit & 0x00ff);
            byte bv1 = (byte)((lcolimit & 0x00ff00) >> 8);

            // The byte order matches the serial write. After the address, channel 8 and the zero
            // byte come the high byte and then the low byte.
            Status = Cmd._DoCmd(Status, new List<object>()
            {
                new byte[] { (byte)card, (byte)(slot + 1) }, 
                (byte)j,
                (byte)j1,
                (byte)bv1,
                (byte)bv0
            }, RetList);
            if (Status)
            {

                // Here success means an empty reply list, and only then are Text and TextValue
                // cleared. Any reply values leave the entry in place.
                if (RetList.Count == 0)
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
            return Status;
        }

        /// <summary>
        /// 检查输入
        /// </summary>
        /// <returns></returns>
        private bool _checkinput()
        {
            bool ret = false;

            // Empty or non-numeric input returns false.
            int v;
            // Example: "65000" passes, while "65001" and "0" fail.
            if (int.TryParse(TextValue, out v) && v <= 65000 && v >= 1)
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
