/*
 * Builds the labelled point-count option lists for each bus type and copies a selected value
 * between a stored combo box and its display twin. The plain pair copies the value as is, while
 * the _cclink pair shifts it by one, so stored 4 shows as 3 and display 3 saves as 4.
 */
using System.Collections.Generic;
using System.Text;
using Quabelix.LanguageResource;
using Quabelix.Props;

namespace Quabelix.Tabs {
    class SlaveConnetionPointsModule {
        internal List<string> getOptionsForCCLink() {
            List<string> strInOutPoint = new List<string>();
            // num doubles on each pass, giving labels 15, 31, 63 and 127, each followed by the
            // rstr_tbox_tais text; this list has no 0 entry, unlike the others.
            int num = 16;
            for (int i = 0 ; i < 4; i++) {
                strInOutPoint.Add((num - 1).ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tais"));
                num = num * 2;
            }
            return strInOutPoint;
        }

        internal List<string> getOptionsForEth() {
            List<string> strInOutPoint = new List<string>();
            // Starts with a 0 entry using the singular rstr_tbox_tai text, then the same four
            // doubled labels, five entries in all.
            strInOutPoint.Add(0.ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tai"));
            for (int i = 0, num = 16; i < 4; i++) {
                strInOutPoint.Add((num - 1).ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tais"));
                num = num * 2;
            }
            return strInOutPoint;
        }
        
        internal List<string> getOptionsForProfi() {
            List<string> strInOutPoint = new List<string>();
            strInOutPoint.Add(0.ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tai"));
            // Only two passes, so the list is 0, 15 and 31.
            for (int i = 0, num = 16; i < 2; i++) {
                strInOutPoint.Add((num - 1).ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tais"));
                num = num * 2;
            }
            return strInOutPoint;
        }

        internal List<string> getOptionsForUnknownS() {
            List<string> strInOutPoint = new List<string>();
            strInOutPoint.Add(0.ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tai"));
            for (int i = 0, num = 16; i < 4; i++) {
                strInOutPoint.Add((num - 1).ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tais"));
                num = num * 2;
            }
            {
                int num = 4;
                strInOutPoint.Add(num.ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tais"));
            }
            return strInOutPoint;
        }

        internal List<string> getOptions255() {
            List<string> result = new List<string>();
            // Entries "0" to "255", 256 strings, one per byte value.
            for (int i = 0; i < 256; i++) {
                result.Add(i.ToString());
            }
            return result;
        }

        internal void updateFromData(Prop_ComboBox Slave_Connection_Points, Prop_ComboBox Slave_Connection_Points_Disp) {
            Slave_Connection_Points_Disp.Prop_Value = Slave_Connection_Points.Prop_Value;
        }

        internal void updateFromData_cclink(Prop_ComboBox Slave_Connection_Points, Prop_ComboBox Slave_Connection_Points_Disp) {
            // A stored 0 becomes -1 and, under default unchecked arithmetic, wraps to 255.
            Slave_Connection_Points_Disp.Prop_Value = (byte)(Slave_Connection_Points.Prop_Value - 1);
        }

        internal void saveToData(Prop_ComboBox Slave_Connection_Points, Prop_ComboBox Slave_Connection_Points_Disp) {
            Slave_Connection_Points.Prop_Value = Slave_Connection_Points_Disp.Prop_Value;
        }

        internal void saveToData_cclink(Prop_ComboBox Slave_Connection_Points, Prop_ComboBox Slave_Connection_Points_Disp) {
            // Inverse of updateFromData_cclink: display 255 gives 256, which wraps to 0.
            Slave_Connection_Points.Prop_Value = (byte)(Slave_Connection_Points_Disp.Prop_Value + 1);
        }
    }
}
