/*
 * Writes the full-or-single mode for one channel. A channel number and a bool become ChannelNumber
 * and the payload {0, m, 0}, with m set to 0 or 0x40. Reply handling stays with AddCmd.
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
    public class Cmd2_15 : AddCmd
    {
        public Cmd2_15()
            : base(0, 1, 3, 0, 0x73, 0x53, "write full or single mode", 4)
        {


        }


        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int chan = (int)obj[0];
                // obj[0] must be a boxed int channel and obj[1] a boxed bool. For example, {2,
                // false} gives ChannelNumber 2 and Data {0, 0x40, 0}.
                bool fullmod = (bool)obj[1];

                Byte tmp;
                if (fullmod)
                {
                    tmp = 0;
                }
                else
                {
                    tmp = 0x40;
                }
                // Unlike the positive-only channel readers, this accepts any channel value and
                // cuts it to one byte.
                this.ChannelNumber = (Byte)chan;
                // Data is cleared so each send from one instance carries three bytes.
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
