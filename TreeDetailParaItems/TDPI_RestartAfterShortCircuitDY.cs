/*
 * Shows and changes a single on/off setting kept in bit 4 of a slot byte, presenting bit clear as
 * "Manual" and bit set as "Auto". In the slot master and slot MSlave serial modes, a refresh reads
 * the byte with Cmd2_82. A save in those modes reads the byte with Cmd2_82 first, then writes it
 * back with Cmd2_77 with only bit 4 replaced. The non-slot overrides return false, and the TCP
 * slot overrides hand back their incoming flag without sending anything. Item_Selected carries the
 * user's choice into a save and is set back to -1 after a read and after a successful write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 短路后启动
    /// </summary>
    public class TDPI_RestartAfterShortCircuitDY : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:Restart After Short Circuit"; }
        }

        /// <summary>
        /// Non-slot master and MSlave modes do not carry this setting, so both update and save
        /// report failure there.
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
        /// The TCP slot paths send nothing and return the incoming flag unchanged.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            { }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            { }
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
                ret = _dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            { }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            { }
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
            // Itemm is rebuilt on each read so that index 0 is "Manual" and index 1 is "Auto",
            // matching the 0 or 1 pulled out of bit 4 below.
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Manual");
            Itemm.Add("Auto");
            Item_Selected = -1;
            AddCommand.Cmd2_82 cmd = new AddCommand.Cmd2_82()
            {
                SlotType = AddCommand.Cmd2_82.SlotTypes.EX600
            };
            bool bRet = true;
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            int DataIndex = (int)0;
            //收到数据包
            List<object> retPacket = new List<object>();
            // Arguments are channel, slot index and data index 0. A reply shorter than three
            // entries leaves Text empty, and the method still returns true.
            bRet = cmd._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex }, retPacket);
            if (bRet)
            {
                if (retPacket.Count < 3) { }
                else
                {
                    // Only retPacket[2] is used: mask bit 4, then shift it down to 0 or 1. For
                    // example, 0x35 & 0x10 = 0x10, and 0x10 >> 4 = 1, which shows "Auto".
                    int Item = ((byte)retPacket[2] & Convert.ToByte("00010000", 2)) >> 4;//1_1_0000
                    this.Text = (this.Itemm[Item]);
                    // The list is left with no pick; the current state is held only in Text.
                    Item_Selected = (-1);
                }
            }
            else
            { }
            return bRet;
        }
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_82 cmd82 = new AddCommand.Cmd2_82()
            {
                SlotType = AddCommand.Cmd2_82.SlotTypes.EX600
            };
            AddCommand.Cmd2_77 cmd77 = new AddCommand.Cmd2_77();
            bool bRet = true;
            //收到数据包
            List<object> retPacket = new List<object>();
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            int DataIndex = (int)0;
            // With no user choice, nothing is sent and the save reports failure.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected must be 0 or 1 here, or the shift below would set bits outside bit 4;
            // -1 is refused above.
            byte value = (byte)this.Item_Selected;
            {
                // The current byte is read first so the write keeps every other bit as the device
                // reported it.
                bRet = cmd82._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex }, retPacket);
                if (bRet)
                {
                    if (retPacket.Count < 3)
                    {
                        Text = "--";
                        Item_Selected = this.Item_Selected;
                    }
                    else
                    {
                        // 11101111 clears only bit 4, and adding value << 4 sets it again for
                        // Auto, so the add cannot carry. Reply 0x35 with Manual gives 0x35 & 0xEF
                        // = 0x25; reply 0x25 with Auto gives 0x25 + 0x10 = 0x35.
                        byte Item = (byte)((byte)retPacket[2] & Convert.ToByte("11101111", 2));
                        byte ItemNew = (byte)(Item + (byte)(value << 4));//1_1_0000
                        // The second reply entry is passed unchanged into the write as its code
                        // field.
                        byte Code77 = (byte)retPacket[1];
                        List<object> retPacket2 = new List<object>();
                        retPacket2.Clear();
                        bRet = cmd77._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex, Code77, ItemNew }, retPacket2);
                        // Text and the selection are cleared only when the write succeeds with a
                        // non-empty reply. An empty reply leaves both as they were while the
                        // method returns true.
                        if (bRet && retPacket2.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = (-1);
                        }
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = this.Item_Selected;
                }
            }
            return bRet;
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
