/*
 * Sends a slot number and three data bytes taken from the first four elements of objlist, with
 * CMD2 set by the public CheckType field. No override handles the reply, so the base behaviour
 * applies.
 */
using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;
using Quabelix;

namespace Quabelix.AddCommand
{
   public class Cmd3_21: AddCmd
    {
        public enum CheckTypes { None, Hold, ClrOrSet };
        public CheckTypes CheckType = CheckTypes.None;
       public Cmd3_21()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x77,// DLE
                0x00, // CMD1
                "mast h c s all or single setting mode write", // CMDNAME      (命令的中文名字)
                0x04 // fixLengthOfEachFrame
                  )
        {

        }            
        protected override bool _getDataForSending(List<object> objlist)
        {
            bool flag = true;
            try
            {

                // Data is emptied before the four casts, so a non-int or missing element leaves it
                // empty and goes to the helper.
                Data.Clear();
                int slotnumber = (int)objlist[0];
                int datum_step1 = (int)objlist[1];
                int datum_step2 = (int)objlist[2];
                int icupfullopen = (int)objlist[3];

                SlotNumber = (byte)slotnumber;
                // The byte order is fixed: step1, then step2, then icupfullopen, each cut to its
                // low byte, so 0x1FF becomes 0xFF.
                Data.Add((byte)datum_step1);
                Data.Add((byte)datum_step2);
                Data.Add((byte)icupfullopen);

                // With CheckType still None, SlotNumber and the three bytes are already set, but
                // false is returned.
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
    }
}
