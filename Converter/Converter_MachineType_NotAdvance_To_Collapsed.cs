/*
 * Multi-value converter taking a machine type first and a bool second. It collapses the element
 * for CCLINKMASTER, EIPMASTER and PROFINETMASTER, and for any other type shows it only when the
 * bool is true.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    public class Converter_MachineType_NotAdvance_To_Collapsed : IMultiValueConverter
    {
        public object  Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // isAdva becomes true for those three types. The bool at index one is read only when
            // isAdva is false. For example, ETHERCATMASTER with true gives Visible, while
            // EIPMASTER with true gives Collapsed.
            var isAdva = true;

            if ((MachineTypeManager.MACHINE_TYPES)o[0] == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER || (MachineTypeManager.MACHINE_TYPES)o[0] == MachineTypeManager.MACHINE_TYPES.EIPMASTER || (MachineTypeManager.MACHINE_TYPES)o[0] == MachineTypeManager.MACHINE_TYPES.PROFINETMASTER)
            {
                isAdva = true;
            }
            else
            {
                isAdva = false;
            }

            if (isAdva == false)
            {
                if ((bool)o[1])
                {
                    visiable = System.Windows.Visibility.Visible;
                }
                else
                {
                    visiable = System.Windows.Visibility.Collapsed;
                }
            }
            else
            {
                visiable = System.Windows.Visibility.Collapsed;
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
