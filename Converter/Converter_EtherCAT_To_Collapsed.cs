/*
 * Single-value converter that collapses an element for ETHERCATMASTER, EXWEIPMASTER,
 * EXWPROFINETMASTER and EXWDEVICENETMASTER and shows it for every other machine type.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_EtherCAT_To_Collapsed : IValueConverter
    {
        public object  Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;

            // This is the set of Converter_CCLink_and_EtherCAT_EIP_EXWProfinet_To_Collapsed
            // without CCLINKMASTER, so CCLINKMASTER is Visible here and Collapsed there.
            if( mtype == MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER)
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
        /// ConvertBack only logs a FatalError and returns null.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
