using System;
using System.Windows.Data;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Caption of the unit setting radio button from If_Master: the master caption when true,
    /// the slave caption when false.
    /// </summary>
    public class Converter_No_To_StringSlaveSetting : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            string text = "";
            // A null or non-bool value throws here.
            if ((bool)o == true)
            {
                text = DisplayString.showstr.GetString("rstr_rb_unit_set_mst");
            }
            else
            {
                text = DisplayString.showstr.GetString("rstr_rb_unit_set_slv");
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
