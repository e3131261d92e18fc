using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Converters
{
    /// <summary>
    /// Gives "0" for a null or empty value and the value itself otherwise.
    /// </summary>
    public class EmptyToZeroConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value?.ToString()) ? "0" : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
