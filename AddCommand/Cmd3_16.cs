/*
 * Sends a fixed request carrying one zero data byte and turns the reply into a single boolean.
 */
using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;
using Quabelix;

namespace Quabelix.AddCommand
{
    public class Cmd3_16: AddCmd
    {
        public Cmd3_16()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x04, // Destination
                0x00,//源地址 
                0x72,// DLE
                0x53, // CMD1
                "mast h c s all or single setting mode read", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
            // This one zero byte is the whole payload, because no _getDataForSending override
            // replaces it.
            Data.Add(0);
        }
       

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                obj.Clear();
                // Only the second reply byte matters: 0 gives true and anything else gives false.
                // With fewer than two bytes the index throws, and the helper handles it.
                if (RecvDataDumped[1] == 0)
                { obj.Add(true); }
                else
                { obj.Add(false); }


            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag2, e);



            }
            return flag2;
        }

    }
}
