/*
 * Converts between combo-box choices for the sampling interval and the timeout, each held as a
 * list of milliseconds, and the two single-byte properties that store each value as a high and a
 * low byte. The save methods look up the milliseconds for the selected index and split them into
 * two bytes. The update methods join the two bytes back and search the list for the matching
 * index. getOptions and getOptions255 supply display strings.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using Quabelix.Props;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Oiginal AD SAMPLING 
    /// </summary>
    class AdSampleModule
    {
        #region constants
        /// <summary>
        /// constant ms list
        /// </summary>
        private List<int> intOptions = new List<int>{
            100,200,500,1000,2000,5000,10000,30000,60000
        };
        /// <summary>
        /// Timeout choices in milliseconds; their order defines the indices used by
        /// save_timeout_ToData and update_timeout_FromData.
        /// </summary>
        private List<int> timeoutOptions = new List<int>{
            20,40,100,200,500,1000,2000,5000
        };

        #endregion
        /// <summary>
        /// convert time to string
        /// </summary>
        /// <returns>options in seconds</returns>
        internal List<string> getOptions()
        {
            List<string> ret = new List<string>();
            foreach (int i in this.intOptions)
            {
                // Milliseconds to seconds, e.g. 100 gives "0.1s" and 30000 gives "30s".
                float f = (float)(i/1000.0);
                ret.Add(f.ToString()+"s");
            }
            return ret;
        }

        #region timeout
        /// <summary>
        /// save to data buffer
        /// </summary>
        /// <param name="AD_SAMPLING">selected sampling option</param>
        /// <param name="AD_SAMPLING_Upper">upper byte</param>
        /// <param name="AD_SAMPLING_Lower">lower byte</param>
        internal void saveToData(Prop_ComboBox AD_SAMPLING, Prop_ComboBox AD_SAMPLING_Upper, Prop_ComboBox AD_SAMPLING_Lower)
        {
            Tool_StringKits stk = new Tool_StringKits();
            try
            {
                // An index outside the list, such as -1 for no selection, throws here and is only
                // logged, leaving both byte properties unchanged.
                int value = this.intOptions[AD_SAMPLING.Prop_Content.IndexNow];
                // Example: 1000 ms is 0x03E8, giving upper 3 and lower 232; every listed value
                // fits in 16 bits, so both parts fit in a byte.
                int upper = (value & 0xFF00) >> 8;
                int lower = value & 0x00FF;
                AD_SAMPLING_Upper.Prop_Value = Convert.ToByte(upper);
                AD_SAMPLING_Lower.Prop_Value = Convert.ToByte(lower);
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }
        }
        internal void updateFromData(Prop_ComboBox AD_SAMPLING_Upper, Prop_ComboBox AD_SAMPLING_Lower, Prop_ComboBox AD_SAMPLING)
        {
            byte upper = AD_SAMPLING_Upper.Prop_Value;
            byte lower = AD_SAMPLING_Lower.Prop_Value ;
            // Rejoins the bytes, e.g. 0x75 and 0x30 give 30000; if no option matches, IndexNow
            // keeps its previous value.
            int val = upper << 8 | lower ;
            int i = 0;
            foreach (int v in intOptions)
            {
                if (v == val)
                {
                    AD_SAMPLING.Prop_Content.IndexNow = i;
                    break;
                }
                i++;
            }
        }

        internal void save_timeout_ToData(Prop_ComboBox Time_Out, Prop_ComboBox Time_Out_Upper, Prop_ComboBox Time_Out_Lower)
        {
            Tool_StringKits stk = new Tool_StringKits();
            try
            {
                int value = this.timeoutOptions[Time_Out.Prop_Content.IndexNow];
                int upper = (value & 0xFF00) >> 8;
                int lower = value & 0x00FF;
                Time_Out_Upper.Prop_Value = Convert.ToByte(upper);
                Time_Out_Lower.Prop_Value = Convert.ToByte(lower);
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }
        }
        internal void update_timeout_FromData(Prop_ComboBox Time_Out_Upper, Prop_ComboBox Time_Out_Lower, Prop_ComboBox Time_Out)
        {
            byte upper = Time_Out_Upper.Prop_Value;
            byte lower = Time_Out_Lower.Prop_Value;
            int val = upper << 8 | lower;
            int i = 0;
            foreach (int v in timeoutOptions)
            {
                if (v == val)
                {
                    Time_Out.Prop_Content.IndexNow = i;
                    break;
                }
                // Runs only after an option fails to match, so a value not in the list leaves
                // IndexNow at -1, unlike updateFromData; a match on the first option never reaches
                // this line.
                Time_Out.Prop_Content.IndexNow = -1;
                i++;
            }
        }

        internal List<string> getOptions255()
        {
            List<string> ret = new List<string>();
            // Yields "0" through "255", one entry per possible byte value.
            for (int i = 0; i < 256; i++)
            {
                ret.Add(i.ToString());
            }
            return ret;
        }

        #endregion
    }
}
