using System;
using System.Globalization;
using Xamarin.Forms;

namespace Inventur.ValueConverters
{
    /// <summary>
    /// An int is true when it is not 0; back, true is 1 and false 0.
    /// </summary>
    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? 1 : 0;
        }
    }
}
