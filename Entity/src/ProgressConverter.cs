/*
 * WPF binding converter between a TimeSpan source and its length in seconds as a double; for
 * example, a 90-second position becomes 90.0 on a slider and back.
 */
using System;
using System.Windows.Data;

namespace Entity
{
    /// <summary>
    /// 定义ProgressConverter类
    /// </summary>
    public class ProgressConverter : IValueConverter
    {
        // 客户端Value转Control 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Casts without checking, so a null or non-TimeSpan value throws.
            return ((TimeSpan)value).TotalSeconds;
        }

        // Control转客户端Value
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return TimeSpan.FromSeconds((double)value);
        }
    }
}
