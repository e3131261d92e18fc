// Stand-in for Prism's BindableBase (Prism.Core) and ViewModelLocator (Prism.Forms).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    /// <summary>
    /// INotifyPropertyChanged for view models and models; adds no public member, as models are
    /// serialised to JSON.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// AutowireViewModel="True" on a view sets its BindingContext to its view model, created
    /// through the application's container with a navigation service bound to the view.
    /// </summary>
    public static class ViewModelLocator
    {
        internal static readonly Dictionary<Type, Type> ViewModels = new Dictionary<Type, Type>();

        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null,
                propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject bindable)
        {
            return (bool?)bindable.GetValue(AutowireViewModelProperty);
        }

        public static void SetAutowireViewModel(BindableObject bindable, bool? value)
        {
            bindable.SetValue(AutowireViewModelProperty, value);
        }

        static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var container = (Application.Current as PrismApplicationBase)?.Container;
            if ((bool?)newValue != true || container == null)
            {
                return;
            }
            var viewModelType = GetViewModelType(bindable.GetType());
            if (viewModelType == null)
            {
                return;
            }
            var navigation = new PageNavigationService(container) { View = bindable as Element };
            bindable.BindingContext = container.Resolve(viewModelType, (typeof(INavigationService), navigation));
        }

        /// <summary>
        /// The registered view model, else X.Views.NameView -> X.ViewModels.NameViewModel and
        /// X.Views.NamePage -> X.ViewModels.NamePageViewModel in the view's assembly, else null.
        /// </summary>
        static Type GetViewModelType(Type viewType)
        {
            if (ViewModels.TryGetValue(viewType, out var registered))
            {
                return registered;
            }
            var name = viewType.FullName.Replace(".Views.", ".ViewModels.");
            name += name.EndsWith("View") ? "Model" : "ViewModel";
            return viewType.Assembly.GetType(name);
        }
    }
}
