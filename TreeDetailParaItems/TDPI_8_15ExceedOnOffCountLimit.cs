/*
 * Shows one exceeded-ON/OFF-limit flag for each of channels 8 to 15 of a slot device, packed into
 * a byte displayed as "0x" and two hex digits, with channel 8 at bit 0. The serial read asks each
 * channel with Cmd2_81 and takes bit 4 of reply byte 1. The slave TCP read gets the packed byte in
 * one call to TcpPara0B_R_1byte. The save overrides send nothing to the device, so the item only
 * displays values. _saveSlotMaster returns false, and _saveSlotMSlave passes its input through.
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
    //Ch15-8:ExceedOn/OffCountLimit用RPA指令执行并写入

    /// <summary>
    /// 新增
    /// </summary>
    public class TDPI_8_15ExceedOnOffCountLimit : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Ch 15-8:Exceeded ON/OFF Counter Limit";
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
            return false;
        }

        /// <summary>
        /// Returns the incoming result unchanged, so a save in this mode succeeds exactly when ret
        /// came in true.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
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
            // Only Text is cleared here, and TextValue is left as it was.
            Text = "";
            Quabelix.AddCommand.Cmd2_81 Cmd = new Quabelix.AddCommand.Cmd2_81();
            bool Status = true;
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
     
            List<int> Vs = new List<int>();
            Vs.Clear();
            // Channels 8 to 15 are read in turn. A failed call sets Status false, and the later
            // channels are not asked.
            for (int i = 8; i < 16; i++)
            {
                if (Status)
                {
                    List<object> RetList = new List<object>();
                    RetList.Clear();
                    Status = Cmd._DoCmd(Status, new List<object>() { card, slot, i }, RetList);

                    if (Status)
                    {
                        if (RetList.Count >= 3)
                        {
                            // The binary string converts to 0x10, so this keeps bit 4 and shifts
                            // it down to 0 or 1.
                            Vs.Add((((byte)RetList[1] & Convert.ToByte("00010000", 2)) >> 4));
                        }
                    }
                }
            }
            if (Status)
            {
                Text = "";
                // Any short reply leaves fewer than eight entries, and then "--" is shown.
                // Example: bits set only for channels 9 and 15 give 0x02 + 0x80 = 0x82.
                if (Vs.Count >= 8)
                {
                    byte v = (byte)((int)Vs[0] +
                    (int)(Vs[1] << 1) +
                    (int)(Vs[2] << 2) +
                    (int)(Vs[3] << 3) +
                    (int)(Vs[4] << 4) +
                    (int)(Vs[5] << 5) +
                    (int)(Vs[6] << 6) +
                    (int)(Vs[7] << 7)
                    );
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

            TcpPara0B_R_1byte Cmd = new TcpPara0B_R_1byte();
            bool Status = true;
            List<object> RetList = new List<object>();
            int card = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte j = 8;
            byte j1 = 0;
            // The slot goes out as its index plus one, after the card, and 8 and a zero byte
            // follow.
            Status = Cmd._DoCmd(Status, new List<object>() { new byte[] { (byte)card, (byte)(slot + 1) }, (byte)j, (byte)j1 }, RetList);
            if (Status)
            {

                // Element 0 already holds all eight channels, so it is formatted directly, and 130
                // is shown as "0x82".
                if (RetList.Count >= 1)
                {
                    byte v = (byte)RetList[0];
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
            // Returns true without sending any command.
            return Status;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
