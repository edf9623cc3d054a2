using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_63 : AddCmd
    {
        public Cmd1_63()
            : base(0, 1, 3, 0, 0x76, 0x7B, "1-63", 6)
        {
        }

        /// <summary>
        /// obj needs a slot int and a value int. The value replaces whatever Data held.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int slot = (int)obj[0];
                // The slot wraps above 255, for example 256 becomes 0.
                this.SlotNumber = (Byte)slot;
                int block3_val = (int)obj[1];
                this.Data.Clear();
                this.Data.Add((Byte)block3_val);
               
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }
    }
}
