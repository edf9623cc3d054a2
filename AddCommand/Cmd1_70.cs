using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
  public class Cmd1_70 : AddCmd
  {
    public Cmd1_70()
      : base(0, 1, 3, 0, 0x35, 0, "write ftp address", NumOfReplyChars: 0)
    {

    }



    /// <summary>
    /// obj[0] must be a boxed int, sent as one byte. Data is cleared first.
    /// </summary>
    protected override bool _getDataForSending(List<object> obj)
    {
      bool result = true;
      try
      {
        int tmp = (Int32)obj[0];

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
