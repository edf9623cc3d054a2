/*
 * Turns a MachineTypeManager.MACHINE_TYPES value into a WPF Visibility, so bound elements collapse
 * for CCLINKMASTER or ETHERCATMASTER and stay visible for every other type; only the forward
 * direction converts.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using System.Windows.Controls;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    public class Converter_CCLink_and_EtherCAT_To_Collapsed : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            Visibility v = Visibility.Visible;
            // A null or unrelated boxed value makes this cast throw.
            MachineTypeManager.MACHINE_TYPES t = (MachineTypeManager.MACHINE_TYPES)o;

            if ((MachineTypeManager.MACHINE_TYPES.CCLINKMASTER != t) &&
                (MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER != t))
            {
                v = Visibility.Visible;
            }
            else
            {
                v = Visibility.Collapsed;
            }

            return v;
        }

        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            // Converting back is unsupported, so it only logs a fatal error and gives the binding
            // null.
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
     }
}
