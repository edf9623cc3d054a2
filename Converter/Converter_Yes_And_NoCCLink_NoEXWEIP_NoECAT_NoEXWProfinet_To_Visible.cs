/*
 * Multi-value converter that shows an element only when the bool at index zero is true and the
 * machine type at index one is none of CCLINKMASTER, EXWEIPMASTER, ETHERCATMASTER,
 * EXWPROFINETMASTER and EXWDEVICENETMASTER.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;


namespace Quabelix.Converter
{
    public class Converter_Yes_And_NoCCLink_NoEXWEIP_NoECAT_NoEXWProfinet_To_Visible : IMultiValueConverter
    {
        public object  Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            var isAdanceCurrent = (bool)o[0];
            // With the bool true, this is the opposite of
            // Converter_CCLink_and_EtherCAT_To_Visiable, which tests the same five types; with it
            // false, both give Collapsed. For example, EIPMASTER with true gives Visible here.
            var mtype = (MachineTypeManager.MACHINE_TYPES)(int)o[1];

            if(isAdanceCurrent== true && 
                mtype != MachineTypeManager.MACHINE_TYPES.CCLINKMASTER &&
                mtype != MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER &&
                mtype != MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER &&
                mtype != MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER &&
                mtype != MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER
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
        /// ConvertBack logs FatalError and returns null.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }  

    }
}
