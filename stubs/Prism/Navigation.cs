// Stand-in for Prism.Forms' navigation (Prism.Navigation): navigation by registered name, with
// parameters handed to the INavigatedAware pages and view models.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationParameters
    {
        object this[string key] { get; }

        bool ContainsKey(string key);
    }

    /// <summary>
    /// Values are handed on as the same objects.
    /// </summary>
    public class NavigationParameters : INavigationParameters, IEnumerable<KeyValuePair<string, object>>
    {
        readonly Dictionary<string, object> entries = new Dictionary<string, object>();

        public object this[string key] => entries.TryGetValue(key, out var value) ? value : null;

        public void Add(string key, object value)
        {
            entries.Add(key, value);
        }

        public bool ContainsKey(string key)
        {
            return entries.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware
    {
    }

    public interface INavigationResult
    {
        bool Success { get; }

        Exception Exception { get; }
    }

    class NavigationResult : INavigationResult
    {
        public NavigationResult(Exception exception)
        {
            Exception = exception;
        }

        public bool Success => Exception == null;

        public Exception Exception { get; }
    }

    public interface INavigationService
    {
        /// <summary>
        /// Navigates to the pages registered under the segments of name ("A/B"); from a service
        /// bound to no page, or with a leading "/", the first page becomes MainPage.
        /// </summary>
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null);

        /// <summary>
        /// Leaves the bound page and hands the parameters to the page shown again.
        /// </summary>
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters);
    }

    /// <summary>
    /// Navigation service bound to the view its view model was created for. A failure is
    /// returned as a failed result, never thrown.
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        internal static readonly Dictionary<string, Type> Pages = new Dictionary<string, Type>();

        readonly IContainerProvider container;

        public PageNavigationService(IContainerProvider container)
        {
            this.container = container;
        }

        internal Element View { get; set; }

        /// <summary>
        /// The bound view, or the page holding it.
        /// </summary>
        Page BoundPage
        {
            get
            {
                var element = View;
                while (element != null && !(element is Page))
                {
                    element = element.Parent;
                }
                return element as Page;
            }
        }

        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null)
        {
            try
            {
                parameters = parameters ?? new NavigationParameters();
                var pages = name.Trim('/').Split('/').Select(CreatePage).ToList();
                var parent = name.StartsWith("/") ? null : BoundPage;
                var from = parent ?? PageUtilities.GetCurrentPage(Application.Current.MainPage);
                var absolute = parent == null;
                foreach (var page in pages)
                {
                    if (parent != null)
                    {
                        await PushAsync(parent, page);
                    }
                    parent = page;
                }
                if (absolute)
                {
                    Application.Current.MainPage = pages[0];
                }
                PageUtilities.OnNavigatedFrom(from, parameters);
                foreach (var page in pages)
                {
                    PageUtilities.OnNavigatedTo(page, parameters);
                }
                return new NavigationResult(null);
            }
            catch (Exception e)
            {
                return Failed(name, e);
            }
        }

        public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters)
        {
            try
            {
                parameters = parameters ?? new NavigationParameters();
                var page = BoundPage ?? throw new InvalidOperationException("The service is bound to no page");
                Page shown;
                if (page.Parent is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Count > 1)
                {
                    await navigationPage.PopAsync();
                    shown = navigationPage.CurrentPage;
                }
                else if (page.Navigation.ModalStack.Contains(page))
                {
                    await page.Navigation.PopModalAsync();
                    var mainPage = Application.Current.MainPage;
                    shown = PageUtilities.GetCurrentPage(mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage);
                }
                else
                {
                    throw new InvalidOperationException("There is no page to go back to");
                }
                PageUtilities.OnNavigatedFrom(page, parameters);
                PageUtilities.OnNavigatedTo(shown, parameters);
                return new NavigationResult(null);
            }
            catch (Exception e)
            {
                return Failed("back", e);
            }
        }

        /// <summary>
        /// Creates the page registered under name through the container and wires its view
        /// model, unless its XAML has done so.
        /// </summary>
        Page CreatePage(string name)
        {
            if (!Pages.TryGetValue(name, out var type))
            {
                throw new KeyNotFoundException($"No page is registered for navigation under '{name}'");
            }
            // Unity takes the longest constructor; a NavigationPage is made empty, as Prism does,
            // not around a blank root page.
            var page = type == typeof(NavigationPage) ? new NavigationPage() : (Page)container.Resolve(type);
            if (ViewModelLocator.GetAutowireViewModel(page) == null)
            {
                ViewModelLocator.SetAutowireViewModel(page, true);
            }
            return page;
        }

        /// <summary>
        /// Pushes into a NavigationPage, or on the stack of the one holding parent; otherwise modally.
        /// </summary>
        static Task PushAsync(Page parent, Page page)
        {
            if (parent is NavigationPage navigationPage)
            {
                return navigationPage.PushAsync(page);
            }
            if (parent.Parent is NavigationPage)
            {
                return parent.Navigation.PushAsync(page);
            }
            return parent.Navigation.PushModalAsync(page);
        }

        static INavigationResult Failed(string name, Exception e)
        {
            Console.Error.WriteLine($"Navigation to {name} failed: {e.Message}");
            return new NavigationResult(e);
        }
    }
}
