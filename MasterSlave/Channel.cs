/*
 * Keeps a visible list of three-digit channel names plus a reference list of every name ever
 * generated; initialization fills both, deletion removes from the visible list only, and adding
 * back accepts only reference names, re-sorting after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.OverrideDefinition;
using Quabelix.ToolKits;

namespace Quabelix.MasterSlave
{
    public class Channel
    {
        OD_ObserveListString<String> channels;
        /// <summary>
        /// Reference list of generated names; _Add_Channel accepts only names found here.
        /// </summary>
        List<String> channelstandant;
        public override string ToString()
        {
            return "CHANNEL";
        }
        public OD_ObserveListString<String> Channels { get { return channels; } }
        public Channel()
        {
            channels = new OD_ObserveListString<String>();
            channelstandant = new List<String>();
        }
        public Channel(int numofchnls)
        {
            channels = new OD_ObserveListString<String>();
            channelstandant = new List<String>();
            _Init_Channel(numofchnls);
        }
        public void _Init_Channel(int numofchnls)
        {
            String chnl = "";
            // Only the visible list is cleared, so the reference list keeps names from earlier
            // calls.
            channels.Clear();
            // Names are zero-padded to three digits, e.g. 7 gives "007", 42 gives "042", 150 gives
            // "150"; a zero or negative count leaves the list empty.
            for (int i = 1; i <= numofchnls; i++)
            {
                if (i < 10) { chnl = "00" + i.ToString(); }
                else if (i >= 10 && i < 100) { chnl = "0" + i.ToString(); }
                else { chnl = i.ToString(); }
                channels.Add(chnl);
                channelstandant.Add(chnl);
            }
        }
        public void _Del_Channel(String chnl)
        {
            if (channels.Contains(chnl))
            {
                channels.Remove(chnl);
                channels._Sort();
            }
        }
        public void _Add_Channel(String chnl)
        {
            if (channelstandant.Contains(chnl))
            {
                // A name already visible is ignored, so this call never adds a duplicate.
                if (!channels.Contains(chnl))
                {
                    channels.Add(chnl);
                    channels._Sort();
                }
            }
            else
            {
                GeLog._LogLog(this + " Channel is not in standart channel list.");
            }
        }
    }
}
