using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// Frame that writes full-speed or single mode. The bool is encoded in the middle byte of a
    /// 3-byte payload.
    /// </summary>
    public class Cmd3_17:AddCmd
    {
        public Cmd3_17()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x73,// DLE
                0x53, // CMD1
                "write full or single mode", // CMDNAME      (命令的中文名字)
                0x04 // fixLengthOfEachFrame
                  )
        {
        }

            

        protected override bool _getDataForSending(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                // obj[0] must be a boxed bool. True sends 0x00 and false sends 0x40.
                bool value = (bool)obj[0];
                byte send_rawdata=0;
                if (value)  //1 for full speedmode ,0 for single mode;
                {
                    send_rawdata = 0x00;
                }
                else
                {
                    send_rawdata = 0x40;

                }

                
                // Data is cleared first, so calling this twice on the same instance still sends 3
                // bytes.
                Data.Clear();
                Data.Add(0x00);
                Data.Add(send_rawdata);
                Data.Add(0x00);
                



            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag2, e);

            }
            return flag2;

        }
    }
}
