using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    /// <summary>
    /// Visible only for the CC-Link master.
    /// </summary>
    public class Converter_CCLink_To_Visible : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // The binding must carry a boxed MACHINE_TYPES value (Machine_Type).
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;
            if (mtype == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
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
        /// Bound TwoWay, but the shown value is only driven from the source: nothing is written
        /// back.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
