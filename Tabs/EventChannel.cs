/*
 * Builds and queries the channel choices for a combo box. eventchannels holds display items whose
 * ComboValue is the channel byte, and channelstandant holds the same channel numbers as strings.
 * Both lists start with BASE as channel 0 and are filled either from a count or from slave
 * options. _Real_Channel maps a selected row to its channel byte, and _Display_Channel maps a
 * channel byte back to a row, using channelstandant as the membership test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.OverrideDefinition;

namespace Quabelix.Tabs
{
    /// <summary>
    /// collect co=sampling channel
    /// </summary>
    public class EventChannel
    {
        /// <summary>
        /// observse list
        /// </summary>
        private OD_ObserveListString<OD_ComboBoxItemWithValue> eventchannels;
        /// <summary>
        /// channel settings
        /// </summary>
        private List<string> channelstandant;

        /// <summary>
        /// used for debug
        /// </summary>
        /// <returns>info about the object</returns>
        public override string ToString()
        {
            return "TabWirlog RecordingChannel";
        }
        /// <summary>
        /// constructor
        /// </summary>
        public EventChannel()
        {
            // This constructor leaves both lists empty until _Init_Channel or
            // _Add_Channel_ForNewWay fills them.
            this.eventchannels = new OD_ObserveListString<OD_ComboBoxItemWithValue>();
            this.channelstandant = new List<string>();
            
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="numofchnls">number of channels</param>
        public EventChannel(int numofchnls)
        {
            this.eventchannels = new OD_ObserveListString<OD_ComboBoxItemWithValue>();
            this.channelstandant = new List<string>();
            this._Init_Channel(numofchnls);
        }
        /// <summary>
        /// get thr channels
        /// </summary>
        public OD_ObserveListString<OD_ComboBoxItemWithValue> EventChannels
        {
            get
            {
                return eventchannels;
            }
        }
        /// <summary>
        /// initialize channel
        /// </summary>
        /// <param name="numofchnls">number of channels</param>
        public void _Init_Channel(int numofchnls)
        {
            string cont = "";
            eventchannels.Clear();
            // BASE is always row 0 with value 0, which _Display_Channel relies on when it returns
            // 0 directly.
            eventchannels.Add(new OD_ComboBoxItemWithValue { Content = "BASE", ComboValue = Convert.ToByte(0) });
            channelstandant.Add("0");
            // Channels here are numbered 1 to numofchnls, so row i holds channel i; with a count
            // of zero or less, only BASE is added.
            for (int i = 1; i <= numofchnls; i++)
            {
                cont = "REMOTE Ch" + i.ToString();
                eventchannels.Add(new OD_ComboBoxItemWithValue { Content = cont, ComboValue = Convert.ToByte(i) });
                // channelstandant holds the bare channel numbers, as in _Add_Channel_ForNewWay,
                // so _Display_Channel can find them.
                channelstandant.Add(i.ToString());
            }
        }
        /// <summary>
        /// add channel for android
        /// </summary>
        /// <param name="options">channel options</param>
        /// <param name="slvinfolist">info</param>
        public void _Add_Channel_ForNewWay(List<byte> options, List<RegistedSlaveInfo> slvinfolist)
        {
            // Both lists are cleared together so that they describe the same channels; options and
            // slvinfolist are read by the same index.
            eventchannels.Clear();
            this.channelstandant.Clear();
            // If slvinfolist has fewer entries than options, the indexing throws and the exception
            // is swallowed, so the lists keep only the rows added before that point.
            try
            {
                eventchannels.Add(new OD_ComboBoxItemWithValue { Content = "BASE", ComboValue = Convert.ToByte(0) });
                this.channelstandant.Add("0");
                //nomber of options got by occupied slots
                for (int i = 0; i < options.Count; i++)
                {
                    // Example: options {3, 5} gives rows BASE(0), REMOTE Ch3(3) and REMOTE Ch5(5),
                    // and channelstandant "0", "3", "5".
                    string cont = Convert.ToString(options[i]);
                    // The diagnose state takes priority over the online state: a slave with
                    // DiagnoseInfo 1 is shown yellow even when offline, an offline one is shown
                    // gray, and any other keeps the default background.
                    if (slvinfolist[i].DiagnoseInfo == 1)
                    {
                        eventchannels.Add(new OD_ComboBoxItemWithValue { Content = "REMOTE Ch" + cont, ComboValue = (options[i]), Background=new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 0)) });
                        this.channelstandant.Add(cont);
                    }
                    else if (slvinfolist[i].OnlineInfo == 0)
                    {
                        eventchannels.Add(new OD_ComboBoxItemWithValue { Content = "REMOTE Ch" + cont, ComboValue = (options[i]), Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(169, 169, 169)) });
                        this.channelstandant.Add(cont);
                    }
                    else
                    {
                        eventchannels.Add(new OD_ComboBoxItemWithValue { Content = "REMOTE Ch" + cont, ComboValue = (options[i]) });
                        this.channelstandant.Add(cont);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// real channel from disp
        /// </summary>
        /// <param name="selectedIndex">selecte index</param>
        /// <param name="Ch">channel</param>
        /// <returns>if the channel was found</returns>
        public bool _Real_Channel(int selectedIndex,ref byte Ch)
        {
            bool ret = false;

            // -1 means nothing is selected; when false is returned, Ch keeps the value the caller
            // passed in.
            if (this.eventchannels.Count > selectedIndex && selectedIndex != -1)
            {
                Ch = this.eventchannels[selectedIndex].ComboValue;
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// do channels
        /// </summary>
        /// <param name="dispvalue">value of channels</param>
        /// <returns>index of the channel, -1 if not found</returns>
        public int _Display_Channel(byte dispvalue)
        {
            int ret = -1;

            string val = Convert.ToString(dispvalue);
            try
            {
                // A value not listed in channelstandant returns -1 without scanning the rows.
                if (this.channelstandant.Contains(val))
                {
                    if (dispvalue == 0)
                    {
                        ret = 0;
                    }
                    else
                    {
                        // The scan does not stop at a match, so the last row with that value wins;
                        // with the example rows, 5 gives row 2.
                        for (int i = 0; i < this.eventchannels.Count; i++)
                        {
                            if (this.eventchannels[i].ComboValue == dispvalue)
                            {
                                ret = i;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return ret;
        }
    }
}
