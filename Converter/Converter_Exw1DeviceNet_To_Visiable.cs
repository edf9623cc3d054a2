/*
 * Single-value converter that shows an element only for EXWDEVICENETMASTER; every other machine
 * type gives Collapsed.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_Exw1DeviceNet_To_Visiable : IValueConverter
    {
        public object  Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // The value is unboxed directly to the enum, so the binding source has to supply a
            // MACHINE_TYPES value. A null throws NullReferenceException, which is not caught.
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;

            if( mtype == MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER )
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
        /// Logs a FatalError and returns null when conversion back is requested.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
