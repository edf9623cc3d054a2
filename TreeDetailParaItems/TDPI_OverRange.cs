/*
 * Reads and sets an on/off flag that sits in bit 3 of a slot's second parameter byte, over ML and
 * over TCP. On ML, the slot and M-slave reads decode a Cmd2_82 reply, and the slot and M-slave
 * saves do a read-modify-write through Cmd2_82 and Cmd2_77 that replaces only bit 3. On TCP, the
 * M-slave read and save use TcpPara07_R_1byte and TcpPara07_W_1byte with fixed request bytes 0xFE
 * and 0x00, carrying the flag as a whole byte. The ML master overrides return false. All paths
 * share Itemm, Text and Item_Selected from the base class, and a successful save resets
 * Item_Selected to -1.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_OverRange:TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:Over Range"; }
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
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }
        /// <summary>
        /// The TCP M-slave read uses its own command and its own reply layout, unlike the ML
        /// overrides around it.
        /// </summary>
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }
        protected override bool _saveMaster(bool ret)//ML不支持此命令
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
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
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

        #region Do
        private bool _doupdateslot()
        {
            //重新批量读取时，应该将本界面控件大部分置空.
            Text = "";
            
            // The list order matches the bit value: index 0 is "Disable" and index 1 is "Enable".
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Text = "";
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
            //Response: 010001000C06 
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    // Bit 3 of the second reply value holds the flag. For example, 0x4C & 0x08
                    // gives 0x08, which shifted right by 3 gives 1, so Text shows "Enable". The
                    // result can only be 0 or 1, so the index always fits the two-entry list.
                    int th = ((byte)comm_ret[1] & Convert.ToByte("00001000", 2)) >> 3;
                    Text = Itemm[th];
                    Item_Selected = -1;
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
        /// <summary>
        /// This method does the same exchange and decoding as _doupdateslot, and it serves the ML
        /// M-slave read path.
        /// </summary>
        private bool _doupdateremote()
        {
            
            Text = "";
            
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Text = "";
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_82 commandr = new AddCommand.Cmd2_82();
            commandr.SlotType = Quabelix.AddCommand.Cmd2_82.SlotTypes.EX600;
            bool ret2 = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            List<object> comm_ret = new List<object>();
            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType }, comm_ret);

            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    int th = ((byte)comm_ret[1] & Convert.ToByte("00001000", 2)) >> 3;
                    Text = Itemm[th];
                    Item_Selected = -1;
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
            return ret2;
        }
        private bool _doupdateremotetcp()
        {
            Text = "";
            
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");

            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara07_R_1byte commandr = new TCPParameterComand.TcpPara07_R_1byte();

            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            // The fixed request bytes 0xFE and 0x00 follow a two-byte address made of Channel and
            // SlotIndex, each narrowed to a byte. Here the slot index is sent as it is, without
            // adding one.
            byte PValue1 = 0xfe;
            byte PValue2 = 0x00;


            ret2 = commandr._DoCmd(ret2, new List<object>() { new byte[] { (byte)Channel, (byte)SlotIndex }, PValue1, PValue2 }, comm_ret);
            //Response: 0100 01 94 0100 01 0C0001 940100000C95
            if (ret2)
            {
                // An empty reply leaves Text empty and still returns success.
                if (comm_ret.Count >= 1)
                {
                    // The first reply value must be exactly 0 or 1; any other value makes the read
                    // fail and shows "--".
                    byte th = (byte)comm_ret[0];
                    if (th == 0)
                    {
                        Text = Itemm[0];
                        Item_Selected = -1;
                    }
                    else if (th == 1)
                    {
                        Text = Itemm[1];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret2 = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            else
            {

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
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected must be 0 or 1; -1 (nothing picked) is refused above, since its byte
            // shifted left by 3 would corrupt the other flags.
            byte sv = (byte)Item_Selected;

            // The current values are read first, and a failed or short read skips the write.
            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType }, comm_ret);
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    // Bit 3 is cleared and the pick is added back in its place, keeping the other
                    // seven bits. For example, reading 0x4C gives 0x44 with a pick of 0, and 0x44
                    // + 8 = 0x4C with a pick of 1.
                    byte PG  = (byte)((byte)comm_ret[1] & Convert.ToByte("11110111", 2));
                    byte v = (byte)(PG + (byte)(sv << 3));
                    // The third value read is written back unchanged alongside the merged byte.
                    byte i = (byte)comm_ret[2];
                    List<object> comm_ret2 = new List<object>();
                    comm_ret2.Clear();
                    ret2 = commandw._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType, v, i }, comm_ret2);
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
        /// <summary>
        /// This method repeats the read-modify-write of _dosaveslot for the ML M-slave save path.
        /// </summary>
        private bool _dosaveremote()
        {

            Quabelix.AddCommand.Cmd2_82 commandr = new AddCommand.Cmd2_82();
            commandr.SlotType = Quabelix.AddCommand.Cmd2_82.SlotTypes.EX600;
            Quabelix.AddCommand.Cmd2_77 commandw = new AddCommand.Cmd2_77();
            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int ExpectAnswerType = 0x00;
            // A pick of -1 (nothing chosen) returns false before any command is sent.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte sv = (byte)Item_Selected;

            ret2 = commandr._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType }, comm_ret);
            if (ret2)
            {
                if (comm_ret.Count >= 3)
                {
                    byte PG = (byte)((byte)comm_ret[1] & Convert.ToByte("11110111", 2));
                    byte v = (byte)(PG + (byte)(sv << 3));
                    byte i= (byte)comm_ret[2];
                    List<object> comm_ret2 = new List<object>();
                    comm_ret2.Clear();
                    ret2 = commandw._DoCmd(ret2, new List<object>() { Channel, SlotIndex, ExpectAnswerType, v, i }, comm_ret2);
                    if (ret2)
                    {
                        if (comm_ret2.Count >= 1)
                        {

                            Text = "";
                            Item_Selected = -1;
                        }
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
            return ret2;
        }
        /// <summary>
        /// Over TCP the flag is written as a whole byte with the same fixed request bytes as the
        /// TCP read, and no read comes first.
        /// </summary>
        private bool _dosaveremotetcp()
        {

            Quabelix.TCPParameterComand.TcpPara07_W_1byte commandw = new TCPParameterComand.TcpPara07_W_1byte();

            bool ret2 = true;
            List<object> comm_ret = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte PValue1 = 0xfe;
            byte PValue2 = 0x00;
            
            if (Item_Selected < 0)
            {
                return false;
            }
            // The selection is sent as a plain byte, 0 or 1; a selection of -1 is refused above.
            byte byte5 = (byte)Item_Selected;
            ret2 = commandw._DoCmd(ret2, new List<object>() { new byte[] { (byte)Channel, (byte)SlotIndex }, PValue1, PValue2, byte5 }, comm_ret);
            //Request: 0100 01 8E 0100 01 0D0001 8E 04 0E 00 00 00 85 
            //Response:0100 01 8E 0100 01 0D0001 8E 07 02 0000 A6
            if (ret2)
            {
                // An empty reply counts as an accepted write and clears the display and the pick.
                // A non-empty reply keeps the pick for another try while ret2 stays true.
                if (comm_ret.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                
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
