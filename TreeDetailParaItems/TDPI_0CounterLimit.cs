/*
 * Reads and writes a per-slot 16-bit setting shown under the label "Ch0:Counter Limit
 * Value(1k-65000k)". The value is kept as decimal text in Text and TextValue. Each override takes
 * the result so far in ret and does work only when it is true. The slot update paths read over the
 * serial command Cmd2_84, and the slave TCP update reads over TcpPara08_R_2byte. The slot saves
 * and the slave TCP save first check TextValue with _checkinput, then write it with Cmd2_79 or
 * TcpPara08_W_2byte. The non-slot master and slave paths return false, and the master TCP slot
 * paths hand ret back without sending anything.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0CounterLimit : TreeDetailParaItem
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
        /// Returns false for the non-slot master path whatever ret holds, so no read is made there.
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
        /// The master TCP update sends nothing and only passes the incoming result on.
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
                // Validation runs before the write, so _dosaveslot only sees text that parses to a
                // number from 1 to 65000.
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
        /// The master TCP save writes nothing; a true ret comes back unchanged.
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
            // Both fields are cleared first, so a failed or short read never leaves an earlier
            // value on screen.
            Text = "";
            TextValue = "";
            Cmd2_84 cmd = new Cmd2_84();

            bool b = true;

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int para = 0;

            List<object> cmd_return = new List<object>();

            // Sends the channel, the slot index and a zero parameter. Here slotindex goes out as
            // it is, unlike the TCP path, which adds 1.
            b = cmd._DoCmd(b, new List<object>() { CH, slotindex, para }, cmd_return);

            if (b)
            {
                List<Prop_Text> props = new List<Prop_Text>();

                Text = "";

                if (cmd_return.Count >= 3)
                {
                    // The value is in reply bytes 1 and 2, high byte first; byte 0 is not part of
                    // it. For example, 0x03 and 0xE8 give 3 * 256 + 232 = 1000.
                    int tuval = (int)((byte)cmd_return[1] << 8 | (byte)cmd_return[2]);

                    Text = tuval.ToString();
                }
                else
                {
                    // A successful reply shorter than three bytes shows "--", and the method still
                    // returns true.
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

            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte lsb = (byte)0x00;
            byte msb = (byte)0x00;

            // The TCP frame carries the channel and slotindex + 1, so slot index 0 is sent as 1.
            // Two zero bytes follow.
            b = cmd._DoCmd(b, new List<object>() { new byte[] { (byte)CH, (byte)(slotindex + 1) }, lsb, msb }, cmd_return);

            if (b)
            {
                // This reply holds the value in bytes 0 and 1, high byte first. With fewer than
                // two bytes, Text stays empty and the result is still true.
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

            // _checkinput has already limited TextValue to 1..65000, so this conversion fits. For
            // example, 65000 is 0xFDE8, which gives msb 0xFD and lsb 0xE8.
            UInt16 su16 = Convert.ToUInt16(TextValue);
            byte lsb = (byte)(su16 & 0x00ff);
            byte msb = (byte)((su16 & 0xff00) >> 8);

            // The high byte is sent before the low byte, after the zero parameter.
            b = cmd._DoCmd(b, new List<object>() { CH, slotindex, para, msb, lsb }, cmd_return);

            if (b)
            {
                List<Prop_Text> props = new List<Prop_Text>();

                Text = "";

                // On success Text is cleared. TextValue is cleared only when the device returned
                // at least one byte; otherwise the typed value stays.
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
            TcpPara08_W_2byte cmd = new TcpPara08_W_2byte();

            bool b = true;

            List<object> cmd_return = new List<object>();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte lsb = (byte)0x00;
            byte msb = (byte)0x00;

            UInt16 su16 = Convert.ToUInt16(TextValue);
            byte lsb1 = (byte)(su16 & 0x00ff);
            byte msb1 = (byte)((su16 & 0xff00) >> 8);

            // The two zero bytes come before the value, which again goes high byte first; 1000
            // sends 0x03 and then 0xE8.
            b = cmd._DoCmd(b, new List<object>() { new byte[] { (byte)CH, (byte)(slotindex + 1) }, (byte)lsb, (byte)msb, (byte)msb1, (byte)lsb1 }, cmd_return);

            if (b)
            {
                // On this path an empty successful reply counts as done and clears both fields; a
                // non-empty reply keeps what was typed.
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
        /// Empty or non-numeric text returns false. Zero is rejected, since the label's range
        /// starts at 1k.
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
        /// No extra step runs after an update; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool res = true;

            return res;
        }

    }
}
