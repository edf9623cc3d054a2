/*
 * Multi-value converter with an online flag first and a machine type second. It shows the element
 * only when online is true and the type is not EXWDEVICENETMASTER.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_Master_EXWDevicenet_To_Collapsed : IMultiValueConverter
    {
        public object  Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;

            // The machine type is unboxed through int before the online flag is read, so a bad
            // second value throws even when offline. For example, online with EXWEIPMASTER gives
            // Visible.
            var mtype = (MachineTypeManager.MACHINE_TYPES)(int)o[1];
            var isOnline = (bool)o[0];

            if (isOnline == true)
            {
                if (mtype == MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER)
                {
                    visiable = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    visiable = System.Windows.Visibility.Visible;
                }
                  
            }
            else
            {
                visiable = System.Windows.Visibility.Collapsed;
            }

            return visiable;
        }

        /// <summary>
        /// Conversion back only produces a FatalError log and a null result.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }

    }
}
