using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    /// <summary>
    /// Collapsed for the unknown slaves (UNKNOWN_SLV, UNKNOWN_SLV_S), which do not use the
    /// normal I/O point combos; visible otherwise.
    /// </summary>
    public class Converter_Types_Unknown_SLV_to_Collapsed : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // The binding must carry a boxed MACHINE_TYPES value (Machine_Type).
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;
            if (mtype == MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV ||
                mtype == MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S)
            {
                visiable = System.Windows.Visibility.Collapsed;
            }
            else
            {
                visiable = System.Windows.Visibility.Visible;
            }

            return visiable;
        }

        /// <summary>
        /// Write-back is not supported and is only logged.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
