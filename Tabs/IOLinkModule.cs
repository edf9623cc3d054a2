/*
 * Converts an I/O selection between a stored combo box and a display combo box, where stored
 * positions 4 and up match display positions 0 and up.
 */
using Quabelix.Props;

namespace Quabelix.Tabs {
    class IOLinkModule {

        internal void updateFromData(Prop_ComboBox inoutput_disp, Prop_ComboBox inoutput_save) {

            int indx = inoutput_save.Prop_Content.IndexNow;
            // Stored index 6 shows as display index 2; stored 0 to 3 have no display match, so the
            // display gets -1.
            if(indx > 3) { 
                int modeIndx = indx - 4;
                inoutput_disp.Prop_Content.IndexNow = modeIndx;
            } else { 
                inoutput_disp.Prop_Content.IndexNow = -1;
            }
        }

        internal void saveToData(Prop_ComboBox inoutput_disp, Prop_ComboBox inoutput_save) {
            // Display value 2 saves as 6.
            inoutput_save.Prop_Value = (byte)(inoutput_disp.Prop_Value + 4);
        }
    }
}
