/*
 * Reads a caller-chosen number of data bytes with a variable-length reply. _getDataForSending
 * takes the count from obj[0] and sets NumOfReplyChars to count+3, so that many bytes are read.
 * The bytes kept after the check are returned in the caller's cleared list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using Quabelix.Converter;

namespace Quabelix.AddCommand
{
    public class Cmd1_12 : AddCmd//main command read material output arrived
    {
        public Cmd1_12()
            : base(0x00, 0x01, 0x03, 0x00, 0x48, 0x01, "mat output read all")//insize num of currencyin br indx
        {
        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                var num = (Int32)obj[0];
                // E.g. 16 gives 19; a count above 252 wraps past 255.
                NumOfReplyChars = (byte)(num + 3);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in this.RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret, e);
            }
            return ret;
        }
    }
}
