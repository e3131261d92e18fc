using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Converters
{
    /// <summary>
    /// Picks an image: the first value when it is a text other than "" or "0", otherwise the
    /// second value, the resource image named by the binding.
    /// </summary>
    public class StringValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] is string text && text != string.Empty && text != "0")
            {
                return text;
            }
            return values[1];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
