/*
 * Builds the same frame as Cmd1_12 (Destination 0x01, CMD1 0x48, CMD2 0x01) but stores no comment,
 * so its log lines carry an empty name. obj[0] gives the number of data bytes to read, stored in
 * variable mode as NumOfReplyChars count+3. The kept bytes are copied into the caller's cleared
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using Quabelix.Converter;

namespace Quabelix.AddCommand
{
    public class Cmd3_08 : AddCmd//Uart read
    {
        public Cmd3_08()
            : base(0x00, 0x01, 0x03, 0x00, 0x48, 0x01)//insize num of currencyin br indx
        {
        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                var num = (Int32)obj[0];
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
