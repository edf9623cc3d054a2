/*
 * Sends a slot number with one value byte. No reply parsing is defined here.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_66 : AddCmd
    {
        public Cmd1_66()
            : base(0, 1, 4, 0, 0x76, 0x7E, "write ftp address", NumOfReplyChars: 6)
        {
        }


        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // obj[0] is the slot and obj[1] the value, both boxed ints, each cut to one byte.
                // For example, {3, 7} gives SlotNumber 3 and Data {7}.
                int slot = (int)obj[0];
                this.SlotNumber = (Byte)slot;
                int data= (int)obj[1];
                // Data is cleared first, so reuse of one instance sends one byte.
                this.Data.Clear();
                this.Data.Add((Byte)data);
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }



    }
}
