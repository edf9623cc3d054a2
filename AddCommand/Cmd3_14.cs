/*
 * Sends a slot-addressed request with CMD1 0x03 and returns the reply bytes unchanged. Only
 * SlotNumber is set from the caller. Data keeps whatever the base put there, and the whole of
 * RecvDataDumped is copied back as boxed bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    public class Cmd3_14:AddCmd
    {
        public Cmd3_14()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x48,// DLE
                0x03, // CMD1
                "write outdata by slot blcok", // CMDNAME      (命令的中文名字)
                0x0B // fixLengthOfEachFrame
                  )
        {
            
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool flag2 = true;
            try

            {
                // obj[0] must be a boxed int, and only its low byte reaches SlotNumber, so 257
                // selects slot 1.
                int value = (int)obj[0];
                this.SlotNumber = (Byte)(value);


            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);

            }
            return flag2;
        }

        protected override Boolean _giveDataOrganized(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                obj.Clear();
                // num stops the copy at RecvDataDumped.Count. A three-byte reply gives a
                // three-element list, and an empty reply gives an empty list and true.
                int num = 0;
                foreach (Byte b1 in this.RecvDataDumped)
                {
                    if (num >= this.RecvDataDumped.Count)
                        break;
                    obj.Add(b1);
                    num++;
                }

            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);

            }
            return flag2;
        }

    }
}
