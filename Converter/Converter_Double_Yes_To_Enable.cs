/*
 * Multi-value converter that ANDs two bound bools, the first named visible and the second online.
 * It returns the result as a boxed bool rather than a Visibility.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    public class Converter_Double_Yes_To_Enable : IMultiValueConverter
    {
        public object Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var isEnabled = false;
            // Both values must be boxed bools. Values past index one are ignored, and fewer than
            // two throws IndexOutOfRangeException.
            var isVisiable = (bool)o[0];
            var isOnline = (bool)o[1];

            if ( isVisiable == true && isOnline == true)
            {
                isEnabled = true;
            }
            else
            {
                isEnabled = false;
            }

            return isEnabled;
        }

        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            GeLog._LogLog("Converter have been excuated in the way which is not support.", GeLog.LogLevels.FatalError);
            return null;
        }

    }
}
