/*
 * Reads and writes a slot's scaled lower value as a signed 16-bit number sent high byte first. In
 * slot MSlave mode, the serial path reads with Cmd2_122 and writes with Cmd2_123, and the TCP path
 * uses the TcpPara03 2-byte read and write. The other overrides fail or hand back their flag
 * without I/O. Reads show the number in Text and clear TextValue. Saves first pass TextValue
 * through _checkinput, then convert it, send it and clear the entry once the reply meets that
 * path's success rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    ///标度变换下限值
    /// </summary>
    public class TDPI_ScaledLowerValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Scaled Lower Value"; }
        }

        /// <summary>
        /// Non-slot master and MSlave modes do not carry this value, so update and save fail here.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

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
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                // Validation has to come first, because the save converts TextValue with
                // Convert.ToInt16, which throws on text that is not a number.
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
            AddCommand.Cmd2_122 cmd = new AddCommand.Cmd2_122();
            bool bRet = true;
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            byte DataIndex = (byte)0;
            //收到数据包
            List<object> retPacket = new List<object>();
            bRet = cmd._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex }, retPacket);
            if (bRet)
            {
                // A reply shorter than three entries leaves Text empty, and the read returns true.
                if (retPacket.Count < 3) { }
                else
                {
                    // The cast to Int16 makes the top bit a sign bit. For example, [1] = 0xFF and
                    // [2] = 0x9C give 0xFF9C = 65436, which is read as -100.
                    Int16 value = (Int16)((((byte)retPacket[1]) << 8) + (byte)retPacket[2]);
                    this.Text = (value.ToString());
                }
            }
            return bRet;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_2byte cmd = new TcpPara03_R_2byte();
            bool bRet = true;
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            byte CmdType = 0x00;//1byte
            byte ItemType = (byte)0x00;//0x00 标度变换下限
                                       //收到数据包
            List<object> retPacket = new List<object>();
            // The TCP address sends the slot index plus one, while the serial path sends it
            // unchanged.
            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[] { (byte)Cid, (byte)(Sid + 1) }, CmdType, ItemType }, retPacket);
            if (bRet)
            {
                if (retPacket.Count < 2) { }
                else
                {
                    // Here the value starts at retPacket[0], with no leading byte.
                    Int16 value = (Int16)((((byte)retPacket[0]) << 8) + (byte)retPacket[1]);
                    this.Text = (value.ToString());
                }
            }
            return bRet;
        }

        private bool _dosaveslot()
        {
            AddCommand.Cmd2_123 cmd = new AddCommand.Cmd2_123();
            bool bRet = true;
            //收到数据包
            List<object> retPacket = new List<object>();
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            byte DataIndex = (byte)0;
            Int16 value = (Int16)Convert.ToInt16(this.TextValue);
            // For example, -100 gives -100 & 0xFF = 0x9C and (-100 & 0xFF00) >> 8 = 0xFF, the pair
            // the read turns back into -100.
            byte byte0 = (byte)(value & 0xFF);
            byte byte1 = (byte)((value & 0xFF00) >> 8);
            bRet = cmd._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex, byte1, byte0 }, retPacket);
            // A successful command clears Text, but TextValue is cleared only when the reply has
            // at least one entry.
            if (bRet)
            {
                Text = "";
                if (retPacket.Count < 1)
                {
                    this.TextValue = this.TextValue;
                }
                else
                {
                    this.TextValue = "";
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return bRet;
        }

        private bool _dosaveslottcp()
        {
            TcpPara03_W_2byte cmd = new TcpPara03_W_2byte();
            bool bRet = true;
            //收到数据包
            List<object> retPacket = new List<object>();
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            byte CmdType = (byte)0x00;
            byte ItemType = (byte)0x00;//标度变换下限
            Int16 value = (Int16)Convert.ToInt16(this.TextValue);
            byte byte0 = (byte)(value & 0xFF);
            byte byte1 = (byte)((value & 0xFF00) >> 8);

            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[] { (byte)Cid, (byte)(Sid + 1) }, CmdType, ItemType, byte1, byte0 }, retPacket);
            if (bRet)
            {
                // Empty feedback counts as success and clears both Text and TextValue; any
                // feedback keeps the entry.
                if (retPacket.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            return bRet;
        }

        private bool _checkinput()
        {
            bool ret = false;
            // Text that does not parse returns false.
            Int16 value;
            // The accepted range is -32767 to 32766, so -32768 and 32767 are refused even though
            // Int16 can hold them.
            if (Int16.TryParse(this.TextValue, out value) && value >= -32767 && value <= 32766)
            {
                ret = true;

            }
            else
            { }
            return ret;
        }

        /// <summary>
        /// Nothing follows a refresh, so this step reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;
            return bRet;
        }
    }
}
