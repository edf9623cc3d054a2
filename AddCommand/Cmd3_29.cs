/*
 * Sends a slot number plus one mode byte, then returns every reply byte except the first.
 * _getDataForSending sets SlotNumber and replaces Data with the mode. _giveDataOrganized drops the
 * leading reply byte.
 */
using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    public class Cmd3_29 :AddCmd
    {

        public Cmd3_29()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x30,// DLE
                0x00, // CMD1
                "reat slotsta by slot blcok", // CMDNAME      (命令的中文名字)
                0x0C // fixLengthOfEachFrame
                  )
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool flag2 = true;
            try
            {
                // obj[0] is the slot and obj[1] the mode, and both must be boxed ints. SlotNumber
                // is assigned before obj[1] is cast, so a bad mode still changes the slot while
                // Data stays as it was.
                int value = (int)obj[0];
                this.SlotNumber = (Byte)(value);
                int mode = (int)obj[1];
                Data.Clear();
                Data.Add((byte)mode);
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
                int i = 0;
                // i tracks position and only index 0 is skipped, so reply 05 0A 14 yields 0A and
                // 14. A one-byte or empty reply yields an empty list.
                foreach (Byte b1 in this.RecvDataDumped)
                {
                    if(i!=0)
                        obj.Add(b1);
                    i++;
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
