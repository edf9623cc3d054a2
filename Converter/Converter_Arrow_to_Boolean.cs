using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    /// <summary>
    /// Content of the ">>" / "<<" button to the Visibility of the window it opens: "<<" (open)
    /// shows the window, ">>" hides it. Bound TwoWay, so hiding the window turns the button back
    /// to ">>".
    /// </summary>
    public class Converter_Arrow_to_Boolean : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var visiable = System.Windows.Visibility.Hidden;
            if (o != null && o.ToString() == "<<")
            {
                visiable = System.Windows.Visibility.Visible;
            }
            else
            {
                visiable = System.Windows.Visibility.Hidden;
            }

            return visiable;
        }

        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            string arrow = ">>";
            if (o is System.Windows.Visibility && (System.Windows.Visibility)o == System.Windows.Visibility.Visible)
            {
                arrow = "<<";
            }
            else
            {
                arrow = ">>";
            }

            return arrow;
        }
    }
}
