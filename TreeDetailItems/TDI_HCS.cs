using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.AddCommand;
using Quabelix.LanguageResource;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// HOLD/CLEAR/SET（HCS）表示用TreeItem
    /// A unit shows its hold/clear mode for all outputs. A slot shows one letter per output bit,
    /// H (hold), C (clear) or S (set), byte by byte as "0[HHCC SSHH] 1[...]"; the advanced window
    /// cuts the letters of one byte out of that text. Each output has a 16-bit hold status, read
    /// with the same CheckTypes the write commands (Cmd1_46, Cmd2_19, Cmd3_21) use: bit 2 of the
    /// low byte marks a forced output, and bit 6 of its command byte tells set from clear.
    /// </summary>
    public class TDI_HCS : TreeDetailItem
    {
        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_hc"); }
        }

        /// <summary>
        /// First output byte to read.
        /// </summary>
        public int ByteIndex { get; set; }

        /// <summary>
        /// Byte after the last one to read; below zero means up to the slot's OutNum.
        /// </summary>
        public int ByteUpdateEndIndex { get; set; } = -1;

        /// <summary>
        /// Low and high status byte of each output read, in output order.
        /// </summary>
        public List<int> LastData0_7 = new List<int>();
        public List<int> LastData8_15 = new List<int>();

        string hcs_text = "";

        #region unit: hold/clear mode of all outputs
        protected override bool _updateMaster()
        {
            return _readUnitMode(new Cmd1_01(), new List<object>());
        }

        protected override bool _updateRootSlave()
        {
            return _readUnitMode(new Cmd3_01(), new List<object>());
        }

        protected override bool _updateMSlave()
        {
            bool ret;
            try
            {
                int channel = TDIInfo_List.Channel.Content;
                ret = _readUnitMode(new Cmd2_01(), new List<object> { channel });
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        private bool _readUnitMode(AddCmd cmd, List<object> inputs)
        {
            bool ret;
            List<string> options = new List<string>()
            {
                DisplayString.showstr.GetString("rstr_combo_clear"),
                DisplayString.showstr.GetString("rstr_combo_hold"),
                DisplayString.showstr.GetString("rstr_combo_hcssoftcontrol")
            };
            Prop_ComboBox_RF hcs_prop = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_hold_clear"), 4, 3, 6, 7)
            {
                Prop_Content = new PropDef_ValueType_ComboBox() { Options = options }
            };
            inputs.Add(hcs_prop);
            try
            {
                ret = cmd._DoCmd(true, inputs, new List<object>() { hcs_prop });
                if (ret)
                {
                    hcs_text = options[hcs_prop.Prop_Value];
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }
        #endregion

        #region slot: one letter per output
        protected override bool _updateSlotMaster()
        {
            return _readSlotOutputs();
        }

        protected override bool _updateSlotMSlave()
        {
            return _readSlotOutputs();
        }

        protected override bool _updateSlotRootSlave()
        {
            return _readSlotOutputs();
        }

        private bool _readSlotOutputs()
        {
            bool ret = true;
            LastData0_7 = new List<int>();
            LastData8_15 = new List<int>();
            StringBuilder sb = new StringBuilder();
            try
            {
                int end = ByteUpdateEndIndex;
                if (end < 0)
                {
                    end = TDIInfo_List.OutNum.Content;
                }
                for (int byte_index = ByteIndex; byte_index < end && ret; byte_index++)
                {
                    if (sb.Length > 0)
                        sb.Append(" ");
                    sb.Append(byte_index.ToString() + "[");
                    for (int bit = 0; bit < 8 && ret; bit++)
                    {
                        char letter;
                        ret = _readOneOutput(byte_index * 8 + bit, out letter);
                        if (bit == 4)
                            sb.Append(" ");
                        sb.Append(letter);
                    }
                    sb.Append("]");
                }
                hcs_text = sb.ToString();
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// The hold read gives the output number and its status bytes 8-15 and 0-7, in the order
        /// the hold write sends them; the clear/set read gives the output number and the command
        /// bytes.
        /// </summary>
        private bool _readOneOutput(int output_no, out char letter)
        {
            letter = ' ';
            List<object> status = new List<object>();
            bool ret = _readHcsSetting(true, output_no, status);
            if (ret)
            {
                int status8_15 = Convert.ToInt32(status[1]);
                int status0_7 = Convert.ToInt32(status[2]);
                LastData8_15.Add(status8_15);
                LastData0_7.Add(status0_7);
                if ((status0_7 & 0x04) == 0)
                {
                    letter = 'H';
                }
                else
                {
                    List<object> command = new List<object>();
                    ret = _readHcsSetting(false, output_no, command);
                    if (ret)
                    {
                        letter = ((Convert.ToInt32(command[1]) & 0x40) != 0) ? 'S' : 'C';
                    }
                }
            }
            return ret;
        }

        private bool _readHcsSetting(bool hold, int output_no, List<object> reply)
        {
            bool ret;
            int slot = TDIInfo_List.SlotIndex.Content;
            switch ((TreeDefinition.TreeDef.TreeConstructTypes)TDIInfo_List.UnitType.Content)
            {
                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MASTER:
                    Cmd1_39 cmd1_39 = new Cmd1_39();
                    cmd1_39.CheckType = hold ? Cmd1_39.CheckTypes.Hold : Cmd1_39.CheckTypes.ClrOrSet;
                    ret = cmd1_39._DoCmd(true, new List<object> { slot, output_no }, reply);
                    break;
                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    int channel = TDIInfo_List.Channel.Content;
                    Cmd2_18 cmd2_18 = new Cmd2_18();
                    cmd2_18.CheckType = hold ? Cmd2_18.CheckTypes.Hold : Cmd2_18.CheckTypes.ClrOrSet;
                    ret = cmd2_18._DoCmd(true, new List<object> { channel, slot, output_no }, reply);
                    break;
                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE:
                    Cmd3_20 cmd3_20 = new Cmd3_20();
                    cmd3_20.CheckType = hold ? Cmd3_20.CheckTypes.Hold : Cmd3_20.CheckTypes.ClrOrSet;
                    ret = cmd3_20._DoCmd(true, new List<object> { slot, output_no }, reply);
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }
        #endregion

        protected override bool _doAfterUpdate()
        {
            Text = hcs_text;
            return true;
        }
    }
}
