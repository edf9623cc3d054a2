/*
 * Single-value WPF converter that collapses an element for CCLINKMASTER, ETHERCATMASTER,
 * EXWEIPMASTER, EXWPROFINETMASTER and EXWDEVICENETMASTER and shows it for any other value of
 * MachineTypeManager.MACHINE_TYPES.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_CCLink_and_EtherCAT_EIP_EXWProfinet_To_Collapsed : IValueConverter
    {
        public object  Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // A null bound value throws NullReferenceException when unboxed, and a value of
            // another type throws InvalidCastException. Neither is caught here.
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;
            if( mtype == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER || 
                mtype == MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER ||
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
        /// Reverse conversion is not supported. It logs at FatalError through GeLog and returns
        /// null.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }       
    }
}
