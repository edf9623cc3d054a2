/*
 * Reads and sets one slot's device ID, a number up to 16777215, over TCP: only the slot MSlave TCP
 * update and save do work, and the other overrides shown return false. Saving first validates
 * TextValue with _checkinput, so the TCP write runs only for whole numbers from 0 to 16777215.
 * Reads assemble four reply bytes, high first, into an int shown in Text. Writes split TextValue
 * into four bytes in the same order.
 */
using System;
using System.Collections.Generic;
using Quabelix;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// AMS Device_ID Set=0～16777215
    /// </summary>
    public class TDPI_DevieceIdAMS : Quabelix.TreeDetailParaItems.TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Device ID";
            }
        }
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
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
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Validation must come before _dosaveslottcp, because Convert.ToInt32 there throws on
        /// empty or non-numeric text instead of returning false.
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
            return false;
        }
        /// <summary>
        /// Non-TCP read split across two commands: Cmd2_91 supplies the two high bytes and Cmd2_92
        /// the two low bytes, each taken from reply entries 1 and 2.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_91 cmder1 = new Cmd2_91();
            Cmd2_92 cmder2 = new Cmd2_92();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int nObj = 0;
            List<object> outpara1 = new List<object>();
            List<object> outpara2 = new List<object>();
            ret = cmder1._DoCmd(ret, new List<object> { channel, slotno, nObj }, outpara1); 
            // The result of the first command is passed into the second as its incoming flag.
            ret = cmder2._DoCmd(ret, new List<object> { channel, slotno, nObj }, outpara2);

            if (ret && outpara1.Count >= 3 && outpara2.Count >= 3)
            {
                // For example, entries 0x00 and 0x0F from the first reply and 0x42 and 0x40 from
                // the second give 0x000F4240, shown as 1000000.
                int value = (((byte)outpara1[1]) << 24) + (((byte)outpara1[2]) << 16) + (((byte)outpara2[1]) << 8) + (byte)(outpara2[2]);
                this.Text = value.ToString();
            }
            return ret;
        }
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            bool ret = true;
            TcpPara09_R_4byte cmder = new TcpPara09_R_4byte();
            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte nObj = 0;
            byte emptyByte = 0;
            // Addresses the slot as index plus one, followed by object 0 and a zero byte. The
            // reply is four bytes, high byte first.
            ret = cmder._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotno+1)}, nObj, emptyByte }, outpara);
            if (ret)
            {
                if (outpara.Count >= 4)
                {
                    // For example, bytes 0x00, 0xFF, 0xFF, 0xFF give 16777215, the top of the
                    // range _checkinput accepts.
                    int value = (((byte)outpara[0]) << 24) + (((byte)outpara[1]) << 16) + (((byte)outpara[2]) << 8) + (byte)(outpara[3]);
                    this.Text = value.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// Non-TCP write with Cmd2_71: the value's four bytes are sent with the fixed attribute
        /// 0x08 placed between the second and third, in the order value3, value2, attr, value1,
        /// value0.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_71 cmder1 = new Cmd2_71();
            bool ret = true;

            //格式化数据
            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int obj = 0;//固定值
            byte attr = 0x08;//固定值
            // Convert.ToInt32 throws on non-numeric text.
            int value = Convert.ToInt32(this.TextValue);
            // Splits the value low to high: 1000000 (0x000F4240) gives value0 0x40, value1 0x42,
            // value2 0x0F and value3 0x00.
            byte value0 = (byte)(value & 0x000000ff);
            byte value1 = (byte)((value & 0x0000ff00) >> 8);
            byte value2 = (byte)((value & 0x00ff0000) >> 16);
            byte value3 = (byte)((value & 0xff000000) >> 24);
            ret = cmder1._DoCmd(ret, new List<object> { channel, slotno, obj, value3,value2,attr,value1,value0}, outpara);
            if (ret)
            {
                this.Text = "";
                if (outpara.Count >= 1)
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
            TcpPara09_W_4byte cmder = new TcpPara09_W_4byte();
            bool ret = true;
            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte nObj = 0;
            byte emptyByte = 0;

            int value = Convert.ToInt32(this.TextValue);
            byte value0 = (byte)(value & 0x000000ff);
            byte value1 = (byte)((value & 0x0000ff00) >> 8);
            byte value2 = (byte)((value & 0x00ff0000) >> 16);
            byte value3 = (byte)((value & 0xff000000) >> 24);

            // The bytes go out high first, after the address, object 0 and a zero byte, so 1000000
            // is sent as 0x00, 0x0F, 0x42, 0x40.
            ret = cmder._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotno + 1) }, nObj, emptyByte, value3, value2, value1, value0 }, outpara);
            if (ret)
            {
                // An empty reply marks success and clears Text and TextValue. Any returned data
                // leaves the entered value in place.
                if (outpara.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            return ret;
        }

        /// <summary>
        /// Accepts 0 to 16777215 inclusive. Empty or non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int num;
            if (int.TryParse(this.TextValue, out num) && num >= 0 && num <= 16777215)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// No step follows an update, so this always reports true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }


    }
}
