/*
 * Shows and sets one on/off flag per slot, under the label "Unit:Short Circuit Detection(Power)".
 * The flag is bit 7 of the second byte returned by Cmd2_82 in EX600 mode. Reads fill Itemm with
 * "Disable" and "Enable" and put the matching entry in Text. Saves read the current bytes first,
 * replace only bit 7 with Item_Selected, and write them back with Cmd2_77. The serial slot paths
 * do this work. The master TCP paths return false and the slave TCP paths return ret without
 * sending anything.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_ShortCircuitDetection : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Unit:Short Circuit Detection(Power)";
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

        /// <summary>
        /// The master TCP paths report false, and the slave TCP paths below hand ret back
        /// unchanged.
        /// </summary>
        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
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
            Text = "";
            // Itemm holds the choices so that a list index equals the bit value: 0 is "Disable"
            // and 1 is "Enable".
            Itemm = new List<string>();

            Itemm.Add("Disable");
            Itemm.Add("Enable");

            Text = "";
            // The selection is reset after every read, so a save needs a fresh choice from
            // Item_Selected.
            Item_Selected = -1;

            Cmd2_82 cmd = new Cmd2_82();
            cmd.SlotType = Cmd2_82.SlotTypes.EX600;

            bool b = true;

            int CH = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int item = 0;

            List<object> cmd_return = new List<object>();

            // The read sends the channel, the slot index and item 0.
            b = cmd._DoCmd(b, new List<object>() { CH, slotindex, item }, cmd_return);

            if (b)
            {
                if (cmd_return.Count >= 3)
                {
                    // Bit 7 of reply byte 1 picks the entry. For example, 0xA5 has bit 7 set and
                    // shows "Enable", while 0x25 shows "Disable".
                    int current =((byte)cmd_return[1] & Convert.ToByte("10000000", 2)) >> 7;

                    if(current == 0x00 || current == 0x01)
                    {
                        Text = Itemm[current];
                        Item_Selected = -1;
                    }else
                    {
                        b = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                 }
                else
                {
                    // A successful reply under three bytes shows "--", and true is still returned.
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

            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected is expected to be 0 or 1 here; -1 is refused above, since its shifted
            // bits would spill over the other bits of the byte.
            byte current = (byte)Item_Selected;

            // The current three bytes are read first, so the write can keep every bit except bit
            // 7.
            b = cmd1._DoCmd(b, new List<object>() { CH, slotindex, item }, cmd_return);

            if (b)
            {
                if (cmd_return.Count >= 3)
                {
                    byte byte0 = (byte)cmd_return[0];
                    // For example, take byte 1 = 0x25 with Enable (1) chosen: 0x25 & 0x7F = 0x25,
                    // plus 1 << 7 = 0x80, gives 0xA5. Disable leaves 0x25.
                    byte byte1 = (byte)((byte)cmd_return[1] & 0x7F);
                    byte newbyte1 =(byte)(byte1 + (byte)(current << 7));
                    byte byte2 = (byte)cmd_return[2];

                    List<object> cmdret = new List<object>();
                    cmdret.Clear();

                    // Cmd2_77 gets byte 0 as read, the rebuilt byte 1 and byte 2 unchanged.
                    b = cmd._DoCmd(b, new List<object>() { CH, slotindex, (int)byte0, newbyte1, byte2 }, cmdret);

                    // Text and the selection are cleared only after a successful write with a
                    // non-empty reply. Otherwise they stay as they were.
                    if(b && cmdret.Count >= 1)
                    {
                        Text = "";
                        Item_Selected  = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected =this.Item_Selected;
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
        /// Nothing runs after an update; true is returned.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool res = true;

            return res;
        }

    }
}
