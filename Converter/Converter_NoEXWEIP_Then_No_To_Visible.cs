/*
 * Internal multi-value converter. EXWEIPMASTER at index one always collapses the element, and any
 * other machine type shows it only when the bool at index zero is false.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    class Converter_NoEXWEIP_Then_No_To_Visible : IMultiValueConverter
    {
        public object  Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            var mtype = (MachineTypeManager.MACHINE_TYPES)(int)o[1];

            // For EXWEIPMASTER the bool at index zero is never unboxed, so it may be null without
            // throwing. Other types need a boxed bool there.
            if( mtype == MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER )
            {
                visiable = System.Windows.Visibility.Collapsed;
            }
            else
            {
                if( (bool)o[0] == false )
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
        /// ConvertBack logs FatalError and returns null.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }

    }
}
