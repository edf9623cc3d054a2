/*
 * Single-value converter that shows an element for EIPMASTER, PROFINETMASTER, ETHERCATMASTER,
 * EXWEIPMASTER, EXWPROFINETMASTER and EXWDEVICENETMASTER, and collapses it for all other machine
 * types.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_EIP_Profinet_or_EtherCAT_EXWProfi_EXWEIP_To_Visiable : IValueConverter
    {
        public object  Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // A null bound value throws NullReferenceException when unboxed, and the exception is
            // not caught here.
            var mtype = (MachineTypeManager.MACHINE_TYPES)o;

            // For example, CCLINKMASTER matches none of the six and yields Collapsed.
            if (  mtype == MachineTypeManager.MACHINE_TYPES.EIPMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.PROFINETMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER
                )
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
        /// Conversion back is unsupported: GeLog records a FatalError and null is returned.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }

    }
}
