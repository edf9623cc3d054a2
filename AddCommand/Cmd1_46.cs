/*
 * Writes a slot's setting mode. It takes a slot number and three mode values from the caller.
 * CheckType, set before sending, picks the command code, and None makes the request fail. Reply
 * handling stays with AddCmd.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props;
using Quabelix.NoWire;

namespace Quabelix.AddCommand
{
    // 4.2.1 Functions List
    // 4.2.2 Setting to Slave
    //写特定槽位数据
    public class Cmd1_46 : AddCmd
    {
        /// <summary>
        /// Set this to Hold or ClrOrSet before sending. While it is None, _getDataForSending
        /// returns false.
        /// </summary>
        public CheckTypes CheckType=CheckTypes.None;
        public enum CheckTypes
        {
            None,
            Hold,
            ClrOrSet
        }
 
        public Cmd1_46()
            : base(0, 1, 3, 0, 119, 0, "mast h c s all or single setting mode write", 4)
        {
        }


        protected override bool _getDataForSending(List<object> objlist)
        {
            bool result = true;
            try
            {
                this.Data.Clear();
                // objlist needs four boxed ints: slot, slotmode, midmode1 and midmode2. For
                // example, Hold with {4, 1, 2, 3} gives SlotNumber 4, Data {1, 2, 3} and CMD2
                // 0x71.
                int slotnum = (int)objlist[0];
                int slotmode = (int)objlist[1];
                int midmode1 = (int)objlist[2];
                int midmode2 = (int)objlist[3];
                this.SlotNumber = (Byte)slotnum;
                this.Data.Add((Byte)slotmode);
                this.Data.Add((Byte)midmode1);
                this.Data.Add((Byte)midmode2);
                if (this.CheckType == CheckTypes.Hold)
                {
                    CMD2 = 0x71;
                }
                else if (this.CheckType == CheckTypes.ClrOrSet)
                {
                    CMD2 = 0x74;
                }
                else
                {
                    // SlotNumber and the three Data bytes are already set even when this rejects.
                    result = false;
                }
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }




    }
}
