/*
 * Turns one bit from a slot command's reply into a "No error" or "Error" label held in Text. The
 * serial slot-slave path runs Cmd2_81 with index 0 and reads bit 1 of reply element 1. The TCP
 * slot-slave path runs TcpPara09_R_1byte and takes reply element 0 as the 0/1 value. Both rebuild
 * Itemm before decoding, because the label is looked up by index. A failed command shows "--".
 * Host and sub-host overrides return false. The slot-master update override and the TCP
 * slot-master override pass the incoming flag through, and no save path sends anything.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Quabelix.NoWire;
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0UserSettingValueUpperLimitErrorAnalog : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "User Setting Value Upper Limit Error"; }
        }

        #region Update override
        protected override bool _updateMaster(bool ret)
        {
            //没有主机数据\
            return false;
        }
        /// <summary>
        /// Does nothing but return the incoming flag, so the slot-master view is never refreshed
        /// here.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            //没有副机数据
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {

            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }
        #endregion
        #region Save override
        protected override bool _saveMaster(bool ret)
        {
            //无主机保存数据
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            //无副机保存数据
            return false;
        }
        /// <summary>
        /// Always reports failure, so a save from a slot master is refused.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Returns the incoming flag without sending a value, so a slot-slave save succeeds without
        /// writing anything.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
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

        private bool _doupdateslot()
        {
            Text = "";
            // Itemm must be set before the reply is decoded, because Text is looked up from it by
            // index.
            Itemm = new List<string> { "No error", "Error" };
            Text = "";
            Item_Selected = -1;
            Quabelix.AddCommand.Cmd2_81 Cmd = new AddCommand.Cmd2_81();
            bool ret = true;
            // Channel and slot come from the item's info list, and both must hold boxed ints for
            // these casts to succeed.
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int index = 0;
            List<object> retval = new List<object>();
            retval.Clear();
            // Index 0 selects the entry to query. retval starts empty, so its Count reflects this
            // call only.
            ret = Cmd._DoCmd(ret, new List<object>() { ch, slot, index }, retval);
            if (ret)
            {
                if (retval.Count >= 3)
                {
                    // Isolates bit 1 of element 1 and shifts it down to 0 or 1. A flag byte of
                    // 0x06 masks to 0x02, shifts to 1 and shows "Error"; 0x05 masks to 0 and shows
                    // "No error".
                    byte na = (byte)((byte)((byte)retval[1] & Convert.ToByte("00000010", 2)) >> 1);
                    if (na == 0 || na == 1)
                    {
                        Text = Itemm[na];
                        Item_Selected = -1;
                    }
                }
                else
                {
                    // A reply with fewer than three elements is treated as unknown.
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else//读取失败
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string> { "No error", "Error" };
            Text = "";
            Item_Selected = -1;
            TCPParameterComand.TcpPara09_R_1byte Cmd = new TCPParameterComand.TcpPara09_R_1byte();
            bool ret = true;
            List<object> retval = new List<object>();
            int chn = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte channel = 0;
            byte ods = 0;
            // The slot is sent one-based next to the channel; the two trailing zero bytes complete
            // the argument list the command expects.
            ret = Cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)chn, (byte)(slot + 1) }, channel, ods }, retval);
            if (ret)
            {
                if (retval.Count >= 1)
                {
                    byte na = (byte)retval[0];
                    // Any byte other than 0 or 1 leaves Text empty, since Itemm has only two
                    // entries.
                    if (na == 0 || na == 1)
                    {
                        Text = Itemm[na];
                        Item_Selected = -1;
                    }
                }
            }
            else//读取失败
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }


        private bool _dosaveslot()
        {
            bool ret = true;
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
