using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.AddCommand;
using Quabelix.LanguageResource;
using Quabelix.MasterSlave;
using Quabelix.ToolKits;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// 入力データ表示用TreeItem
    /// Reads the unit's (or slot's) current input bytes and shows them as hex text. A unit reads
    /// InNum bytes; a slot reads its block and shows its first InNum bytes.
    /// </summary>
    public class TDI_InputData : TreeDetailItem
    {
        public TDI_InputData()
        {
        }

        public TDI_InputData(Slot slot)
            : base(slot)
        {
        }

        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_indata"); }
        }

        protected List<object> io_data = new List<object>();

        /// <summary>
        /// False reads the input bytes, true the output bytes: each role picks its input or
        /// output command, and the size is InNum or OutNum.
        /// </summary>
        protected virtual bool IsOutput
        {
            get { return false; }
        }

        protected override bool _updateMaster()
        {
            return _readUnit(IsOutput ? (AddCmd)new Cmd1_12() : new Cmd1_11(), false);
        }

        protected override bool _updateRootSlave()
        {
            return _readUnit(IsOutput ? (AddCmd)new Cmd3_08() : new Cmd3_07(), false);
        }

        protected override bool _updateMSlave()
        {
            return _readUnit(IsOutput ? (AddCmd)new Cmd2_31() : new Cmd2_30(), true);
        }

        protected override bool _updateSlotMaster()
        {
            return _readSlot(IsOutput ? (AddCmd)new Cmd1_37() : new Cmd1_36(), false);
        }

        protected override bool _updateSlotMSlave()
        {
            return _readSlot(IsOutput ? (AddCmd)new Cmd2_11() : new Cmd2_10(), true);
        }

        protected override bool _updateSlotRootSlave()
        {
            return _readSlot(IsOutput ? (AddCmd)new Cmd3_14() : new Cmd3_13(), false);
        }

        protected int DataSize
        {
            get { return IsOutput ? TDIInfo_List.OutNum.Content : TDIInfo_List.InNum.Content; }
        }

        /// <summary>
        /// A unit is read whole: the size goes last, after the channel for a channel slave.
        /// </summary>
        protected bool _readUnit(AddCmd cmd, bool with_channel)
        {
            bool ret;
            io_data.Clear();
            try
            {
                List<object> inputs = new List<object>();
                if (with_channel)
                {
                    int channel = TDIInfo_List.Channel.Content;
                    inputs.Add(channel);
                }
                inputs.Add(DataSize);
                ret = cmd._DoCmd(true, inputs, io_data);
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// A slot block reply has a fixed length, so only the slot's own bytes are kept.
        /// </summary>
        protected bool _readSlot(AddCmd cmd, bool with_channel)
        {
            bool ret;
            io_data.Clear();
            try
            {
                List<object> inputs = new List<object>();
                if (with_channel)
                {
                    int channel = TDIInfo_List.Channel.Content;
                    inputs.Add(channel);
                }
                int slot = TDIInfo_List.SlotIndex.Content;
                inputs.Add(slot);
                ret = cmd._DoCmd(true, inputs, io_data);
                int size = DataSize;
                if (ret && io_data.Count > size)
                {
                    io_data.RemoveRange(size, io_data.Count - size);
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            try
            {
                Text = _ToHexText(io_data);
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Bytes as two hex digits separated by spaces: 0x00, 0x1F gives "00 1F".
        /// </summary>
        internal static string _ToHexText(List<object> data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object b in data)
            {
                if (sb.Length > 0)
                    sb.Append(" ");
                sb.Append(Convert.ToByte(b).ToString("X2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// 出力データ表示用TreeItem
    /// Same as the input item; IsOutput picks the output commands and OutNum.
    /// </summary>
    public class TDI_OutputData : TDI_InputData
    {
        public TDI_OutputData()
        {
        }

        public TDI_OutputData(Slot slot)
            : base(slot)
        {
        }

        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_outdata"); }
        }

        protected override bool IsOutput
        {
            get { return true; }
        }
    }
}
