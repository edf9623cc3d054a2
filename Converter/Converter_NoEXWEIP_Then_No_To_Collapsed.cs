/*
 * Internal multi-value converter. EXWEIPMASTER at index one always shows the element, and any
 * other machine type shows it only when the bool at index zero is true.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    class Converter_NoEXWEIP_Then_No_To_Collapsed : IMultiValueConverter
    {
        public object  Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // Every result is the opposite of Converter_NoEXWEIP_Then_No_To_Visible for the same
            // inputs. For example, false with PROFINETMASTER gives Collapsed here and Visible
            // there.
            var mtype = (MachineTypeManager.MACHINE_TYPES)(int)o[1];

            if( mtype == MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER )
            {
                visiable = System.Windows.Visibility.Visible;
            }
            else
            {
                if((bool)o[0] == false)
                {
                    visiable = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    visiable = System.Windows.Visibility.Visible;
                }
            }
 

            return visiable;
        }

        /// <summary>
        /// Reverse conversion logs a FatalError and returns null.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }     
    }
}
