/*
 * Reads a setting mode and reports it in obj as a bool: true when reply byte 1 is 0, and false for
 * any other value.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_38 : AddCmd
    {
        public Cmd1_38() : base((byte)0, (byte)1, (byte)4, (byte)0, (byte)114, (byte)83, "mast h c s all or single setting mode read",(byte)6)
        {
            // A single zero byte is sent as the request payload.
            Data.Add((byte)0);
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                // Index 1, not 0, is tested; a reply of fewer than two bytes throws and leaves obj
                // empty.
                if (RecvDataDumped[1] == 0)
                {
                    obj.Add(true);
                }
                else
                {
                    obj.Add(false);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret,ex);
         
            }
            return ret;
        }
    }
}
