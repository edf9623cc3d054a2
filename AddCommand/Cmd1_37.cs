/*
 * Sends the request labelled "write outdata by slot blcok" for the slot in obj[0] and returns the
 * received bytes in order in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_37 : AddCmd
    {
        public Cmd1_37() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)72, (byte)3,"write outdata by slot blcok",(byte)11)
        {
          
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int b = (int)obj[0];
                // No payload is set here; only SlotNumber changes between sends.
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
                    // The counter stays below Count for each element, so the whole reply is
                    // copied.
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
