/*
 * Reads a tag for one slot and returns the reply as characters. _getDataForSending only sets
 * SlotNumber, and _giveDataOrganized turns each reply byte into one char, in order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.MasterSlave;
using Quabelix;

namespace Quabelix.AddCommand
{
    public class Cmd3_28 : AddCmd
    {
        public Cmd3_28()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x52,// DLE
                0x13, // CMD1
                "slot tag read", // CMDNAME      (命令的中文名字)
                0x07 // fixLengthOfEachFrame
                  )
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                // obj[0] must be a boxed int, and its low byte becomes the slot.
                int value = (int)obj[0];
                this.SlotNumber = (Byte)(value);

            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);

            }
            return flag2;

        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                obj.Clear();
                // One char is produced per byte, and an empty reply gives an empty list and true.
                foreach (Byte b1 in base.RecvDataDumped)
                {
                    string resu = "";
                    Byte[] order_bt_array = new byte[1] { b1 };
                    ASCIIEncoding order_ascii = new ASCIIEncoding();
                    resu = order_ascii.GetString(order_bt_array);

                    // The char comes from a direct cast of the byte, so byte 0x41 gives 'A', and
                    // values above 0x7F map to the char with the same numeric code.
                    obj.Add((char)order_bt_array[0]);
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
