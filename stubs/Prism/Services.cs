// Stand-in for Prism.Forms' page dialog service (Prism.Services), its page helpers (Prism.Common),
// and anchors for the namespaces the app imports without using a type of them.
using System;
using System.Threading.Tasks;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);

        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
    }

    /// <summary>
    /// Shows alerts on the application's current page.
    /// </summary>
    public class PageDialogService : IPageDialogService
    {
        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, cancelButton);
        }

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, acceptButton, cancelButton);
        }
    }
}

namespace Prism.Common
{
    /// <summary>
    /// Calls the navigation callbacks on a page and on its view model.
    /// </summary>
    public static class PageUtilities
    {
        /// <summary>
        /// The page a NavigationPage or TabbedPage shows, followed down; else the page itself.
        /// </summary>
        public static Page GetCurrentPage(Page page)
        {
            while (true)
            {
                var current = page is NavigationPage navigationPage ? navigationPage.CurrentPage : (page as TabbedPage)?.CurrentPage;
                if (current == null)
                {
                    return page;
                }
                page = current;
            }
        }

        public static void OnNavigatedFrom(Page page, INavigationParameters parameters)
        {
            InvokeViewAndViewModelAction<INavigatedAware>(page, aware => aware.OnNavigatedFrom(parameters));
        }

        public static void OnNavigatedTo(Page page, INavigationParameters parameters)
        {
            InvokeViewAndViewModelAction<INavigatedAware>(page, aware => aware.OnNavigatedTo(parameters));
        }

        public static void InvokeViewAndViewModelAction<T>(Page page, Action<T> action) where T : class
        {
            if (page is T view)
            {
                action(view);
            }
            if (page?.BindingContext is T viewModel && !ReferenceEquals(viewModel, page))
            {
                action(viewModel);
            }
        }
    }
}

namespace Prism.AppModel
{
    /// <summary>
    /// Anchor of the namespace: the app imports it and uses none of its members.
    /// </summary>
    public interface IApplicationLifecycleAware
    {
    }
}

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Anchor of the namespace: the app imports it and uses none of its members.
    /// </summary>
    public interface IDialogAware
    {
    }
}
