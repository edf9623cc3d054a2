/*
 * Two-way converter between an int and a bool. Forward, 2 maps to false and any other int to true;
 * back, true maps to 0 and false to 2.
 */
using System;
using System.Windows.Data;
using Quabelix.ToolKits;

namespace Quabelix.Converter
{
    public class Converter_No_To_2 : IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var value = false;
            var no = (int)o;
            if (no == 2)
            {
                value = false;
            }
            else
            {
                value = true;
            }

            return value;
        }

        /// <summary>
        /// The round trip keeps only 0 and 2: for example, 5 becomes true and comes back as 0.
        /// </summary>
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            var value = -1;
            if ((bool)o == true)
            {
                value = 0;
            }
            else
            {
                value = 2;
            }

            return value;
        }
    }
}
