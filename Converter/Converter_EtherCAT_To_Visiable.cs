/*
 * Single-value converter that shows an element only for ETHERCATMASTER and collapses it for every
 * other machine type.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_EtherCAT_To_Visiable : IValueConverter
    {
        public object  Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // An unboxing failure here, from a null or non-enum value, is not caught and
            // propagates out of Convert.
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;

            if( mtype == MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER )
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
        /// Unsupported reverse step: it logs at FatalError level and returns null.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
