using System;
using System.Windows.Data;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Text of the online (24V supply) status from If_Online: the 24V-OK text when true, the
    /// 24V-NG text when false.
    /// </summary>
    public class Converter_Yes_To_Text_Online : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            string text = "";
            // A null or non-bool value throws here.
            if ((bool)o == true)
            {
                text = DisplayString.showstr.GetString("rstr_tblock_24vok");
            }
            else
            {
                text = DisplayString.showstr.GetString("rstr_tblock_24vng");
            }

            return text;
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
