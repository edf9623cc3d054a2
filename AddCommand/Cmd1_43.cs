/*
 * Sends a mode-selection request whose three-byte payload is {0, m, 0}. m comes from a boolean
 * argument. Reply handling stays with AddCmd.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props;
using Quabelix.NoWire;

namespace Quabelix.AddCommand
{
    // 4.2.1 Functions List
    // 4.2.2 Setting to Slave
    public class Cmd1_43 : AddCmd
    {

        public Cmd1_43()
            : base(0, 1, 3, 0, 0x73, 0x53, "write full or single mode", 4)
        {


        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // obj[0] must be a boxed bool. True gives payload {0, 0, 0} and false gives {0,
                // 0x40, 0}.
                bool fullmod = (bool)obj[0];
                Byte tmp;
                if (fullmod)
                {
                    tmp = 0;
                }
                else
                {
                    tmp = 0x40;
                }


                // Data is cleared first, so sending twice from one instance sends the same three
                // bytes.
                this.Data.Clear();
                this.Data.Add((Byte)0);
                this.Data.Add(tmp);
                this.Data.Add((Byte)0);

            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }





    }
}
