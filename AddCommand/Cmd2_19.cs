/*
 * Writes a setting to one channel and slot. The caller passes five ints: channel, slot, target, a
 * set-or-clear mode and a value named hs, and the last three go out as data bytes in that order.
 * CheckType picks CMD2 (0x71 for Hold, 0x74 for ClrOrSet), and None makes the send return false.
 * No reply handling is overridden, so the base class deals with the reply.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_19 : AddCmd
    {
        public enum CheckTypes
        {
            None,
            Hold,
            ClrOrSet
        }

        /// <summary>
        /// Set this to Hold or ClrOrSet before each send, because the default None fails it.
        /// </summary>
        public CheckTypes CheckType = CheckTypes.None;

        public Cmd2_19()
            //name of nLenOfDataBeChecked, isSlvChsNeedCheckInBlock, destination
            //nCmd1, nCmd2, numOfReplyChars
            : base(0x00, 0x01, 0x03, 0x00, 0x77, 0x00, "mast h c s all or single setting mode write", 4)
        {

        }

        protected override bool _getDataForSending(List<object> objlist)
        {
            bool ret = true;
            try
            {
                // Clearing first keeps a reused instance from resending an earlier call's bytes.
                // Example: the inputs 1, 2, 3, 0, 5 give ChannelNumber 1, SlotNumber 2 and Data 03
                // 00 05.
                Data.Clear();
                int ch = (int)objlist[0];
                int sl = (int)objlist[1];
                int tg = (int)objlist[2];
                int setOrclzmd = (int)objlist[3];
                int hs = (int)objlist[4];
                ChannelNumber = (byte)ch; SlotNumber = (byte)sl;
                Data.Add((byte)tg);
                Data.Add((byte)setOrclzmd);
                Data.Add((byte)hs);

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
    }

}
