/*
 * Passes a bound bool through as an IsEnabled value. Convert unboxes the flag and returns true for
 * true and false for false. A null or non-bool value throws at the cast. ConvertBack only logs a
 * fatal-level entry and returns null.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Passes the flag on as an IsEnabled value: true enables, false disables.
    /// </summary>
    public class Converter_Yes_To_True : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var isEnabled = false;
            if ((bool)o == true)
            {
                isEnabled = true;
            }
            else
            {
                isEnabled = false;
            }

            return isEnabled;
        }

        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
