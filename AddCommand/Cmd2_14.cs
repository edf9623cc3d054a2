/*
 * Reads a channel's mode and turns the reply into a bool. Only positive channels are sent. Data is
 * set once, to one zero byte, in the constructor. The result comes from the second reply byte.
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
    // 4.3.1 all Setting Read
    public class Cmd2_14 : AddCmd
    {
        public Cmd2_14()
            : base(0, 1, 4, 0, 0x72, 0x53, "mast h c s all or single setting mode read", 6)
        {
            // This class's own code never changes Data after this, so every request it builds
            // carries this single zero byte.
            this.Data.Add(0);
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int chan = (int)obj[0];
                // A channel of 0 or less returns false with ChannelNumber unchanged.
                if (chan > 0)
                {
                    this.ChannelNumber = (Byte)chan;
                }
                else
                {
                    result = false;   // optimazation, no need to send such message. <0 cases.
                }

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
                // Only byte 1 is checked: zero gives true and anything else gives false. For
                // example, a reply {3, 0} gives true, and a reply needs at least two bytes.
                if (this.RecvDataDumped[1] == 0)
                {
                    obj.Add(true);
                }
                else
                {
                    obj.Add(false);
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
