using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.9.2 Data Change Check Request  (no this commend , this is for internal use)
    // 4.9.3 Data Change Check Response
    public class Cmd1_47 : AddCmd
    {
        /// <summary>
        /// Internal change check. A 4-byte reply is expected, and only the first payload byte is
        /// returned.
        /// </summary>
        public Cmd1_47()
            :base(0, 0, 3, 0, 0x11, 0, "Check if tree changed", NumOfReplyChars: 4)
        {

        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();

                // Boxed as int. An empty reply throws and is reported as a failure.
                int tmp = this.RecvDataDumped[0];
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
