using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    /// <summary>
    /// Bindings in order: a flag (If_Master or If_Factory_Ok), Machine_Type. Visible only
    /// when the flag is true and the type is the CC-Link master.
    /// </summary>
    public class Converter_TypesCCLINK_and_Mas_to_Visible : IMultiValueConverter
    {
        public object Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // Values arrive in binding order; a null or unset value throws here.
            var flag = (bool)o[0];
            var mtype = (MachineTypeManager.MACHINE_TYPES)o[1];
            if (flag == true && mtype == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                visiable = System.Windows.Visibility.Visible;
            }
            else
            {
                visiable = System.Windows.Visibility.Collapsed;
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
