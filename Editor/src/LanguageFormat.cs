/*
 * Maps language codes to list positions and back for WPF data binding.
 */
using System;
using System.Windows.Data;

namespace Editor
{
    [ValueConversion(typeof(int), typeof(string))]
    public class LanguageFormat : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value must be a string or null; any unlisted code, including null, gives index 0,
            // the same slot as "en".
            if ((string)value == "en") return 0;
            else if ((string)value == "zh-CN") return 1;
            else if ((string)value == "zh-CN-Traditional") return 2;
            else if ((string)value == "Nederland") return 3;
            else if ((string)value == "France") return 4;
            else if ((string)value == "Turkish") return 5;
            else if ((string)value == "Korean") return 6;
            else return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value must be a boxed int; any index outside 0 to 6 falls back to "en", so the seven
            // listed codes round-trip through Convert and ConvertBack.
            if ((int)value == 0) return "en";
            else if ((int)value == 1) return "zh-CN";
            else if ((int)value == 2) return "zh-CN-Traditional";
            else if ((int)value == 3) return "Nederland";
            else if ((int)value == 4) return "France";
            else if ((int)value == 5) return "Turkish";
            else if ((int)value == 6) return "Korean";
            else return "en";
        }
    }
}
