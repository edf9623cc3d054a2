using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_34 : AddCmd
    {
        public Cmd1_34()
            :base(0, 0, 3, 0, 0X0C, 0, "mat input read all")
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int NumberOfReplyChars = (int)obj[0];
                NumOfReplyChars = (Byte)(NumberOfReplyChars+3);
#if true
                int selectbyte = (int)obj[1];
                this.CMD2 = (Byte)selectbyte;
#endif
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();
                foreach (Byte b in this.RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }
    }
}
