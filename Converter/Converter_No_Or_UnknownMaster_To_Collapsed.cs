using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    /// <summary>
    /// Bindings in order: If_Standard, Machine_Type. Collapsed for a special (not standard)
    /// unit or an unknown master (UNKNOWN_MASTER_SERIES); visible otherwise.
    /// </summary>
    public class Converter_No_Or_UnknownMaster_To_Collapsed : IMultiValueConverter
    {
        public object Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // Values arrive in binding order; a null or unset value throws here.
            var isStandard = (bool)o[0];
            var mtype = (MachineTypeManager.MACHINE_TYPES)o[1];
            if (isStandard == false ||
                MachineTypeManager._TellMachineSeries(mtype) == MachineTypeManager.MACHINE_SERIES.UNKNOWN_MASTER_SERIES)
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
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
