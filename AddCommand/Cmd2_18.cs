/*
 * Reads a setting for one channel, slot and target. The caller's list supplies three ints: the
 * first two go into ChannelNumber and SlotNumber, and the third becomes the single data byte.
 * CheckType must be chosen before sending, because it picks CMD2 (0x71 for Hold, 0x74 for
 * ClrOrSet); if it is left at None, the send step returns false. The reply is returned as every
 * received byte, each boxed as an int.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_18 : AddCmd
    {
        public enum CheckTypes
        {
            None,
            Hold,
            ClrOrSet
        }
        /// <summary>
        /// This public field defaults to None, which makes every send fail until a caller picks
        /// Hold or ClrOrSet.
        /// </summary>
        public CheckTypes CheckType = CheckTypes.None;

        public Cmd2_18()
            /*name of nLenOfDataBeChecked, isSlvChsNeedCheckInBlock, destination
             *  nCmd1, nCmd2, numOfReplyChars */
            : base(0x00, 0x01, 0x03, 0x00, 0x76, 0x00, "mast h c s all or single setting mode read", 6)
        {
            // The constructor seeds one zero data byte. _getDataForSending clears it and adds the
            // target byte instead.
            Data.Add(0x00);
        }

        protected override bool _getDataForSending(List<object> objlist)
        {
            bool ret = true;
            try
            {
                Data.Clear();
                // Each element must be a boxed int. A boxed byte or long fails the unboxing cast,
                // and the exception goes to _DealATriedFailedCase.
                int ch = (int)objlist[0];
                int sl = (int)objlist[1];
                int tg = (int)objlist[2];
                ChannelNumber = (byte)ch; SlotNumber = (byte)sl;
                Data.Add((byte)tg);

                // The numbers and the data byte are already written before this check. A None type
                // therefore returns false with them still set.
                if (CheckType == CheckTypes.Hold) { CMD2 = 0x71; }
                else if (CheckType == CheckTypes.ClrOrSet) { CMD2 = 0x74; }
                else { ret = false; }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }

            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped) { obj.Add((int)b); }
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref ret, err);
            }
            return ret;
        }
    }

}
