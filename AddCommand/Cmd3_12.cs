/*
 * Sends a slot-addressed request with one data byte and hands every reply byte back to the caller.
 * The constructor seeds Data with a single zero that _getDataForSending never touches, so only
 * SlotNumber varies between calls.
 */
using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;
using Quabelix;

namespace Quabelix.AddCommand
{
    public class Cmd3_12:AddCmd
    {
        public Cmd3_12()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x04, // Destination
                0x00,//源地址 
                0x64,// DLE
                0x22, // CMD1
                "slot diag mst", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
            Data.Add(0);
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                // obj[0] must be a boxed int, and the byte cast keeps the low 8 bits, so 260 gives
                // slot 4.
                int value = (int)obj[0];
                SlotNumber = (Byte)(value);

            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag2, e);

            }
            return flag2;

        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                obj.Clear();
                // Each reply byte is added in order, boxed as a byte. An empty reply yields an
                // empty list and true.
                foreach (byte dp in RecvDataDumped)
                {
                    obj.Add(dp);
                }


            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag2, e);



            }
            return flag2;
        }

    }
}
