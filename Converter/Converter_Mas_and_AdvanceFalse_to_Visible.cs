using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Bindings in order: If_Master, If_Advance. Visible only for a master not in advance
    /// mode.
    /// </summary>
    public class Converter_Mas_and_AdvanceFalse_to_Visible : IMultiValueConverter
    {
        public object Convert(object[] o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Visible;
            // Values arrive in binding order; a null or unset value throws here.
            var isMaster = (bool)o[0];
            var isAdvance = (bool)o[1];
            if (isMaster == true && isAdvance == false)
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
        /// Bound TwoWay, but the shown value is only driven from the sources: nothing is written
        /// back to either of them.
        /// </summary>
        public object[] ConvertBack(object o, Type[] type, object para, System.Globalization.CultureInfo culture)
        {
            object[] ret = new object[type.Length];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = Binding.DoNothing;
            }
            return ret;
        }
    }
}
