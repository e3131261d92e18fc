// Stand-in for Prism's container abstractions (Prism.Ioc) and Prism.Unity's UnityContainerExtension,
// over the served Unity container.
using System;
using System.Linq;
using Prism.Mvvm;
using Prism.Navigation;
using Unity;
using Unity.Resolution;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void Register(Type from, Type to);
        void RegisterInstance(Type type, object instance);
    }

    public interface IContainerProvider
    {
        /// <summary>
        /// Resolves a type, handing each given instance to the dependencies of its type.
        /// </summary>
        object Resolve(Type type, params (Type Type, object Instance)[] parameters);
    }

    public interface IContainerExtension : IContainerRegistry, IContainerProvider
    {
    }

    public static class ContainerRegistryExtensions
    {
        /// <summary>
        /// Makes the page navigable under name (its class name by default); its view model is
        /// found by the naming convention.
        /// </summary>
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null)
        {
            PageNavigationService.Pages[name ?? typeof(TView).Name] = typeof(TView);
        }

        /// <summary>
        /// Makes the page navigable under name and wires TViewModel to it.
        /// </summary>
        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null)
        {
            containerRegistry.RegisterForNavigation<TView>(name);
            ViewModelLocator.ViewModels[typeof(TView)] = typeof(TViewModel);
        }

        public static T Resolve<T>(this IContainerProvider containerProvider)
        {
            return (T)containerProvider.Resolve(typeof(T));
        }
    }
}

namespace Prism.Unity
{
    using Prism.Ioc;

    public class UnityContainerExtension : IContainerExtension
    {
        readonly IUnityContainer container;

        public UnityContainerExtension(IUnityContainer container)
        {
            this.container = container;
            container.RegisterInstance<IContainerExtension>(this);
            container.RegisterInstance<IContainerProvider>(this);
        }

        public void Register(Type from, Type to)
        {
            container.RegisterType(from, to);
        }

        public void RegisterInstance(Type type, object instance)
        {
            container.RegisterInstance(type, instance);
        }

        public object Resolve(Type type, params (Type Type, object Instance)[] parameters)
        {
            var overrides = parameters.Select(p => (ResolverOverride)new DependencyOverride(p.Type, p.Instance)).ToArray();
            return container.Resolve(type, overrides);
        }
    }
}
