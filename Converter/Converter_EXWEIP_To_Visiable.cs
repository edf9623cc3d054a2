/*
 * Single-value converter that maps a machine type to Visible only for EXWEIPMASTER, and to
 * Collapsed for any other value.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_EXWEIP_To_Visiable : IValueConverter
    {
         public object  Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;

            

            // The value is unboxed directly as the enum, so a null or non-enum binding value
            // throws, and the exception is not caught.
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;

            if(  mtype == MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER )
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
        /// Two-way use lands here, which logs a FatalError and returns null.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
