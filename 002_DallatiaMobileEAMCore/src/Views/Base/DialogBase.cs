using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views.Base
{
    /// <summary>
    /// Base of the app's popups: the page's content sits above the actions placeholder, and a
    /// subclass completes Proccess with the popup's result, which GetResult hands to the caller.
    /// </summary>
    public class DialogBase : PopupPage
    {
        public static readonly BindableProperty ActionsPlaceHolderProperty =
            BindableProperty.Create(nameof(ActionsPlaceHolder), typeof(View), typeof(DialogBase));

        protected TaskCompletionSource<object> Proccess = new TaskCompletionSource<object>();

        public DialogBase()
        {
            ControlTemplate = new ControlTemplate(() =>
            {
                var actions = new ContentView();
                actions.SetBinding(ContentView.ContentProperty, new Binding(nameof(ActionsPlaceHolder), source: RelativeBindingSource.TemplatedParent));
                return new StackLayout { Children = { new ContentPresenter(), actions } };
            });
        }

        public View ActionsPlaceHolder
        {
            get { return (View)GetValue(ActionsPlaceHolderProperty); }
            set { SetValue(ActionsPlaceHolderProperty, value); }
        }

        public Task<object> GetResult()
        {
            return Proccess.Task;
        }
    }
}
