/*
 * Reads and sets a four-choice hold-time setting of one slot. It reads with Cmd2_105 set to the
 * EX600 slot type and writes with Cmd2_106, addressing the slot by the Channel and SlotIndex held
 * in TDIInfo_List. The ML slot-master and slot-M-slave overrides send reads to _doupdateslot and
 * saves to _dosaveslot, while the ML master and M-slave overrides return false. State is shared
 * through the base class: Itemm holds the choice labels, Text shows the value read back, and
 * Item_Selected holds the user's pick, which a successful save resets to -1.
 */
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_InputHoldTime:TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:INPUT Hold Time"; }
        }
        #region ML
        protected override bool _updateMaster(bool ret)//ML不支持此命令
        {
            return false;
        }
        /// <summary>
        /// Each override acts only when the incoming ret is true, so a false from an earlier step
        /// in a chain of calls skips the device exchange and passes false on.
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
            
            // The list is rebuilt on every read, and its order matters because the reply byte from
            // 0 to 3 is used directly as the index; for example, 2 selects "100ms".
            Itemm = new List<string>();
            Itemm.Add("1.0ms");
            Itemm.Add("15ms");
            Itemm.Add("100ms");
            Itemm.Add("200ms");
            Text = "";
            // -1 means nothing is picked, so a later save is refused until the user chooses again.
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_105 commandr = new AddCommand.Cmd2_105();
            commandr.SlotType = Quabelix.AddCommand.Cmd2_105.SlotTypes.EX600;
            bool ret2 = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            List<object> comm_ret = new List<object>();
            // The arguments are Channel, SlotIndex and a zero expected-answer type; reply values
            // come back in comm_ret, and the returned bool carries on the ret2 chain.
            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType }, comm_ret);
            //Response: 010101123107 62 5003 03 00 77 F9
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    // The third reply value is the setting; a byte outside 0 to 3 leaves Text
                    // empty rather than showing "--".
                    byte type = (byte)comm_ret[2];
                    if (type==0x00||type==0x01||type==0x02||type==0x03)
                    {
                        Text = Itemm[type];
                        Item_Selected = -1;
                    }
                }
                else
                {
                    // A short reply still returns success, because ret2 stays true, but it shows
                    // "--".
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
        /// <summary>
        /// The write needs the slot's current first two reply values, so a read comes before every
        /// write, and a failed or short read means nothing is written.
        /// </summary>
        private bool _dosaveslot()
        {

            Quabelix.AddCommand.Cmd2_105 commandr = new AddCommand.Cmd2_105();
            commandr.SlotType = Quabelix.AddCommand.Cmd2_105.SlotTypes.EX600;
            AddCommand.Cmd2_106 commandw = new AddCommand.Cmd2_106();
            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected must be 0 to 3 here; -1 (nothing picked) is refused above.
            byte sv = (byte)Item_Selected;

            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType }, comm_ret);
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    byte typeHL = (byte)comm_ret[0];
                    byte th = (byte)comm_ret[1];
                    byte v = sv;
                    List<object> comm_ret2 = new List<object>();
                    comm_ret2.Clear();
                    // The two values read back are sent unchanged, with the chosen index as the
                    // new setting; for example, a pick of 3 ("200ms") sends byte 3.
                    ret2 = commandw._DoCmd(ret2, new List<object>() { Channel, SlotIndex, typeHL, th, v }, comm_ret2);
                    //response:01 01 01 0010 34 00 00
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
                    // On failure the pick is kept, so the user can retry without choosing again.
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
