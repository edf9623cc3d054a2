/*
 * Single-value converter that shows an element for EXWEIPMASTER or EXWPROFINETMASTER and collapses
 * it for any other machine type.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_EXWEIP_or_EXWProfinet_To_Visiable : IValueConverter
    {
        public object  Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;

            // EXWDEVICENETMASTER is not in this test, so it yields Collapsed, even though several
            // other converters here group it with these two.
            if( mtype == MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER)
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
        /// The reverse direction logs a FatalError through GeLog and returns null.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }

    }
}
