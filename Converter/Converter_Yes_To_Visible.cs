/*
 * Shows an element when a bound bool is true. Convert unboxes the flag and returns Visible for
 * true and Collapsed for false, the inverse of the Yes-to-Collapsed converter. ConvertBack only
 * logs a fatal-level entry and returns null.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// A true flag shows the element; false collapses it.
    /// </summary>
    public class Converter_Yes_To_Visible : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // A null or non-bool value throws here, before any Visibility is chosen.
            var flag = (bool)o;
            if (flag == true)
            {
                visiable = System.Windows.Visibility.Visible;
            }
            else
            {
                visiable = System.Windows.Visibility.Collapsed;
            }

            return visiable;
        }

        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
