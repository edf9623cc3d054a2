/*
 * Multi-value converter that shows an element only when the first bound value, an online flag, is
 * true and the second is EXWPROFINETMASTER.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_EXWProfinet_Online_To_Visiable : IMultiValueConverter
    {
        public object  Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;

            var isOnline = (bool)o[0];
            // The machine type goes through an int cast before conversion to the enum. Online
            // false with EXWPROFINETMASTER still gives Collapsed.
            var mtype = (MachineTypeManager.MACHINE_TYPES)(int)o[1];

            if( isOnline == true && mtype == MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER )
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
        /// ConvertBack is unsupported and returns null after a FatalError log.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }   
    }
}
