/*
 * Reads and sets an on/off flag that sits in bit 7 of a slot's third parameter byte. It reads with
 * Cmd2_82, set to the EX600 slot type, and writes with Cmd2_77, addressing the slot by Channel and
 * SlotIndex from TDIInfo_List. The ML slot-master and slot-M-slave overrides send reads to
 * _doupdateslot and saves to _dosaveslot, and the ML master and M-slave overrides return false. A
 * save is a read-modify-write: it reads the slot, replaces only bit 7 with Item_Selected, and
 * writes the three values back, so the other bits sharing that byte are kept.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_InrushCurrentFilter:TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:Inrush Current Filter"; }
        }
        #region ML
        protected override bool _updateMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        /// <summary>
        /// Each override acts only when the incoming ret is true, so a failure earlier in the chain
        /// skips the device exchange and passes false on.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _saveMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)//ML不支持此命令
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
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        #endregion
        #region TCP
        protected override bool _updateMasterTCP(bool ret)//TCP不支持此项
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
        protected override bool _updateSlotMasterTCP(bool ret)//TCP无此功能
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
        protected override bool _saveSlotMasterTCP(bool ret)//TCP无此功能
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
        #endregion
        #region Do
        private bool _doupdateslot()
        {
            //重新批量读取时，应该将本界面控件大部分置空.
            Text = "";
            
            // The index into this list is the bit value itself: 0 gives "Disable" and 1 gives
            // "Enable".
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Text = "";
            // -1 marks that nothing is picked, and _dosaveslot refuses to write in that state.
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_82 commandr = new AddCommand.Cmd2_82();
            commandr.SlotType = Quabelix.AddCommand.Cmd2_82.SlotTypes.EX600;
            bool ret2 = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            List<object> comm_ret = new List<object>();
            // The arguments are Channel, SlotIndex and a zero expected-answer type; the reply
            // values land in comm_ret in order.
            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType }, comm_ret);
            //Response: 010001180C07 62 40 00 3D F0
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    // Bit 7 of the third reply value holds the flag. For example, 0xC5 masked with
                    // 0x80 gives 0x80, which shifted right by 7 gives 1, so Text shows "Enable".
                    int th = ((byte)comm_ret[2] & Convert.ToByte("10000000", 2)) >> 7;
                    if (th == 0x00 || th == 0x01)
                    {
                        Text = Itemm[th];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret2 = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    // A reply with fewer than three values still returns success but shows "--".
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret2;
        }
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_82 commandr = new AddCommand.Cmd2_82();
            commandr.SlotType = Quabelix.AddCommand.Cmd2_82.SlotTypes.EX600;
            Quabelix.AddCommand.Cmd2_77 commandw = new AddCommand.Cmd2_77();
            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            // Only 0 or 1 is accepted, because the value goes into a single bit; -1 (nothing
            // picked) returns false without any traffic to the device.
            if (Item_Selected != 0 && Item_Selected != 1)
            {
                return false;
            }
            byte sv = (byte)Item_Selected;

            // The current values are read first, and a failed or short read skips the write
            // entirely.
            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType }, comm_ret);
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    byte ChG =(byte)comm_ret[0];
                    byte ParaG = (byte)comm_ret[1];
                    // The low seven bits are kept and the pick goes into bit 7. For example,
                    // reading 0x45 with a pick of 1 gives 0x45 & 0x7F = 0x45, plus 1 << 7, which
                    // makes 0xC5.
                    byte va = (byte)((byte)comm_ret[2] & Convert.ToByte("01111111",2));
                    byte vav = (byte)(va+(sv<<7));
                    List<object> comm_ret2 = new List<object>();
                    comm_ret2.Clear();
                    // The first two values read are sent back unchanged with the merged byte, so
                    // on the device only bit 7 changes.
                    ret2 = commandw._DoCmd(ret2, new List<object>() { Channel, SlotIndex,(int) ChG, ParaG, vav }, comm_ret2);
                    //Response: 01 01 00 18 AA 77 F9
                    if (ret2)
                    {
                        if (comm_ret2.Count >= 1)
                        {

                            // After an accepted write, the display and the pick are cleared so
                            // that the next read shows the device's value.
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    Text = "--";
                    // On a failed or short read the pick is kept, so the user can retry without
                    // choosing again.
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret2;
        }
        #endregion
        /// <summary>
        /// This item needs no work after a read, and returning true lets the caller go on.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
