// Stand-in for Syncfusion.XForms.Buttons: the radio buttons of GroupPage. A radio button is a Forms
// Button, so the phone stand-in shows and taps it like any button; a tap checks it and unchecks the
// radio buttons beside it in the same layout (an SfRadioGroup).
using System;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfRadioButton : Button
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(SfRadioButton), false, propertyChanged: OnIsCheckedChanged);

        public SfRadioButton()
        {
            Clicked += (sender, e) => IsChecked = true;
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (SfRadioButton)bindable;
            var isChecked = (bool?)newValue;
            if (isChecked == true && button.Parent is Layout<View> layout)
            {
                foreach (var other in layout.Children.OfType<SfRadioButton>().Where(b => b != button))
                {
                    other.IsChecked = false;
                }
            }
            button.StateChanged?.Invoke(button, new StateChangedEventArgs(isChecked));
        }
    }

    /// <summary>
    /// The layout that holds one set of radio buttons.
    /// </summary>
    public class SfRadioGroup : StackLayout
    {
    }

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(bool? isChecked)
        {
            IsChecked = isChecked;
        }

        public bool? IsChecked { get; }
    }
}
