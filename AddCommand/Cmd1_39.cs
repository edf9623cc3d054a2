/*
 * Reads a slot's setting mode. Which of two command codes goes out depends on CheckType, which the
 * caller sets before sending. The request carries the slot number and one mode byte, and each
 * reply byte comes back as an int.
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
    public class Cmd1_39 : AddCmd
    {

        /// <summary>
        /// Must be Hold or ClrOrSet before _getDataForSending runs. While it is None, that method
        /// returns false.
        /// </summary>
        public CheckTypes CheckType=CheckTypes.None;
        public enum CheckTypes
        {
            None,
            Hold,
            ClrOrSet
        }

        public Cmd1_39()
            : base(0, 1, 3, 0, 0x76, 0, "mast h c s all or single setting mode read", 6)
        {
            // _getDataForSending clears Data, so this byte is only there until the first send is
            // prepared.
            this.Data.Add((Byte)0);
        }


        protected override bool _getDataForSending(List<object> objlist)
        {
            bool result = true;
            try
            {
                this.Data.Clear();
                // objlist[0] is the slot and objlist[1] the mode, both boxed ints. For example,
                // Hold with {2, 1} gives SlotNumber 2, Data {1} and CMD2 0x71.
                int slotnum = (int)objlist[0];
                int slotmode = (int)objlist[1];
                this.SlotNumber = (Byte)slotnum;
                this.Data.Add((Byte)slotmode);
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
                    // When this rejects, SlotNumber and Data have already been overwritten with
                    // the new values.
                    result = false;
                }

            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();
                foreach (Byte b in this.RecvDataDumped)
                {
                    // Each byte is boxed as int, so callers unbox ints.
                    obj.Add((int)b);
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
