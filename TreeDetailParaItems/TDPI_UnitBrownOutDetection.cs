/*
 * Defines four parameter items, all derived from TreeDetailParaItem, that read and write one
 * device setting by overriding the base class's update and save hooks. Each hook takes the result
 * of earlier steps and returns a new one, and the hooks an item does not handle just return false.
 * An update clears the shown value and sends a read command with the channel from TDIInfo_List
 * (plus the slot on TCP paths). It then decodes the reply bytes into Text: a 16-bit number, or a
 * Disable/Enable entry taken from Itemm. A save encodes TextValue or Item_Selected, sends a write
 * command and clears those fields when the reply passes that path's success check. The serial
 * Disable/Enable saves read the current bytes first and change only bit 7, so the other bits go
 * back as they were.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;


namespace Quabelix.TreeDetailParaItems
{
    #region Unit AD Update Time
    /// <summary>
    /// Reads and writes one two-byte number. Only the MSlave and MSlaveTCP hooks do work; every
    /// other update and save hook here returns false whatever its input.
    /// </summary>
    public class TDPI_UnitADUpdateTimeAnalog : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Unit:AD Update Time"; } }
        /// <summary>
        /// Each hook gets the earlier result as ret. The hooks in this file that do work run their
        /// step only when ret is already true, so a false input passes straight through.
        /// </summary>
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
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Validation runs before the write, so _dosaveremote only converts text that _checkinput
        /// has accepted. A rejected value returns false and nothing is sent.
        /// </summary>
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
            }
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Same order as _saveMSlave, with the TCP write in place of the serial one.
        /// </summary>
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
            }
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Serial read. It clears the shown text first so a failed read never leaves the old value
        /// on screen, then fills Text from the reply or with "--".
        /// </summary>
        private bool _doupdateremote()
        {
            Text = "";
            TextValue = "";
            Cmd2_87 cmd2_87 = new Cmd2_87();
            bool ret = true;
            // The cast unboxes Content, so it throws InvalidCastException unless Content holds a
            // boxed Int32.
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 flag = 0x00;
            Byte slaveUnit = 100;
            List<object> output = new List<object>();
            // _DoCmd takes the incoming ret and an argument list (here the channel, a zero flag
            // and the fixed unit byte) and puts the reply items into output.
            ret = cmd2_87._DoCmd(ret, new List<object>() { channelArg, flag, slaveUnit }, output);
            if(ret)
            {
                // The value sits in output[1] and output[2], so at least three items are needed;
                // output[0] is not used here.
                if(output.Count >= 2+1)
                {
                    // High byte first: output[1] = 0x01 and output[2] = 0xF4 give 256 + 244 = 500.
                    // Each item must be a boxed Byte or the cast throws.
                    Int32 time = (((Byte)output[1])<<8)+((Byte)output[2]);
                    Text = time.ToString();
                }
                else
                {
                    // A short reply keeps ret true but shows "--".
                    Text = "--";
                }
            }
            else
            {
                Text = "--";
                // Only the failed-command branch resets Item_Selected; a short reply leaves it as
                // it was.
                Item_Selected = -1;
            }
            return ret;
        }
        /// <summary>
        /// TCP counterpart of _doupdateremote. Here the value starts at the first reply item
        /// instead of the second.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            TextValue = "";
            TcpPara06_R_2byte tcp06 = new TcpPara06_R_2byte();
            bool ret = true;
            List<object> output = new List<object>();
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotArg = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//起始参数地址
            // Channel and slot go out as one byte each. The (Byte) casts keep only the low 8 bits,
            // so channel 260 would be sent as 4.
            ret = tcp06._DoCmd(ret, new List<object>() { new Byte[] { (Byte)channelArg, (Byte)slotArg }, slaveUnit, paraStart }, output);
            if (ret)
            {
                // Unlike the serial read, a short reply leaves Text empty rather than "--", and a
                // failed command leaves only the cleared fields.
                if (output.Count >= 1 + 1)
                {
                    // output[0] = 0x00 and output[1] = 0x64 give 100.
                    Int32 time = (((Byte)output[0]) << 8) + ((Byte)output[1]);
                    Text = time.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial write of TextValue as two bytes. It is reached only through _saveMSlave, after
        /// _checkinput has passed.
        /// </summary>
        private bool _dosaveremote()
        {
            #region 0x58 modification

            Cmd2_88 cmd2_88 = new Cmd2_88();
            bool ret = true;
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 flag = 0x00;
            Byte slaveUnit = 100;

            // _checkinput has limited the text to 20..60000, which fits in UInt16, so this
            // conversion does not overflow on that path.
            Int32 timevalue = Convert.ToUInt16(TextValue);
            // Splits the value into low and high bytes: 500 = 0x01F4 gives timevalue1 = 0xF4 and
            // timevalue2 = 0x01.
            Byte timevalue1 = (byte)(timevalue & 0x00ff);
            Byte timevalue2 = (byte)((timevalue & 0xff00) >> 8);

            List<object> output = new List<object>();
            // The high byte is sent before the low byte, the same order the read decodes.
            ret = cmd2_88._DoCmd(ret, new List<object>() { channelArg, flag, slaveUnit, timevalue2,timevalue1 }, output);
            // Success needs at least one reply item. Both fields are then cleared, so the next
            // update shows the value read back from the device.
            if (ret && output.Count >= 0 + 1)
            {
                Text = "";
                TextValue = "";
            }
            else
            {
                TextValue = TextValue;
            }
            #endregion

            return ret;
        }
        /// <summary>
        /// TCP write of the same two-byte value, sent high byte first after the channel/slot pair,
        /// the unit byte and the start byte.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            TcpPara06_W_2byte tcp06 = new TcpPara06_W_2byte();
            bool ret = true;
            List<object> output = new List<object>();
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotArg = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//起始参数地址

            Int32 timeValue = Convert.ToUInt16(TextValue);
            Byte timeValue1 = (byte)(timeValue & 0x00ff);
            Byte timeValue2 = (byte)((timeValue & 0xff00) >> 8);
            ret = tcp06._DoCmd(ret, new List<object>() { new Byte[] { (Byte)channelArg, (Byte)slotArg }, slaveUnit, paraStart,timeValue2,timeValue1 }, output);
            // This path treats an empty reply list as success whatever ret is, and returns ret
            // unchanged.
            if (output.Count == 0)
            {
                Text = "";
                TextValue = "";
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }
        /// <summary>
        /// Accepts TextValue only when it parses as an Int32 in the inclusive range 20..60000. For
        /// example, "19" and "60001" give false, while "20" and "60000" give true.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            // Text that is not a number returns false, so the write step is never reached.
            Int32 inputvalue;
            if (!Int32.TryParse(TextValue, out inputvalue))
            {
                return false;
            }
            // The empty branch leaves ret false for values outside the range.
            if ((inputvalue < 20) || (inputvalue > 60000))
            {
            }
            else
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Nothing runs after an update; the hook just reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    #endregion

    #region Unit Brown - out Detection for US1
    /// <summary>
    /// Shows bit 7 of a device byte as Disable or Enable and writes it back. Unlike the first item,
    /// its Master and MasterTCP hooks also work, using TCP commands that carry no channel or slot.
    /// </summary>
    public class TDPI_UnitBrownOutDetectionUS1 : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Unit:Brown-out Detection for US1"; } }
        /// <summary>
        /// Master and MasterTCP share _doupdatebasetcp, and their save hooks share _dosavebasetcp.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdatebasetcp();
            }
            return ret;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateMasterTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdatebasetcp();
            }
            return ret;
        }
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosavebasetcp();
            }
            return ret;
        }
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _saveMasterTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosavebasetcp();
            }
            return ret;
        }
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Rebuilds Itemm with "Disable" at index 0 and "Enable" at index 1, so a decoded 0 or 1
        /// indexes straight into it. The selection is reset to -1 so no earlier choice survives a
        /// reload.
        /// </summary>
        private bool _doupdateremote()
        {
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Text = "";
            Item_Selected = -1;
            Cmd2_85 cmd2_85 = new Cmd2_85();
            bool ret = true;
            Int32 v1 = (Int32)TDIInfo_List.Channel.Content;
            Int32 v2 = 0x00;
            List<object> output = new List<object>();
            // The arguments are the channel and 0x00; the flag is read from the top bit of the
            // reply's second item.
            ret = cmd2_85._DoCmd(ret, new List<object>() { v1, v2 }, output);
            if (ret)
            {
                if (output.Count >= 2 + 1)
                {
                    // Masks bit 7 and shifts it down. Convert.ToByte("10000000", 2) is 0x80, so
                    // output[1] = 0xC5 gives 1, shown as "Enable", and 0x45 gives 0, shown as
                    // "Disable".
                    Int32 v3 = (((Byte)output[1]) & System.Convert.ToByte("10000000", 2)) >> 7;
                    if (v3 == 0 || v3 == 1)
                    {
                        Text = Itemm[v3];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // This branch reports failure through ret, while the short-reply branch
                        // below keeps ret true.
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }
        /// <summary>
        /// TCP read where the first reply byte is the whole value rather than one bit of it.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;
            TcpPara00_R tcp00 = new TcpPara00_R();
            bool ret = true;
            List<object> output = new List<object>();
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotArg = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//起始参数地址
            ret = tcp00._DoCmd(ret, new List<object>() { new Byte[] { (Byte)channelArg, (Byte)slotArg }, slaveUnit, paraStart }, output);
            if (ret)
            {
                if (output.Count >= 1)
                {
                    Byte v = (Byte)output[0];
                    // Any byte other than 0 or 1 is treated as a failed read and shown as "--"; an
                    // empty reply leaves Text blank.
                    if (v == 0 || v == 1)
                    {
                        Text = Itemm[v];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Same as _doupdateremotetcp but sends two zero bytes where the channel and slot bytes go.
        /// </summary>
        private bool _doupdatebasetcp()
        {
            Text = "";
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;
            TcpPara00_R tcp00 = new TcpPara00_R();
            bool ret = true;
            List<object> output = new List<object>();
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//参数地址
            // new Byte[2] holds two zero bytes, and TDIInfo_List is not read on this path.
            ret = tcp00._DoCmd(ret, new List<object>() { new Byte[2], slaveUnit, paraStart }, output);
            if (ret)
            {
                if (output.Count >= 1)
                {
                    Byte v = (Byte)output[0];
                    if (v == 0 || v == 1)
                    {
                        Text = Itemm[v];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Read-modify-write: the current bytes are read first so the write changes only the flag
        /// bit. The other bits of that byte, and the byte after it, go back as the device had them.
        /// </summary>
        private bool _dosaveremote()
        {
            Cmd2_85 cmd2_85 = new Cmd2_85();
            Cmd2_86 cmd2_86 = new Cmd2_86();
            bool ret = true;
            Int32 v1 = (Int32)TDIInfo_List.Channel.Content;
            Int32 v2 = 0x00;
            // A value of -1 means no choice was made, so nothing is sent and the save reports
            // false.
            if (Item_Selected < 0)
            {
                return false;
            }
            Byte v = (byte)Item_Selected;
            List<object> output = new List<object>();
            ret = cmd2_85._DoCmd(ret, new List<object>() { v1, v2 }, output);
            if (ret)
            {
                if (output.Count >= 2 + 1)
                {
                    // Keeps bits 0-6 of the current byte and clears bit 7.
                    Byte v3 = (byte)(((byte)output[1]) & (0x7f));
                    // Puts the selection into bit 7: with 0x45 read, selection 1 gives 0x45 + 0x80
                    // = 0xC5 and selection 0 gives 0x45. The byte cast keeps only the selection's
                    // lowest bit after the shift, so 2 << 7 = 0x100 becomes 0x00.
                    Byte v4 = (byte)(v3 + (byte)(v << 7));
                    // The second data byte is sent back unchanged.
                    Byte v5 = (byte)output[2];
                    List<object> output2 = new List<object>();
                    output2.Clear();
                    // The write uses the same channel and 0x00 argument as the read, so both
                    // address the same data.
                    ret = cmd2_86._DoCmd(ret, new List<object>() { v1, v2, v4, v5 }, output2);
                    // The fields are cleared only when the write returns at least one item; an
                    // empty reply leaves Text and the selection as they were.
                    if (ret && output2.Count >= 0 + 1)
                    {
                        Text = "";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    // When the read fails or comes back short, the selection is kept so the save
                    // can be tried again.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }
        /// <summary>
        /// TCP write of the selection as a whole byte, sent after the channel/slot pair, the unit
        /// byte and the start byte.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            TcpPara00_W tcp00 = new TcpPara00_W();
            bool ret = true;
            List<object> output = new List<object>();
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotArg = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//起始参数地址
            if (Item_Selected < 0)
            {
                return false;
            }
            Byte v = (byte)Item_Selected;
            ret = tcp00._DoCmd(ret, new List<object>() { new Byte[] { (Byte)channelArg, (Byte)slotArg }, slaveUnit, paraStart, v }, output);
            if (ret)
            {
                // An empty reply counts as success here, unlike the serial write's check. If any
                // items come back, the selection stays in place.
                if (output.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            return ret;
        }
        /// <summary>
        /// Same write as _dosaveremotetcp, with two zero bytes in place of channel and slot.
        /// </summary>
        private bool _dosavebasetcp()
        {
            TcpPara00_W tcp00 = new TcpPara00_W();
            bool ret = true;
            List<object> output = new List<object>();
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//参数地址
            if (Item_Selected < 0)
            {
                return false;
            }
            Byte v = (byte)Item_Selected;
            ret = tcp00._DoCmd(ret, new List<object>() { new Byte[2], slaveUnit, paraStart, v }, output);
            if (ret)
            {
                if (output.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            return ret;
        }
        /// <summary>
        /// Nothing runs after an update; the hook just reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    #endregion

    #region Unit Brown - out Detection for US1Analog
    /// <summary>
    /// Uses the same Disable/Enable layout, serial commands and Collection_Name as the US1 item,
    /// but its TCP read and write use TcpPara02 commands. Its Master and MasterTCP hooks return ret
    /// without sending anything.
    /// </summary>
    public class TDPI_UnitBrownOutDetectionUS1Analog : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Unit:Brown-out Detection for US1"; } }
        protected override bool _updateMaster(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMaster(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _saveMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Same as the US1 serial read: channel and 0x00 are sent, and the flag comes from bit 7 of
        /// the reply's second item.
        /// </summary>
        private bool _doupdateremote()
        {
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");

            Text = "";
            Item_Selected = -1;
            Cmd2_85 cmd2_85 = new Cmd2_85();
            bool ret = true;
            Int32 v1 = (Int32)TDIInfo_List.Channel.Content;
            Int32 v2 = 0x00;
            List<object> output = new List<object>();
            ret = cmd2_85._DoCmd(ret, new List<object>() { v1, v2 }, output);
            if (ret)
            {
                if (output.Count >= 2 + 1)
                {
                    // output[1] = 0x80 gives 1 ("Enable"); any value below 0x80 gives 0.
                    Int32 v3 = (((Byte)output[1]) & System.Convert.ToByte("10000000", 2)) >> 7;
                    if (v3 == 0 || v3 == 1)
                    {
                        Text = Itemm[v3]; Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }
        /// <summary>
        /// Differs from the US1 TCP read only in using TcpPara02_R.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;
            TcpPara02_R tcp02 = new TcpPara02_R();
            bool ret = true;
            List<object> output = new List<object>();
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotArg = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//起始参数地址
            ret = tcp02._DoCmd(ret, new List<object>() { new Byte[] { (Byte)channelArg, (Byte)slotArg }, slaveUnit, paraStart }, output);
            if (ret)
            {
                if (output.Count >= 1)
                {
                    Byte v = (Byte)output[0];
                    // Values other than 0 or 1 set ret false and show "--".
                    if (v == 0 || v == 1)
                    {
                        Text = Itemm[v];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Base read through TcpPara00_R, with two zero bytes for channel and slot, as in the US1
        /// item.
        /// </summary>
        private bool _doupdatebasetcp()
        {
            Text = "";
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;
            TcpPara00_R tcp00 = new TcpPara00_R();
            bool ret = true;
            List<object> output = new List<object>();
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//参数地址
            ret = tcp00._DoCmd(ret, new List<object>() { new Byte[2], slaveUnit, paraStart }, output);
            if (ret)
            {
                if (output.Count >= 1)
                {
                    Byte v = (Byte)output[0];
                    if (v == 0 || v == 1)
                    {
                        Text = Itemm[v];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Read-modify-write as in the US1 item: bit 7 takes the selection, while bits 0-6 and the
        /// next byte are sent back as read.
        /// </summary>
        private bool _dosaveremote()
        {
            Cmd2_85 cmd2_85 = new Cmd2_85();
            Cmd2_86 cmd2_86 = new Cmd2_86();
            bool ret = true;
            Int32 v1 = (Int32)TDIInfo_List.Channel.Content;
            Int32 v2 = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            Byte v = (byte)Item_Selected;
            List<object> output = new List<object>();
            ret = cmd2_85._DoCmd(ret, new List<object>() { v1, v2 }, output);
            if (ret)
            {
                if (output.Count >= 2 + 1)
                {
                    Byte v3 = (byte)(((byte)output[1]) & (0x7f));
                    // Selection 0 with a read byte of 0xC5 gives 0x45, clearing the flag.
                    Byte v4 = (byte)(v3 + (byte)(v << 7));
                    Byte v5 = (byte)output[2];
                    List<object> output2 = new List<object>();
                    output2.Clear();
                    ret = cmd2_86._DoCmd(ret, new List<object>() { v1, v2, v4, v5 }, output2);
                    if (ret && output2.Count >= 0 + 1)
                    {
                        Text = "";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }
        /// <summary>
        /// TCP write through TcpPara02_W; it needs a selection before anything is sent.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            TcpPara02_W tcp02 = new TcpPara02_W();
            bool ret = true;
            List<object> output = new List<object>();
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotArg = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//起始参数地址
            if (Item_Selected < 0)
            {
                return false;
            }
            Byte v = (byte)Item_Selected;
            ret = tcp02._DoCmd(ret, new List<object>() { new Byte[] { (Byte)channelArg, (Byte)slotArg }, slaveUnit, paraStart, v }, output);
            if (ret)
            {
                // Success means an empty reply list.
                if (output.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            return ret;
        }
        /// <summary>
        /// Base write through TcpPara00_W, with two zero bytes for channel and slot; Item_Selected
        /// is cast to a byte and sent after the unit and start bytes.
        /// </summary>
        private bool _dosavebasetcp()
        {
            TcpPara00_W tcp00 = new TcpPara00_W();
            bool ret = true;
            List<object> output = new List<object>();
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//参数地址
            Byte v = (byte)Item_Selected;
            ret = tcp00._DoCmd(ret, new List<object>() { new Byte[2], slaveUnit, paraStart, v }, output);
            if (ret)
            {
                if (output.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            return ret;
        }
        /// <summary>
        /// Nothing runs after an update; the hook just reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    #endregion

    #region Unit Brown - out Detection for US2
    /// <summary>
    /// Same Disable/Enable flag as US1 over serial, but both the read and the write send 0x01 as
    /// the second argument where US1 sends 0x00. Its TCP paths use TcpPara05 commands, and its
    /// Master hooks return false.
    /// </summary>
    public class TDPI_UnitBrownoutDetectionUS2 : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Unit:Brown-out Detection for US2"; } }
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Only the MSlave and MSlaveTCP hooks do work in this item.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Serial read with 0x01 as the second argument; decoding matches the US1 item.
        /// </summary>
        private bool _doupdateremote()
        {
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");


            Text = "";
            Item_Selected = -1;
            Cmd2_85 cmd2_85 = new Cmd2_85();
            bool ret = true;
            Int32 v1 = (Int32)TDIInfo_List.Channel.Content;
            // The same 0x01 goes into _dosaveremote, so the read and the write address the same
            // data.
            Int32 v2 = 0x01;
            List<object> output = new List<object>();
            ret = cmd2_85._DoCmd(ret, new List<object>() { v1, v2 }, output);
            if (ret)
            {
                if (output.Count >= 2 + 1)
                {
                    // Takes bit 7 of output[1]: 0x80 or above gives 1 ("Enable"), anything lower
                    // gives 0.
                    Int32 v3 = (((Byte)output[1]) & System.Convert.ToByte("10000000", 2)) >> 7;
                    if (v3 == 0 || v3 == 1)
                    {
                        Text = Itemm[v3];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;                    
                    }
                }
                else
                {
                    // A reply with fewer than three items keeps ret true but shows "--".
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }
        /// <summary>
        /// TCP read through TcpPara05_R; the first reply byte is the value.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;
            TcpPara05_R tcp05 = new TcpPara05_R();
            bool ret = true;
            List<object> output = new List<object>();
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotArg = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//起始参数地址
            ret = tcp05._DoCmd(ret, new List<object>() { new Byte[] { (Byte)channelArg, (Byte)slotArg }, slaveUnit, paraStart }, output);
            if (ret)
            {
                if (output.Count >= 1)
                {
                    Byte v = (Byte)output[0];
                    // Only 0 and 1 index into Itemm; any other byte sets ret false and shows "--".
                    if (v == 0 || v == 1)
                    {
                        Text = Itemm[v];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Read-modify-write with 0x01 as the second argument: it reads the current bytes, replaces
        /// bit 7 with the selection and writes them back.
        /// </summary>
        private bool _dosaveremote()
        {
            Cmd2_85 cmd2_85 = new Cmd2_85();
            Cmd2_86 cmd2_86 = new Cmd2_86();
            bool ret = true;
            Int32 v1 = (Int32)TDIInfo_List.Channel.Content;
            Int32 v2 = 0x01;
            // With no selection, nothing is read or written.
            if (Item_Selected < 0)
            {
                return false;
            }
            Byte v = (byte)Item_Selected;
            List<object> output = new List<object>();
            ret = cmd2_85._DoCmd(ret, new List<object>() { v1, v2 }, output);
            if (ret)
            {
                if (output.Count >= 2 + 1)
                {
                    // Keeps the lower seven bits of the byte just read.
                    Byte v3 = (byte)(((byte)output[1])  & (0x7f));
                    // With a read byte of 0x12 and selection 1, the result is 0x12 + 0x80 = 0x92.
                    Byte v4 = (byte)(v3 + (byte)(v << 7));
                    // The second data byte is sent back unchanged.
                    Byte v5 = (byte)output[2];
                    List<object> output2 = new List<object>();
                    output2.Clear();
                    ret = cmd2_86._DoCmd(ret, new List<object>() { v1, v2, v4, v5 }, output2);
                    // The fields are cleared only when the write produces at least one reply item.
                    if (ret && output2.Count >= 0 + 1)
                    {
                        Text = "";
                        Item_Selected = -1;                    
                    }
                }
                else
                {
                    // The selection is kept on a failed or short read so the save can be tried
                    // again.
                    Text = "--";
                    Item_Selected = Item_Selected;                
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;            
            }
            return ret;
        }
        /// <summary>
        /// TCP write through TcpPara05_W with the channel and slot bytes; an empty reply list
        /// counts as success.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            TcpPara05_W tcp05 = new TcpPara05_W();
            bool ret = true;
            List<object> output = new List<object>();
            Int32 channelArg = (Int32)TDIInfo_List.Channel.Content;
            Int32 slotArg = (Int32)TDIInfo_List.SlotIndex.Content;
            Byte slaveUnit = 0xfe;//所有模块
            Byte paraStart = 0x00;//起始参数地址
            if (Item_Selected < 0)
            {
                return false;
            }
            Byte v = (byte)Item_Selected;
            ret = tcp05._DoCmd(ret, new List<object>() { new Byte[] { (Byte)channelArg, (Byte)slotArg }, slaveUnit, paraStart, v }, output);
            if (ret)
            {
                // If any items come back, the selection stays for another attempt.
                if (output.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            return ret;
        }
        /// <summary>
        /// Nothing runs after an update; the hook just reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    #endregion
}
