/*
 * Shows and edits a per-slot 16-bit value under the label "Ch0:Counter Limit Value(1k-65000k)",
 * held as decimal text in Text and TextValue. Every override gets the result so far in ret and
 * acts only when it is true. Slot reads go through _doupdateslot over Cmd2_84, and the slave TCP
 * read goes through _doupdateslottcp over TcpPara02_R_2byte. Slot saves and the slave TCP save run
 * _checkinput on TextValue before writing with Cmd2_79 or TcpPara02_W_2byte. Non-slot master and
 * slave paths return false, and the master TCP slot paths return ret untouched.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch0:Counter Limit Value(1k-65000k)";
            }
        }

        #region 更新和保存操作 覆盖列表基类

        /// <summary>
        /// The non-slot master read reports false even when ret is true.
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
        /// Nothing is read on the master TCP slot path; the incoming result is passed straight
        /// back.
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
        

        #endregion

        #region 更新和保存操作 覆盖列表子类-总配
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-desub
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-总配
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // The range check gates the write, so _dosaveslot is reached only with text from 1
                // to 65000.
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }

            return ret;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-desub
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
        #endregion


        /// <summary>
        /// The master TCP save sends nothing and keeps ret as it came in.
        /// </summary>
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

        #region 专用函数
        private bool _doupdateslot()
        {
            // Clearing both fields up front means a failed read leaves the field blank rather than
            // showing the old value.
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();

            bool b = true;

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int para = 0;

            List<object> cmd_return = new List<object>();

            // The serial read takes the channel, the unmodified slot index and a zero parameter.
            b = cmd._DoCmd(b, new List<object>() { CH, slotindex, para }, cmd_return);

            if (b)
            {
                List<Prop_Text> props = new List<Prop_Text>();

                Text = "";

                if (cmd_return.Count >= 3)
                {
                    // Reply byte 0 is skipped; bytes 1 and 2 make the value, high byte first. For
                    // example, 0x01 and 0x2C give 256 + 44 = 300.
                    int tuval = (int)((byte)cmd_return[1] << 8 | (byte)cmd_return[2]);

                    Text = tuval.ToString();
                }
                else
                {
                    // A successful but short reply displays "--" while true is still returned.
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            

            return b;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara02_R_2byte cmd = new TcpPara02_R_2byte();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte lsb = (byte)0x00;
            byte msb = (byte)0x00;

            // TCP addressing uses slotindex + 1 in the second byte, so slot index 2 goes out as 3.
            // Two zero bytes are added after the address.
            b = cmd._DoCmd(b, new List<object>() { new byte[] { (byte)CH, (byte)(slotindex + 1) }, lsb, msb }, cmd_return);

            if (b)
            {
                // In the TCP reply the value starts at byte 0. A reply under two bytes leaves Text
                // empty, and b stays true.
                if (cmd_return.Count >= 2)
                {
                    int tuval = (int)((byte)cmd_return[0] << 8 | (byte)cmd_return[1]);

                    Text = tuval.ToString();
                }
            }
            return b;
        }

        private bool _dosaveslot()
        {
            Cmd2_79 cmd = new Cmd2_79();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;

            int para = 0;

            // The earlier range check keeps TextValue within 1..65000, so it fits an unsigned
            // 16-bit value. For example, 1000 = 0x03E8 splits into msb 0x03 and lsb 0xE8.
            UInt16 su16 = Convert.ToUInt16(TextValue);
            byte lsb = (byte)(su16 & 0x00ff);
            byte msb = (byte)((su16 & 0xff00) >> 8);

            // The parameter order is channel, slot, zero, then high byte before low byte.
            b = cmd._DoCmd(b, new List<object>() { CH, slotindex, para, msb, lsb }, cmd_return);

            if (b)
            {
                List<Prop_Text> props = new List<Prop_Text>();

                Text = "";

                // After a successful write Text is cleared, and TextValue is cleared only if the
                // reply holds at least one byte.
                if (cmd_return.Count >= 1)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = this.TextValue;
                }
            }
            else
            {
                TextValue = this.TextValue;
            }

            return b;
        }

        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte cmd = new TcpPara02_W_2byte();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte lsb = (byte)0x00;
            byte msb = (byte)0x00;

            UInt16 su16 = Convert.ToUInt16(TextValue);
            byte lsb1 = (byte)(su16 & 0x00ff);
            byte msb1 = (byte)((su16 & 0xff00) >> 8);

            // The address bytes and two zero bytes precede the value, which goes high byte first.
            b = cmd._DoCmd(b, new List<object>() { new byte[] { (byte)CH, (byte)(slotindex + 1) }, (byte)lsb, (byte)msb, (byte)msb1, (byte)lsb1 }, cmd_return);

            if (b)
            {
                // An empty successful TCP reply clears both fields; any returned bytes leave the
                // typed value in place.
                if (cmd_return.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = this.TextValue;
                }
            }
            else
            {
                TextValue = this.TextValue;
            }

            return b;
        }

        /// <summary>
        /// Empty or non-numeric text returns false. Only 1 to 65000 passes, which also fits in the
        /// unsigned 16-bit value written later.
        /// </summary>
        private bool _checkinput()
        {
            bool res = false;

            int ans;

            if (int.TryParse(TextValue, out ans) && ans >= 1 && ans <= 65000)
            {
                res = true;
            }
            else
            {           
            }

            return res;
        }
        #endregion

        /// <summary>
        /// There is no post-update work; this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool res = true;

            return res;
        }

    }
}
