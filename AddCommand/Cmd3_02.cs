/*
 * Writes NFC tag data for one RF property. The first list element is the IPropRf whose save-spec
 * block becomes CMD2, and the second is a List<byte> copied into Data. Only blocks 3 and 5 are
 * accepted; any other block sets errorstatus and returns false without touching Data or CMD2.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// nfc rf
    /// </summary>     
    public class Cmd3_02 : AddCmd
    {
        public Cmd3_02()
            : base(0x00, 0x00, 0x03, 0x00, 0x02, 0x00, "write nfc tag data", 3)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                IPropRf p = (IPropRf)obj[0];
                List<byte> d = (List<byte>)obj[1];
                int cmd2 = p.Prop_SaveSpec_RF.SaveSpec_Block;
                // Example: block 4 fails, while block 5 sets CMD2 to 0x05 and sends the given
                // bytes in order.
                if (cmd2 == 3 || cmd2 == 5)
                {
                    this.CMD2 = (byte)cmd2;
                    Data.Clear();
                    foreach(byte b in d){Data.Add(b);}
                }
                else
                {
                    this.errorstatus = true;
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                if (!(obj is IPropRf)) { GeLog._LogLog("not a iproprf in " + this.ToString(), GeLog.LogLevels.FatalError); }
                else { GeLog._LogLog(ex); }
                // Cast failures and a missing element are logged through GeLog and return false.
                ret = false;
            }

            return ret;
        }
    }//class
}
