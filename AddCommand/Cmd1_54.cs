using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.7.1 Slot Tag Read Request
    // 4.7.2 Slot Tag Read Response
    // 4.9.1 Slot Status Reading by Slot Blcok
    public class Cmd1_54 : AddCmd
    {
        /// <summary>
        /// Expects a 1-byte reply and passes only that byte on, as an int.
        /// </summary>
        public Cmd1_54()
            :base(0, 1, 3, 0, 0x34, 0, "read ftp address", NumOfReplyChars: 1)
        {

        }


 

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();
                 // An empty reply throws here and is reported as a failure.
                 int tmp = RecvDataDumped[0];//get one byte data.
                 

                obj.Add(tmp);
            }
            catch (Exception err)
            {

                _DealATriedFailedCase(ref result, err);

            }
            return result;
        }


    }
}
