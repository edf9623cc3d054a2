/*
 * Reads a block of data whose payload size the caller gives in obj[0], then replaces obj with the
 * received bytes in order.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd3_07 : AddCmd
    {
        /// <summary>
        /// This constructor passes no label, unlike the other commands here.
        /// </summary>
        public Cmd3_07() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)72, (byte)0)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               int size = (int)obj[0];
               // obj[0] must be a boxed int; the reply length is size + 3, so 5 gives 8, and sizes
               // above 252 wrap in the byte cast.
               NumOfReplyChars = (byte)(size + 3);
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
                foreach (byte b in RecvDataDumped)
                {
                    // Bytes are added as boxed bytes, in reply order.
                    obj.Add(b);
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
