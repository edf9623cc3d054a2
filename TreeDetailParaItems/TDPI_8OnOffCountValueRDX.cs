/*
 * Reads the channel 8 ON/OFF counter of a slot device and writes zero to it in place of a typed
 * value. The serial path reads with Cmd2_80 and writes with Cmd2_76, and the slave TCP path reads
 * with TcpPara03_R_4byte and writes with TcpPara04_W. Reads put a four-byte big-endian count in
 * Text. Writes send only zero bytes, so TextValue is never parsed and no input check runs. Card
 * and slot are read from TDIInfo_List on each call, and the TCP path sends the slot index plus
 * one.
 */
using Quabelix;
using Quabelix.Props;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Quabelix;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    //Ch8:ON/OFF计数值用RDX命令更改

    /// <summary>
    /// 新增
    /// </summary>
    public class TDPI_8OnOffCountValueRDX : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Ch8:ON/OFF Counter Value";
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

        /// <summary>
        /// This goes straight to the write because the bytes sent are constants.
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

        /// <summary>
        /// 读取从站通道8的参数
        /// </summary>
        /// <returns></returns>
        private bool _doupdateslot()
        {
            // Clearing first means a failed read shows nothing rather than an older count.
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_80 Cmd = new Quabelix.AddCommand.Cmd2_80();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content; ;
            int j = 8;
            Status = Cmd._DoCmd(Status, new List<object>() { card, slot, j }, RetList);

            if (Status)
            {
                Text = "";
                // Five values are needed. Element 0 is ignored, and elements 1 to 4 form the
                // count, most significant first. Example: 0x00, 0x00, 0x27, 0x10 give 39 × 256 +
                // 16 = 10000. A top byte of 0x80 or above gives a negative int.
                if (RetList.Count >= 5)
                {

                    int v = ((byte)RetList[1] << 24) + ((byte)RetList[2] << 16) + ((byte)RetList[3] << 8) + (byte)RetList[4];
                    Text = v.ToString();
                }
                else
                {
                    // "--" marks a successful call whose reply was too short.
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

            TcpPara03_R_4byte Cmd = new TcpPara03_R_4byte();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte j = 8;
            byte j1 = 0;
            // The first argument is a byte array of card and slot plus one, so slot index 2 goes
            // out as 3. Channel 8 and a zero byte follow.
            Status = Cmd._DoCmd(Status, new List<object>() { new byte[] { (byte)card, (byte)(slot + 1) }, (byte)j, (byte)j1 }, RetList);
            if (Status)
            {

                // Here the count starts at element 0, not element 1, so 0x00, 0x00, 0x27, 0x10
                // give 10000. With fewer than four values Text stays empty.
                if (RetList.Count >= 4)
                {
                    int v = ((byte)RetList[0] << 24) + ((byte)RetList[1] << 16) + ((byte)RetList[2] << 8) + (byte)RetList[3];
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
            Quabelix.AddCommand.Cmd2_76 Cmd2_76 = new Quabelix.AddCommand.Cmd2_76();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int x = 8;
            // Four zero bytes follow card, slot and channel 8, and TextValue is not used.
            Status = Cmd2_76._DoCmd(Status, new List<object>() 
            { 
                card, 
                slot, 
                x, 
                (byte)0x00, 
                (byte)0x00, 
                (byte)0x00,  
                (byte)0x00
        }, RetList);
            if (Status)
            {
                Text = "";
                // A successful write with any reply values empties both Text and the entry.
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
            // The entry is cleared before the call, so whatever was typed is gone even if the
            // write fails.
            TextValue = "";

            TcpPara04_W Cmd = new TcpPara04_W();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte j = 8;
            byte j1 = 0;

            // The payload after the address, channel 8 and the zero byte is a single 0x00.
            Status = Cmd._DoCmd(Status, new List<object>() 
            { 
                new byte[] { (byte)card, (byte)(slot + 1) }, 
                (byte)j,(byte)j1,(byte)0x00
            }, RetList);
            if (Status)
            {

                // Only an empty reply list clears Text. A reply with values, or a failed call,
                // keeps the last count that was read on show.
                if (RetList.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }
            }
            else
            {
                Text = Text;
            }
            return Status;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
