/*
 * Sends a slot-block read for the slot in obj[0] and returns the received bytes in order in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_36 : AddCmd
    {
        public Cmd1_36() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)72, (byte)2, "reat indata by slot blcok",(byte)11)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               int b = (int)obj[0];
               // obj[0] must be a boxed int, and it is narrowed to byte.
               SlotNumber = (byte)b;
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret, ex);
           }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                int i = 0;
                foreach (byte bit in RecvDataDumped)
                {
                    // i counts the bytes already added, so it stays below RecvDataDumped.Count for
                    // every element, and each byte is copied.
                    if (i < RecvDataDumped.Count)
                    {
                        obj.Add(bit);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }
}
