/*
 * Turns the unit's diagnosis bytes into the status of its tree item. Each _update override picks
 * the read command for the unit's place in the tree, with inputs from TDIInfo_List where that
 * place needs a channel, a slot or both. That command fills diag_data. _doAfterUpdate then reads
 * the same list, so an update must run before it. It writes the hex text to DiagStatus and Text,
 * and sets StatusOK only when every byte is zero.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.AddCommand;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// ユニット状態（診断データ）表示用TreeItem
    /// The diagnosis bytes are shown as hex text ("00 00 00 00") and stored in DiagStatus, where
    /// the owner's _ShowSelfDetail reads them to mark the tree name; any non-zero byte shows red.
    /// </summary>
    public class TDI_UnitStatus : TreeDetailItem
    {
        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_status"); }
        }

        /// <summary>
        /// Shared by _readDiag, which fills it, and _doAfterUpdate, which reads it. It holds the
        /// bytes of the latest read only.
        /// </summary>
        List<object> diag_data = new List<object>();

        protected override bool _updateMaster()
        {
            // The master and the root slave are read without inputs, so null is passed.
            return _readDiag(new Cmd1_07(), null);
        }

        protected override bool _updateRootSlave()
        {
            return _readDiag(new Cmd3_04(), null);
        }

        protected override bool _updateMSlave()
        {
            bool ret;
            try
            {
                // Reading the channel can throw like the command itself. Both are caught, logged
                // and turned into a false result.
                int channel = TDIInfo_List.Channel.Content;
                ret = _readDiag(new Cmd1_21(), new List<object> { channel });
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        protected override bool _updateSlotMaster()
        {
            bool ret;
            try
            {
                // The slot index is the only input of the slot master's read.
                int slot = TDIInfo_List.SlotIndex.Content;
                ret = _readDiag(new Cmd1_33(), new List<object> { slot });
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        protected override bool _updateSlotMSlave()
        {
            bool ret;
            try
            {
                int channel = TDIInfo_List.Channel.Content;
                int slot = TDIInfo_List.SlotIndex.Content;
                // Cmd2_13 takes channel, slot and its data byte, which is 0 as in Cmd1_33/Cmd3_12.
                ret = _readDiag(new Cmd2_13(), new List<object> { channel, slot, 0 });
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        protected override bool _updateSlotRootSlave()
        {
            bool ret;
            try
            {
                int slot = TDIInfo_List.SlotIndex.Content;
                ret = _readDiag(new Cmd3_12(), new List<object> { slot });
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Clearing first keeps the bytes of an earlier read from being mixed into this one. The
        /// command appends its reply data to the same list.
        /// </summary>
        private bool _readDiag(AddCmd cmd, List<object> inputs)
        {
            diag_data.Clear();
            return cmd._DoCmd(true, inputs, diag_data);
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            try
            {
                // An empty list stays all zero, so no data shows as OK with empty hex text. For
                // example, {0, 0, 1, 0} gives false, and the tree name turns red.
                bool all_zero = true;
                foreach (object b in diag_data)
                {
                    // Convert.ToByte throws on a value over 255 or one that is not a number. The
                    // catch then logs it and returns false, leaving DiagStatus, StatusOK and Text
                    // as they were.
                    if (Convert.ToByte(b) != 0)
                        all_zero = false;
                }
                string diag_str = TDI_InputData._ToHexText(diag_data);
                // DiagStatus is set before StatusOK and Text. A throw in the hex conversion leaves
                // all three unchanged.
                TDIInfo_List.DiagStatus.Content = diag_str;
                StatusOK = all_zero;
                Text = diag_str;
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }
    }
}
