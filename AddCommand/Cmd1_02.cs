/*
 * Builds a write request from an RF property and a byte list. The constructor picks the
 * Destination byte from the shared machine type. _getDataForSending checks the property's save
 * block, copies it into CMD2 and copies the bytes into Data. There is no reply parsing here.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    public class Cmd1_02 : AddCmd
    {
        public Cmd1_02()
            : base(0, 0, 3, 0, 2, 0, "write nfc tag data", 3)
        {
            // machine_type_add is read once, here at construction. CCLINKMASTER gives Destination
            // 0x01, and every other machine type gives 0x00.
            if (AddCmd.machine_type_add == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                Destination = 0x01;
            }
            else
            {
                Destination = 0x00;
            }

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // obj[0] must be an IPropRf and obj[1] a List<Byte>. A wrong type or a missing
                // element goes to the catch and returns false.
                IPropRf obj1 = (IPropRf)obj[0];
                List<Byte> obj2 = (List<Byte>)obj[1];
                int blockValue = obj1.Prop_SaveSpec_RF.SaveSpec_Block;
                // Only blocks 3 and 5 pass. For example, block 5 sets CMD2 to 5 and loads the
                // bytes, while block 4 leaves Data as it was, sets errorstatus and returns false.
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
                result = false;
            }
            return result;
        }
    }
}
