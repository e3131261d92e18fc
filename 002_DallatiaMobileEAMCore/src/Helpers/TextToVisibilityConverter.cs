using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Shows a view only when its bound text is not empty.
    /// </summary>
    public class TextToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
