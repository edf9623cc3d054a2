/*
 * Defines six internal commands with identical header constants and identical reply handling. Each
 * _giveDataOrganized ignores the received bytes and replaces the caller's list with the single int
 * returned by giveResult1or2or3. None overrides _getDataForSending, so each request is whatever
 * the base builds from the constructor values.
 */
using System;
using System.Collections.Generic;
using Quabelix;
using Quabelix.MasterSlave;


namespace Quabelix.AddCommand
{
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly. Its base arguments match those of
    /// Cmd3_16 except for the command name.
    /// </summary>
    class Cmd3_41:AddCmd
    {

        public Cmd3_41()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x04, // Destination
                0x00,//源地址 
                0x72,// DLE
                0x53, // CMD1
                "read nfc tag data through addcom", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
        }


        /// <summary>
        /// Returns 0 on every call, whatever was received.
        /// </summary>
        public int giveResult1or2or3()
        {
            return 0;
        }
        protected override bool _giveDataOrganized(List<Object> objlist)
        {
            bool flag2 = true;
            try
            {
                objlist.Clear();
                // The list ends with exactly one element, the boxed int 0, and RecvDataDumped is
                // never read.
                objlist.Add(giveResult1or2or3());
            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);
            }
            return flag2;
        }
    }
    /// <summary>
    /// Same constants and behaviour as Cmd3_41, so the two produce identical requests and results.
    /// </summary>
    class Cmd3_42:AddCmd
    {

        public Cmd3_42()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x04, // Destination
                0x00,//源地址 
                0x72,// DLE
                0x53, // CMD1
                "read nfc tag data through addcom", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
        }


        /// <summary>
        /// Returns 0 on every call, so the organized result never depends on the reply.
        /// </summary>
        public int giveResult1or2or3()
        {
            return 0;
        }
        protected override bool _giveDataOrganized(List<Object> objlist)
        {
            bool flag2 = true;
            try
            {
                objlist.Clear();
                // The list is cleared and then holds one boxed int 0, which callers must unbox as
                // int.
                objlist.Add(giveResult1or2or3());
            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);
            }
            return flag2;
        }
    }
    /// <summary>
    /// Another internal copy of Cmd3_41 with the same header values and reply handling.
    /// </summary>
    class Cmd3_43:AddCmd
    {

        public Cmd3_43()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x04, // Destination
                0x00,//源地址 
                0x72,// DLE
                0x53, // CMD1
                "read nfc tag data through addcom", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
        }


        /// <summary>
        /// Returns 0 unconditionally.
        /// </summary>
        public int giveResult1or2or3()
        {
            return 0;
        }
        protected override bool _giveDataOrganized(List<Object> objlist)
        {
            bool flag2 = true;
            try
            {
                objlist.Clear();
                // The result is always the single element 0, and any bytes in RecvDataDumped are
                // ignored.
                objlist.Add(giveResult1or2or3());
            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);
            }
            return flag2;
        }
    }
    /// <summary>
    /// Identical to Cmd3_41 in every constructor argument and in how it reports results.
    /// </summary>
    class Cmd3_44:AddCmd
    {

        public Cmd3_44()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x04, // Destination
                0x00,//源地址 
                0x72,// DLE
                0x53, // CMD1
                "read nfc tag data through addcom", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
        }


        /// <summary>
        /// Returns 0 regardless of any state.
        /// </summary>
        public int giveResult1or2or3()
        {
            return 0;
        }
        protected override bool _giveDataOrganized(List<Object> objlist)
        {
            bool flag2 = true;
            try
            {
                objlist.Clear();
                // Replaces whatever the caller's list held with one boxed int 0.
                objlist.Add(giveResult1or2or3());
            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);
            }
            return flag2;
        }
    }
    /// <summary>
    /// Same header constants as the other five classes here, internal to the assembly.
    /// </summary>
    class Cmd3_45:AddCmd
    {

        public Cmd3_45()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x04, // Destination
                0x00,//源地址 
                0x72,// DLE
                0x53, // CMD1
                "read nfc tag data through addcom", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
        }


        /// <summary>
        /// Returns 0 on each call.
        /// </summary>
        public int giveResult1or2or3()
        {
            return 0;
        }
        protected override bool _giveDataOrganized(List<Object> objlist)
        {
            bool flag2 = true;
            try
            {
                objlist.Clear();
                // After this runs the list has exactly one element, the boxed int 0, and true is
                // returned unless Clear or Add throws.
                objlist.Add(giveResult1or2or3());
            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);
            }
            return flag2;
        }
    }
    /// <summary>
    /// The last of six identical internal commands that share the Cmd3_41 header values.
    /// </summary>
    class Cmd3_46:AddCmd
    {

        public Cmd3_46()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x04, // Destination
                0x00,//源地址 
                0x72,// DLE
                0x53, // CMD1
                "read nfc tag data through addcom", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
        }


        /// <summary>
        /// Returns 0 on every call, with no input considered.
        /// </summary>
        public int giveResult1or2or3()
        {
            return 0;
        }
        protected override bool _giveDataOrganized(List<Object> objlist)
        {
            bool flag2 = true;
            try
            {
                objlist.Clear();
                // The caller's list is reset to the single boxed int 0, and the received bytes
                // play no part.
                objlist.Add(giveResult1or2or3());
            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);
            }
            return flag2;
        }
    }
}
