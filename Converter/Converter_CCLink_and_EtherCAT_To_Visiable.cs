/*
 * Multi-value WPF converter that shows an element only when the first bound value, an online bool,
 * is true and the second is CCLINKMASTER, ETHERCATMASTER, EXWEIPMASTER, EXWPROFINETMASTER or
 * EXWDEVICENETMASTER.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_CCLink_and_EtherCAT_To_Visiable : IMultiValueConverter
    {
        public object Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;

            var isOnline = (bool)o[0];
            // Both values are unboxed before the online check, so a bad machine type throws even
            // when offline. For example, online true with EIPMASTER gives Collapsed.
            var mtype = (MachineTypeManager.MACHINE_TYPES)o[1];

            if (isOnline == false)
            {
                visiable = System.Windows.Visibility.Collapsed;
            }
            else
            {
                if( mtype == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER || 
                    mtype == MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER ||
                    mtype == MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER ||
                    mtype == MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER ||
                    mtype == MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER)
                {
                    visiable = System.Windows.Visibility.Visible;

                }
                else
                {
                    visiable = System.Windows.Visibility.Collapsed;
                }
            }
 

            return visiable;
        }

        /// <summary>
        /// Only the forward direction works. ConvertBack logs a FatalError and returns null.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
