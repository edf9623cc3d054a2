using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Background for the online (24V supply) text: green when the flag is true, otherwise
    /// transparent (the TextBlock default).
    /// </summary>
    public class Converter_Yes_To_Green : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.Brush brush = System.Windows.Media.Brushes.Transparent;
            // A null or non-bool value throws here.
            if ((bool)o == true)
            {
                brush = System.Windows.Media.Brushes.Green;
            }
            else
            {
                brush = System.Windows.Media.Brushes.Transparent;
            }

            return brush;
        }

        /// <summary>
        /// Write-back is not supported and is only logged.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
