using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.7.1 Slot Tag Read Request
    // 4.7.2 Slot Tag Read Response
    // 4.9.1 Slot Status Reading by Slot Blcok
    public class Cmd1_64 : AddCmd
    {
        public Cmd1_64()
            : base(0, 1, 3, 0, 0x76, 0x7C, "1-64", 6)
        {

        }

        /// <summary>
        /// obj[0] is the slot and obj[1] the single data byte. Both are truncated to Byte.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int tmp = (Int32)obj[0];

                this.SlotNumber = (Byte)tmp;
                tmp = (Int32)obj[1];
                // Data is cleared first, so a second send from one instance carries one byte.
                this.Data.Clear();
                this.Data.Add((Byte)tmp);
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }


 
    }
}
