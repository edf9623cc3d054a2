/*
 * Turns a list of boxed ints into the Data payload, one byte each. It overrides only the send
 * side, so reply handling is left to AddCmd.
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
    public class Cmd1_20 : AddCmd
    {
        public Cmd1_20()
            : base(0, 1, 3, 0, 39, 0, "write data", 3)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {

                this.Data.Clear();
                // Each element must be a boxed int. Any other boxed type fails on unboxing, and
                // Data then keeps only the bytes added before that element.
                foreach (int obj_b in obj)
                {
                    this.Data.Add((Byte)obj_b);
                }
            }
            catch (Exception err)
            {
                if (!(obj is IPropRf))
                {
                    GeLog._LogLog("not a iproprf in " + this.ToString(), GeLog.LogLevels.FatalError);
                }
                else
                {
                    GeLog._LogLog(err);
                }


                // Every caught exception makes this call return false, whichever log line was
                // written.
                result = false;
            }
            return result;
        }


    }
}
