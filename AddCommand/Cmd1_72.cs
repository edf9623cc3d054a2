/*
 * Reads tag data for a slot. Building the request is left to the base helper _toSlot.
 */
using System.Collections.Generic;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props;

namespace Quabelix.AddCommand
{
  // 4.5.2 Data Reading Function  NFC tag only
  class Cmd1_72:AddCmd
  {
    public Cmd1_72()
      : base(0, 1, 4, 0, 0x72, 0x53, "read nfc tag data through addcom", 6)
    {

      // Starts Data with one zero byte. This class's own code never clears Data.
      this.Data.Add(0X00);
    }

    protected override bool _getDataForSending(List<object> objlist)
    {
      bool result = true;
      result = _toSlot(objlist);
      return result;
    }
  }
}
