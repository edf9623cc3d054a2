/*
 * Holds three commands that differ in their header constants. Cmd1_80 and Cmd1_83 each replace
 * Data with one caller-supplied byte. Cmd1_81 overrides nothing, so it sends whatever the base
 * builds from its constructor values.
 */
using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    public class Cmd1_80 : AddCmd
    {
        public Cmd1_80()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x68,// DLE
                0x20,// CMD1
                "Read Event Error log data", // CMDNAME      (命令的中文名字)
                0x0B// fixLengthOfEachFrame
                  )
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                // Data is cleared before the cast, so a failed cast leaves Data empty and returns
                // false without calling _DealATriedFailedCase.
                Data.Clear();
                // obj[0] must be a boxed byte; a boxed int, which other commands here take, throws
                // InvalidCastException instead.
                byte value = (byte)obj[0];

                Data.Add(value);

            }
            catch (Exception)
            {
                flag2 = false;

            }
            return flag2;
        }

    }

    /// <summary>
    /// Declares only header constants: DLE 0x68, the same as Cmd1_80, and CMD1 0x21, one above
    /// Cmd1_80's 0x20.
    /// </summary>
    public class Cmd1_81 : AddCmd
    {
        public Cmd1_81()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x68,// DLE
                0x21,// CMD1
                "Read the newest Event Error number", // CMDNAME      (命令的中文名字)
                0x0B// fixLengthOfEachFrame
                  )
        {
        } 
    }

    public class Cmd1_83 : AddCmd
    {
        public Cmd1_83()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x80,// DLE
                0x00,// CMD1
                "Read Command Type", // CMDNAME      (命令的中文名字)
                0x0B// fixLengthOfEachFrame
                  )
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                // Same rule as Cmd1_80: Data is emptied first, and obj[0] must be a boxed byte, or
                // false is returned with Data left empty.
                Data.Clear();
                byte value = (byte)obj[0];

                Data.Add(value);

            }
            catch (Exception)
            {
                flag2 = false;

            }
            return flag2;
        }

    }
}
