/*
 * Keeps the entries of an event-channel combo box and converts between a channel number and an
 * entry's position. Each entry pairs display text with a channel byte. Entries built by
 * _Add_Channel_ForNewWay also carry the registered slave they came from. A parallel key list of
 * bare channel numbers is rebuilt with the entries and lets _Display_Channel reject an unknown
 * channel before it searches. _Init_Channel or _Add_Channel_ForNewWay fills the list;
 * _Real_Channel and _GetSelectedSlaveInfo turn a selected index back into a channel or a slave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Quabelix.ToolKits;
using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.AddCommand;



namespace Quabelix.Tabs
{
    public class EventChannel
    {
        /// <summary>
        /// Position in this list is the index that _Display_Channel returns and that _Real_Channel
        /// and _GetSelectedSlaveInfo accept.
        /// </summary>
        public OverrideDefinition.OD_ObserveListString<EventChannel.ComboList> EventChannels { set; get; }
        private List<string> channelstandant;
        public class ComboList
        {
            public string ComboText { get; set; }
            public byte ComboValue { get; set; }
            /// <summary>
            /// Left null for entries made by _Init_Channel.
            /// </summary>
            public RegistedSlaveInfo SlaveInfo { get; set; }
        }
        public EventChannel()
        {
            this.EventChannels = new OverrideDefinition.OD_ObserveListString<EventChannel.ComboList>();
            this.channelstandant = new List<string>();
        }
        public EventChannel(int numofchnls)
        {
            this.EventChannels = new OverrideDefinition.OD_ObserveListString<EventChannel.ComboList>();
            this.channelstandant = new List<string>();
            this._Init_Channel(numofchnls);
        }
        /// <summary>
        /// The keys are stored as bare numbers after clearing, matching what _Display_Channel
        /// compares against.
        /// </summary>
        public void _Init_Channel(int numofchnls)
        {
            string standantch = "";
            this.EventChannels.Clear();
            this.channelstandant.Clear();
            for (int i = 1; i <= numofchnls; i++)
            {
                standantch = "ch" + i.ToString();
                // Convert.ToByte throws OverflowException above 255, so numofchnls must stay at or
                // below 255; with 127 the entries run ch1 to ch127 with values 1 to 127.
                this.EventChannels.Add(new EventChannel.ComboList { ComboText = standantch, ComboValue = System.Convert.ToByte(i) });
                this.channelstandant.Add(i.ToString());
            }
        }
        public void _Del_Channel()
        {
            if (EventChannels.Count > 0)
            {
                EventChannels.Clear();
            }
        }
        /// <summary>
        /// slvinfo is read at the same index as rowchannel, so it must hold at least as many
        /// entries. Channel 3 paired with station 12 gives the text "Ch3, Station 12" and value 3.
        /// </summary>
        public void _Add_Channel_ForNewWay(List<byte> rowchannel, List<RegistedSlaveInfo> slvinfo)
        {
            this.EventChannels.Clear();
            this.channelstandant.Clear();
            for (int i = 0; i < rowchannel.Count; i++)
            {               
                this.EventChannels.Add(new EventChannel.ComboList { ComboText = "Ch" + rowchannel[i].ToString() + 
                    ", Station " + System.Convert.ToString(slvinfo[i].Station_No_On_Ctrl_Net),
                    ComboValue = rowchannel[i],
                    SlaveInfo = slvinfo[i] });
                this.channelstandant.Add(rowchannel[i].ToString());
            }
        }
        /// <summary>
        /// Returns -1 when the channel is not a key. The loop does not stop at a match, so with
        /// duplicates the last one wins: for channels {3, 5}, dispvalue 5 gives 1 and 4 gives -1.
        /// </summary>
        public int _Display_Channel(byte dispvalue)
        {
            int index = -1;
            string s = System.Convert.ToString(dispvalue);
            if (this.channelstandant.Contains(s))
            {
                for (int i = 0; i < this.EventChannels.Count; i++)
                {
                    if (this.EventChannels[i].ComboValue == dispvalue)
                    {
                        index = i;
                    }
                }
            }

            return index;
        }
        /// <summary>
        /// For -1 or an index past the end, Ch is left unchanged and false is returned.
        /// </summary>
        public bool _Real_Channel(int selectedIndex, ref byte Ch)
        {
            bool ret = false;
            if ((this.EventChannels.Count > selectedIndex) && (selectedIndex != -1))
            {
                Ch = this.EventChannels[selectedIndex].ComboValue;
                ret = true;
            }
            return ret;
        }
        public RegistedSlaveInfo _GetSelectedSlaveInfo(int selectedIndex)
        {
            // This fallback is returned for -1 or an index past the end; for an entry built by
            // _Init_Channel the stored null is returned instead.
            RegistedSlaveInfo sel_slvinfo = new RegistedSlaveInfo();
            if ((this.EventChannels.Count > selectedIndex) && (selectedIndex != -1))
            {
                sel_slvinfo = this.EventChannels[selectedIndex].SlaveInfo;
            }
            return sel_slvinfo;
        }
    }
    
}
