/*
 * WPF value converter that negates a bool both ways, so a binding shows the opposite and writes
 * the opposite back.
 */
using System;
using System.Windows.Data;
namespace Quabelix.Converter
{
    class Converter_Yes_To_No : System.Windows.Data.IValueConverter
    {
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            // The cast throws on null or non-bool input; type and parameter are ignored.
            bool boolValue = (bool)o;
            bool result;
            result = !boolValue;
            return result;
        }
        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            // Negating again undoes Convert, so two-way bindings round-trip.
            bool boolValue = (bool)o;
            bool result;
            result = !boolValue;
            return result;
        }
    }
}
