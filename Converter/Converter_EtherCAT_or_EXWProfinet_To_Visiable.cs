/*
 * Single-value converter that shows an element for ETHERCATMASTER or EXWPROFINETMASTER and
 * collapses it otherwise.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_EtherCAT_or_EXWProfinet_To_Visiable : IValueConverter
    {
        public object  Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;

            // EXWEIPMASTER is left out of this pair. It collapses here, while
            // Converter_EtherCAT_EXWProfi_EXWEIP_To_Visiable shows it.
            if( mtype == MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER ||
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
        /// ConvertBack logs a FatalError and returns null.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }

    }
}
