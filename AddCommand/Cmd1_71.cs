using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.7.1 Slot Tag Read Request
    // 4.7.2 Slot Tag Read Response
    // 4.9.1 Slot Status Reading by Slot Blcok
    public class Cmd1_71 : AddCmd
    {
        public Cmd1_71()
            : base(0, 1, 3, 0, 0x35, 0, "write ftp address", NumOfReplyChars: 0)
        {

        }



        /// <summary>
        /// obj[0] must be a boxed int. It is appended as one byte, truncated above 255.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int tmp = (Int32)obj[0];

                // Data is cleared first, so repeated sends from one instance send one byte.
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
