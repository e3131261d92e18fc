// Stand-in for Prism.Forms' PrismApplicationBase and IPlatformInitializer (Prism is not served here).
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Mvvm")]

namespace Prism
{
    /// <summary>
    /// Registers the platform's types in the container before the application's own.
    /// </summary>
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    /// <summary>
    /// Application that builds its container, registers the navigation and dialog services, the
    /// platform's and its own types, and then calls OnInitialized, all inside its constructor.
    /// </summary>
    public abstract class PrismApplicationBase : Application
    {
        protected PrismApplicationBase(IPlatformInitializer platformInitializer)
        {
            Container = CreateContainerExtension();
            Container.Register(typeof(INavigationService), typeof(PageNavigationService));
            Container.RegisterInstance(typeof(IPageDialogService), new PageDialogService());
            platformInitializer?.RegisterTypes(Container);
            RegisterTypes(Container);
            NavigationService = Container.Resolve<INavigationService>();
            OnInitialized();
        }

        internal IContainerExtension Container { get; }

        /// <summary>
        /// Bound to no page: its navigation replaces MainPage.
        /// </summary>
        protected INavigationService NavigationService { get; set; }

        protected abstract IContainerExtension CreateContainerExtension();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
