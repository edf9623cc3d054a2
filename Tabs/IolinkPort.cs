/*
 * Maps a port mode between a display combo box, which holds a position, and a stored combo box,
 * which holds a mode byte, through the fixed table intOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.DataCollections;

namespace Quabelix.Tabs {
    public class IolinkPort {
        /// <summary>
        /// Display positions 0, 1 and 2 stand for stored bytes 0, 2 and 3; both methods depend on
        /// this order.
        /// </summary>
        List<byte> intOptions = new List<byte>() { 0,2,3 };

        internal void saveToData(Prop_ComboBox PORT_MODE_DISP, Prop_ComboBox PORT_MODE) {
            Tool_StringKits tststrkit = new Tool_StringKits();
            try {
                int indx = PORT_MODE_DISP.Prop_Content.IndexNow;
                // A position past the table stores 0; a negative one throws inside the try and is
                // only logged, leaving PORT_MODE as it was.
                if (indx < intOptions.Count) {
                    byte tmp = intOptions[PORT_MODE_DISP.Prop_Content.IndexNow];
                    PORT_MODE.Prop_Value = tmp;
                } else {
                    PORT_MODE.Prop_Value = (byte)0;
                }
            }
            catch (Exception e) {
                GeLog._LogLog(e);
            }
        }

        internal void updateFromData(Prop_ComboBox PORT_MODE, Prop_ComboBox PORT_MODE_DISP) {
            byte tmpMode = PORT_MODE.Prop_Value;
            byte indx = 0;
            // Linear search for the stored byte; a byte not in the table, such as 1, leaves the
            // display position unchanged.
            foreach (byte opt in intOptions) {
                if (opt == tmpMode) {
                    PORT_MODE_DISP.Prop_Content.IndexNow = indx;
                    break;
                }
                indx++;
            }
        }
    }
}
