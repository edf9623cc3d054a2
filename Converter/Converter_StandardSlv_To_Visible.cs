using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Bindings in order: If_Standard, If_Slave. Visible only for a standard slave.
    /// </summary>
    public class Converter_StandardSlv_To_Visible : IMultiValueConverter
    {
        public object Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // Values arrive in binding order; a null or unset value throws here.
            var isStandard = (bool)o[0];
            var isSlave = (bool)o[1];
            if (isStandard == true && isSlave == true)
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
        /// Write-back is not supported and is only logged.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
