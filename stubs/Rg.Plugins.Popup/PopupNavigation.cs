// Stand-in for Rg.Plugins.Popup's navigation: IPopupNavigation and PopupNavigation.Instance over one
// popup stack; the phone stand-in (stubs/AndroidHost) prints PopupStack on top of the page.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { return stack; }
        }

        /// <summary>
        /// Shows the popup on top and returns; the popup stays until it is popped.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            // Like a page on the screen: it resolves resources through the application and its
            // alerts go to the platform at once.
            page.Parent = Application.Current;
            page.IsPlatformEnabled = true;
            stack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (stack.Count > 0)
            {
                Remove(stack[stack.Count - 1]);
            }
            return Task.CompletedTask;
        }

        public Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
            {
                Remove(stack[stack.Count - 1]);
            }
            return Task.CompletedTask;
        }

        void Remove(PopupPage page)
        {
            stack.Remove(page);
            page.SendDisappearing();
            page.Parent = null;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>
    /// Anchor: AlertPopup.xaml.cs imports this namespace and calls nothing from it.
    /// </summary>
    public static class NavigationExtensions
    {
    }
}
