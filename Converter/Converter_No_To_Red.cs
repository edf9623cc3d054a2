/*
 * Picks a text brush from a bound bool and returns the shared Brushes.Red or Brushes.Black
 * instance. Only the source-to-target direction converts; the other direction just logs.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Foreground of a detail value from its StatusOK flag: red when false, otherwise black
    /// (the text default).
    /// </summary>
    public class Converter_No_To_Red : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.Brush brush = System.Windows.Media.Brushes.Black;
            // The value is unboxed directly, so a null or non-bool StatusOK throws rather than
            // giving black.
            if ((bool)o == false)
            {
                brush = System.Windows.Media.Brushes.Red;
            }
            else
            {
                brush = System.Windows.Media.Brushes.Black;
            }

            return brush;
        }

        /// <summary>
        /// No brush maps back to a flag: the call is logged at FatalError and null is returned.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
