using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;
using Quabelix;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// Frame that reads the slave's enforce mode.
    /// </summary>
    public class Cmd3_24: AddCmd
    {
        public Cmd3_24()
            : base(
                0, //IdoT           (控制命令标头)
                0x00, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x0E,// DLE
                0x00, // CMD1
                "read slave enforce", // CMDNAME      (命令的中文名字)
                0x04 // fixLengthOfEachFrame
                  )
        {
        }
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                obj.Clear();
                // A first byte of 1 gives "enforce mode" and 0 gives "normal mode". Any other
                // value returns false with the list left empty. An empty reply throws and also
                // returns false.
                if (RecvDataDumped[0] == 1)
                {
                    obj.Add("enforce mode");
                }
                else
                {
                    if (RecvDataDumped[0] == 0)
                        obj.Add("normal mode");
                    else
                        flag2 = false;
                }

            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag2, e);



            }
            return flag2;

        }
    }
    /// <summary>
    /// Frame that writes the slave's enforce-or-not status as one byte.
    /// </summary>
    public class Cmd3_25: AddCmd
    {
        public Cmd3_25()
            : base(
                0, //IdoT           (控制命令标头)
                0x00, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x0F,// DLE
                0x00, // CMD1
                "write slave enforce-or-not status", // CMDNAME      (命令的中文名字)
                0x03 // fixLengthOfEachFrame
                  )
        {
        }
        protected override bool _getDataForSending(List<object> objlist)
        {
            bool flag2 = true;
            try
            {
                int w_value = (int)objlist[0];
                // Data is cleared first, so each call sends one byte.
                Data.Clear();
                Data.Add((byte)w_value);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag2, e);



            }
            return flag2;

        }

    }
    /// <summary>
    /// Frame that writes enforced data. Every element of objlist becomes one byte.
    /// </summary>
    public class Cmd3_26 : AddCmd
    {
        public Cmd3_26()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x27,// DLE
                0x00, // CMD1
                "write slave enforced data", // CMDNAME      (命令的中文名字)
               0x03 // fixLengthOfEachFrame
                  )
        {
        }
        protected override bool _getDataForSending(List<object> objlist)
        {
            bool flag2 = true;
            try
            {
                // Every element must be a boxed int. If one fails to cast, the bytes already added
                // stay in Data and false is returned. Data is cleared first, so each call sends
                // only its own bytes.
                Data.Clear();
                foreach (int i in objlist)
                Data.Add((byte)i);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag2, e);

            }
            return flag2;
        }

    }
}
