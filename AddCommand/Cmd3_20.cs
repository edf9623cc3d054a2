/*
 * Sends a slot number and one data byte, with CMD2 chosen by the public CheckType field, and
 * returns the reply as ints. CheckType must be Hold or ClrOrSet before sending. If it is left at
 * None, the request data is still filled but false is returned.
 */
using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;
using Quabelix;

namespace Quabelix.AddCommand
{
   public class Cmd3_20: AddCmd
    {
        /// <summary>
        /// Selects CMD2 in _getDataForSending: Hold gives 0x71, ClrOrSet gives 0x74, and None makes
        /// the send return false.
        /// </summary>
        public enum CheckTypes {None,Hold,ClrOrSet};
         public CheckTypes CheckType = CheckTypes.None;
       public Cmd3_20()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x76,// DLE
                0x00, // CMD1
                "mast h c s all or single setting mode read", // CMDNAME      (命令的中文名字)
                0x06 // fixLengthOfEachFrame
                  )
        {
            // This zero byte lasts only until _getDataForSending clears Data and adds the caller's
            // byte.
            Data.Add(0);
        }
        protected override bool _getDataForSending(List<object> objlist)
        {
            bool flag = true;
            try
            {

                // Clearing happens before the casts, so a bad objlist leaves Data empty.
                // objlist[0] and objlist[1] must both be boxed ints.
                Data.Clear();
                int slotnumber = (int)objlist[0];
                int datum_step1_0Opration_1hold_cursor = (int)objlist[1];
                SlotNumber = (byte)slotnumber;
                Data.Add((byte)datum_step1_0Opration_1hold_cursor);

                if (CheckType == CheckTypes.Hold)
                    CMD2 = 0x71;
                else if (CheckType == CheckTypes.ClrOrSet)
                    CMD2 = 0x74;
                else
                    flag = false;
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag, e);

            }
            return flag;
        }
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                obj.Clear(); 
                foreach (byte dp in RecvDataDumped)
                {
                    // Each byte is widened to int, so callers must unbox ints from this list, not
                    // bytes.
                    obj.Add((int)dp);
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
