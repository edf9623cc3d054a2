using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    /// <summary>
    /// IsEnabled: false for the WuZei output slave (IKAOUTPUTSLV), true otherwise.
    /// </summary>
    public class Converter_Types_WuZeiOut_to_Disable : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var isEnabled = true;
            // The binding must carry a boxed MACHINE_TYPES value (Machine_Type).
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;
            if (mtype == MachineTypeManager.MACHINE_TYPES.IKAOUTPUTSLV)
            {
                isEnabled = false;
            }
            else
            {
                isEnabled = true;
            }

            return isEnabled;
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
