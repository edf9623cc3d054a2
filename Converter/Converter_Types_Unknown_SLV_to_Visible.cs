/*
 * Shows a bound element only for the two unknown slave types, UNKNOWN_SLV and UNKNOWN_SLV_S, and
 * collapses it for every other machine type. Convert does a plain equality test on the unboxed
 * enum, and ConvertBack only logs a fatal error.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    /// <summary>
    /// Visible for the unknown slaves (UNKNOWN_SLV, UNKNOWN_SLV_S); collapsed otherwise.
    /// </summary>
    public class Converter_Types_Unknown_SLV_to_Visible : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // The binding must carry a boxed MACHINE_TYPES value (Machine_Type).
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;
            // Either unknown slave type is enough. For example, UNKNOWN_SLV_S gives Visible, while
            // UNKNOWN_MASTER_S is not listed here and gives Collapsed.
            if (mtype == MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV ||
                mtype == MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S)
            {
                visiable = System.Windows.Visibility.Visible;
            }
            else
            {
                visiable = System.Windows.Visibility.Collapsed;
            }

            return visiable;
        }

        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
