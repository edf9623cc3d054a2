/*
 * Like the channel-less NFC write, but it also takes a channel number. The request gets its
 * channel, its block in CMD2 and the caller's bytes in Data. The constructor sets no Destination.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props;
using Quabelix.NoWire;

namespace Quabelix.AddCommand
{
    // 5.2.1 Functions List
    // 5.2.2 Setting to Slave
    public class Cmd2_02 : AddCmd
    {
        public Cmd2_02()
            : base(0, 0, 3, 0, 2, 0, "write nfc tag data", 3)
      {

        }


        /// <summary>
        /// Step 12: get Datum for Message mid, save value data parsed be given,
        /// @AddCmd, 根据算法定义，请求数据；用于大端数组写入数据。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // obj[0] is a boxed int channel, obj[1] an IPropRf and obj[2] a List<Byte>. The
                // channel is set before validation, so it stays changed even when the block is
                // rejected.
                this.ChannelNumber = (Byte)((int)obj[0]);
                IPropRf obj1 = (IPropRf)obj[1];
                List<Byte> obj2 = (List<Byte>)obj[2];
                int blockValue = obj1.Prop_SaveSpec_RF.SaveSpec_Block;
                // Only blocks 3 and 5 pass. For example, block 3 gives CMD2 3 and Data equal to
                // obj[2]'s bytes.
                if (blockValue == 3 || blockValue == 5)
                {
                    this.CMD2 = (Byte)blockValue;  ////Byte data就是我们待写待请求的数据内容,
                    this.Data.Clear();
                    foreach (Byte obj_b in obj2)
                    {
                        this.Data.Add(obj_b);
                    }
                }
                else
                {
                    // A rejected block marks errorstatus, returns false and leaves Data unchanged.
                    this.errorstatus = true;
                    result = false;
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
                // Any cast or index failure ends in false.
                result = false;
            }
            return result;
        }
    }
}
