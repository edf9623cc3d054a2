/*
 * Mirror of Converter_No_To_Collapsed with the two results swapped. The value must arrive as a
 * boxed bool, and only the source-to-target direction converts.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// A false flag shows the element; true collapses it.
    /// </summary>
    public class Converter_No_To_Visible : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // A null or non-bool value throws here instead of leaving the default Visible.
            var flag = (bool)o;
            if (flag == true)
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
        /// Writing back is not supported: the call is logged at FatalError and null is returned.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }
    }
}
