using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Shows a view when the bound content view name equals the name given as parameter, e.g.
    /// "RemoveComponent" or "Scanner".
    /// </summary>
    public class ContentViewVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as string == parameter as string;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
