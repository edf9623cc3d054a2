/*
 * Builds a payload whose content depends on the public SlotType field, which callers set before
 * sending. EX600 sends the int at item two, narrowed to byte, as the only data byte. EXW1 sends no
 * data bytes, and None makes the method return false.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_105:AddCmd
    {
        public enum SlotTypes
        {       
            None,
            EX600,
            EXW1
        }

        /// <summary>
        /// Defaults to None, so a new instance returns false from _getDataForSending until SlotType
        /// is changed.
        /// </summary>
        public SlotTypes SlotType = SlotTypes.None;




        public Cmd2_105() 
            : base(0, 0x01, 0x03, 0x00, 0x74, 0x66, "read unit input hold time", 6) 
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                Data.Clear();

                var Channel = (int)obj[0];
                var slot = (int)obj[1];
                // Channel and slot are assigned before the SlotType check, so they change even
                // when the None branch returns false.
                ChannelNumber = (byte)Channel;
                SlotNumber = (byte)slot;

                if (SlotType == SlotTypes.EX600)
                {
                    var target = (int)obj[2];
                    Data.Add((byte)target);
                }
                else if (SlotType == SlotTypes.EXW1)
                {
                }
                else
                {
                    ret = false;
                }                

            }
            catch (Exception exp)
            {
                _DealATriedFailedCase(ref ret,exp);
            }

            return ret;
        }
    }
}
