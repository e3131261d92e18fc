/*
 * Lets a ListView run a bound command when an item is tapped. Setting the attached property
 * subscribes the list's ItemTapped event, and the handler reads the command back from the list and
 * passes it the tapped item.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public class ItemTappedAttached
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached(
            "Command", typeof(ICommand), typeof(ListView), null,
            propertyChanged: OnItemTappedChanged);
        public static ICommand GetItemTapped(BindableObject bindable)
        {
            return (ICommand)bindable.GetValue(CommandProperty);
        }
        public static void SetItemTapped(BindableObject bindable, ICommand value)
        {
            bindable.SetValue(CommandProperty, value);
        }
        public static void OnItemTappedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var listView = bindable as ListView;
            if (listView != null)
            {
                // The handler reads the command at tap time, so later changes to the property take
                // effect without resubscribing.
                listView.ItemTapped += OnItemTapped;
            }
        }
        static void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var command = GetItemTapped(sender as ListView);
            // A null command, or one whose CanExecute rejects the item, makes the tap a no-op.
            if (command != null && command.CanExecute(e.Item))
            {
                command.Execute(e.Item);
            }
        }
    }
}
