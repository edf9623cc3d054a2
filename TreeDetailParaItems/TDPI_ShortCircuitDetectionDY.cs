/*
 * Shows and sets one on/off flag per slot, under the label "Unit:Short Circuit Detection(OUTPUT)".
 * The flag is bit 6 of the second byte returned by Cmd2_82 in EX600 mode. Reads list "Disable" and
 * "Enable" in Itemm and show the entry that matches the bit. Saves read the current bytes, replace
 * bit 6 with Item_Selected and send the result through Cmd2_77. Only the serial slot paths do this
 * work; the non-slot master and slave paths return false.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_ShortCircuitDetectionDY : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Unit:Short Circuit Detection(OUTPUT)";
            }
        }

        #region 更新和保存操作 覆盖列表基类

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
                ret = _dosaveslot();
            }

            return ret;
        }
        #endregion

        #region 更新和保存操作 覆盖列表子类-desub
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }

            return ret;
        }
        #endregion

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
            Text = "";
            Itemm = new List<string>();

            Itemm.Add("Disable");
            Itemm.Add("Enable");

            Text = "";
            // Every read sets Item_Selected to -1, so a later save needs a new choice.
            Item_Selected = -1;

            Cmd2_82 cmd = new Cmd2_82();
            cmd.SlotType = Cmd2_82.SlotTypes.EX600;

            bool b = true;

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int item = 0;

            List<object> cmd_return = new List<object>();

            b = cmd._DoCmd(b, new List<object>() { CH, slotindex, item }, cmd_return);

            if (b)
            {
                if (cmd_return.Count >= 3)
                {
                    // Bit 6 of reply byte 1 selects the entry. For example, 0x43 has it set and
                    // shows "Enable", and 0x83 shows "Disable".
                    int current = ((byte)cmd_return[1] & Convert.ToByte("01000000", 2)) >> 6;

                    if (current == 0x00 || current == 0x01)
                    {
                        Text = Itemm[current];
                        Item_Selected = -1;
                    }
                    else
                    {
                        b = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    // A short successful reply shows "--" and still returns true.
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }

            return b;
        }

        private bool _dosaveslot()
        {
            Cmd2_82 cmd1 = new Cmd2_82();
            cmd1.SlotType = Cmd2_82.SlotTypes.EX600;
            Cmd2_77 cmd = new Cmd2_77();


            bool b = true;

            List<object> cmd_return = new List<object>();
            cmd_return.Clear();

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;

            int item = 0;

            // A selection of -1 stops the save before any command goes out.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte current = (byte)Item_Selected;

            // The current bytes are fetched first, so the write can keep the other bits of byte 1.
            b = cmd1._DoCmd(b, new List<object>() { CH, slotindex, item }, cmd_return);

            if (b)
            {
                if (cmd_return.Count >= 3)
                {
                    // 0xBF clears only bit 6. For example, 0xC3 becomes 0x83; Enable then adds 1
                    // << 6 = 0x40, giving 0xC3 again, while Disable keeps 0x83.
                    byte byte1 = (byte)((byte)cmd_return[1] & 0xBF);
                    byte newbyte1 = (byte)(byte1 + (byte)(current << 6));
                    byte byte2 = (byte)cmd_return[2];

                    List<object> cmdret = new List<object>();
                    cmdret.Clear();

                    // The third parameter here is item, which is 0, followed by the rebuilt byte 1
                    // and byte 2 as read.
                    b = cmd._DoCmd(b, new List<object>() { CH, slotindex, item, newbyte1, byte2 }, cmdret);

                    // Only a successful write that returns at least one byte clears Text and the
                    // selection.
                    if (b && cmdret.Count >= 1)
                    {
                        Text = "";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = this.Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = this.Item_Selected;
            }

            return b;
        }



        #endregion

        /// <summary>
        /// There is no post-update step; the result is always true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool res = true;

            return res;
        }

    }
}
