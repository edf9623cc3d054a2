/*
 * Reads an averaged value for a channel. Only positive channel numbers are accepted, and the first
 * reply byte is returned unconverted.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_12:AddCmd
    {
      public Cmd2_12()
        :base(0, 0, 3, 0, 0x08, 0, "rssi avg", NumOfReplyChars: 0X04)
      {

      }


      protected override bool _getDataForSending(List<object> obj)
      {
        bool result = true;
        try
        {
          int chan = (int)obj[0];
          // A channel of 0 or less returns false and leaves ChannelNumber unchanged. For example,
          // chan 2 sets ChannelNumber 2.
          if (chan > 0)
          {
                this.ChannelNumber = (Byte)chan;
          }
          else
          {
            result = false;  // optimazation, no need to send such message. <0 cases.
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
          // obj is emptied, then gets only the first received byte.
          obj.Clear();
          // object manipulation.
          obj.Add(RecvDataDumped[0]);
        }
        catch (Exception err)
        {

            _DealATriedFailedCase(ref result, err);
        }
        return result;
      }
    }
}
