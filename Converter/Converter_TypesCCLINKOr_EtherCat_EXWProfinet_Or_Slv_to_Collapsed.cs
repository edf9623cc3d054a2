/*
 * Internal multi-value converter with a bool first and a machine type second. CCLINKMASTER,
 * ETHERCATMASTER, EXWPROFINETMASTER and EXWDEVICENETMASTER always collapse the element, and other
 * types show it only when the bool is true.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.Converter
{
    class Converter_TypesCCLINKOr_EtherCat_EXWProfinet_Or_Slv_to_Collapsed : IMultiValueConverter
    {
        public object Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // EXWEIPMASTER is outside the collapsing set, so true with EXWEIPMASTER gives Visible.
            // The bool at index zero is not read for the four collapsing types.
            var mtype = (MachineTypeManager.MACHINE_TYPES)(int)o[1];

            if( mtype == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER || 
                mtype == MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER || 
                mtype == MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER ||
                mtype == MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER)
            {
                visiable = System.Windows.Visibility.Collapsed;

            }
            else
            {
                if ((bool)o[0] == true)
                {
                    visiable = System.Windows.Visibility.Visible;;
                }
                else
                {
                    visiable = System.Windows.Visibility.Collapsed;
                }
            }
 

            return visiable;
        }

        /// <summary>
        /// Logs FatalError and returns null.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }     
    }
}
