/*
 * Yields a boxed bool for an IsEnabled binding. Convert disables the element for UNKNOWN_MASTER_S
 * and UNKNOWN_SLV_S and enables it for any other machine type, including the plain UNKNOWN_MASTER
 * and UNKNOWN_SLV. ConvertBack only logs a fatal error and returns null.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    /// <summary>
    /// IsEnabled: false for the unknown _S types (UNKNOWN_MASTER_S, UNKNOWN_SLV_S), true
    /// otherwise.
    /// </summary>
    public class Converter_Types_Unknown_S_to_Disable : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var isEnabled = true;
            // The binding must carry a boxed MACHINE_TYPES value (Machine_Type).
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;
            if (mtype == MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER_S ||
                mtype == MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S)
            {
                isEnabled = false;
            }
            else
            {
                isEnabled = true;
            }

            // The bool is boxed on return, so the target property must take a bool, such as
            // IsEnabled; no Visibility is produced here.
            return isEnabled;
        }

        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
