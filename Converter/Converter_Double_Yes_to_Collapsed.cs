using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Bindings in order: If_Master, If_Spc. Collapsed only when both are true.
    /// </summary>
    public class Converter_Double_Yes_to_Collapsed : IMultiValueConverter
    {
        public object Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // Values arrive in binding order; a null or unset value throws here.
            var isMaster = (bool)o[0];
            var isSpc = (bool)o[1];
            if (isMaster == true && isSpc == true)
            {
                visiable = System.Windows.Visibility.Collapsed;
            }
            else
            {
                visiable = System.Windows.Visibility.Visible;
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
