/*
 * Defines a ViewCell that exposes a bindable Color for the selected-item background; the cell only
 * stores the value and leaves any use of it to whatever reads the property.
 */
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.CustomControls
{
    /// <summary>
    /// CustomViewCell class
    /// </summary>
    public class CustomViewCell : ViewCell
    {
        /// <summary>
        /// Registered in OneWay mode, so a binding pushes source values into the cell but never
        /// writes changes back.
        /// </summary>
        public static readonly BindableProperty SelectedItemBackgroundColorProperty =
            BindableProperty.Create("SelectedItemBackgroundColor", typeof(Color), typeof(CustomViewCell), null, BindingMode.OneWay, null, null, null, null, null);

        /// <summary>
        /// Gets or sets the SelectedItemBackgroundColor.
        /// </summary>
        public Color SelectedItemBackgroundColor
        {
            get { return (Color)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }
    }
}
