/*
 * Serves as the shared base for the app's view models: it raises property-change notifications
 * through Prism's BindableBase and holds the dialog and navigation services. It also creates web
 * service clients for each instance and keeps action-menu and page state. The constructors chain
 * from the two-argument form down to the parameterless one, so every path creates the web service
 * objects and the action-menu command. Subclasses can override the empty virtual hooks for
 * initialization, back navigation, edit, resume and sleep.
 */
using Dallatia.Mobile.EAM.Core.Common;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Services;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Dallatia.Mobile.EAM.Core.Helpers.EnumCollection;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class BaseViewModel : BindableBase
    {
        private IPageDialogService _dialogService;
        private INavigationService _navigationService;
        /// <summary>
        /// This command is bound to ToggleActionMenu in the parameterless constructor, so every
        /// view model gets a working menu toggle.
        /// </summary>
        public DelegateCommand OpenActionMenuCommand { get; private set; }

        public IPageDialogService DialogService
        {
            get { return _dialogService; }
            private set { SetProperty(ref _dialogService, value); }
        }
        public INavigationService NavigationService
        {
            get { return _navigationService; }
            private set { SetProperty(ref _navigationService, value); }
        }
                       

        private EAMDialogService eamDialogService;
        /// <summary>
        /// The popup dialog service is created lazily on first read and reused after that, so it
        /// exists even though no constructor sets it.
        /// </summary>
        public EAMDialogService PopupDialogService
        {
            get
            {
                if (eamDialogService == null)
                {
                    eamDialogService = new EAMDialogService();
                }
                return eamDialogService;
            }
            private set { SetProperty(ref eamDialogService, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private bool activityView;
        /// <summary>
        /// The setter compares and notifies by hand, which works like SetProperty: bindings are
        /// told only when the value actually changes.
        /// </summary>
        public bool ActivityView
        {
            get { return activityView; }
            set
            {
                if (activityView != value)
                {
                    activityView = value;
                    RaisePropertyChanged("ActivityView");
                }
            }
        }
        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        private bool canUndo;
        public bool CanUndo
        {
            get { return canUndo; }
            set { SetProperty(ref canUndo, value); }
        }

        public string PageName { get; set; }

        public string PageEnumType { get; set; }

        private bool isActionMenuVisible;
        public bool IsActionMenuVisible
        {
            get { return isActionMenuVisible; }
            set { SetProperty(ref isActionMenuVisible, value); }
        }

        private bool canShowActionMenu;
        public bool CanShowActionMenu
        {
            get { return canShowActionMenu; }
            set { SetProperty(ref canShowActionMenu, value); }
        }

        private WebServices _webService;
        public WebServices WebService
        {
            get { return _webService; }
            private set { SetProperty(ref _webService, value); }
        }
        private string visibleContentView;
        public string VisibleContentView
        {
            get
            {
                return visibleContentView;
            }
            set
            {
                SetProperty(ref visibleContentView, value);
            }
        }

        private string visiblePopUpContentView;
        public string VisiblePopUpContentView
        {
            get
            {
                return visiblePopUpContentView;
            }
            set
            {
                SetProperty(ref visiblePopUpContentView, value);
            }
        }

        private ManageProductService _managedWebService;
        public ManageProductService ManagedWebService
        {
            get { return _managedWebService; }
            private set { SetProperty(ref _managedWebService, value); }
        }

        private EnoviaServices _enoviaService;
        public EnoviaServices EnoviaService
        {
            get { return _enoviaService; }
            // EnoviaService is the only service here with a public setter, and no constructor sets
            // it, so it stays null until a subclass or caller assigns it.
            set { SetProperty(ref _enoviaService, value); }
        }
        /// <summary>
        /// CanGoBack is a plain auto-property and raises no change notification, so bindings do not
        /// see later changes to it.
        /// </summary>
        public bool CanGoBack { get; set; }
        /// <summary>
        /// The base versions of Initialize and the virtual methods below do nothing, so overriding
        /// them is optional.
        /// </summary>
        protected virtual void Initialize()
        {

        }

        /// <summary>
        /// Because of constructor chaining, the parameterless constructor runs first, then the
        /// navigation service is stored, then the dialog service.
        /// </summary>
        public BaseViewModel(INavigationService navigationService, IPageDialogService dialogService)
               : this(navigationService)
        {
            DialogService = dialogService;
        }
        public BaseViewModel(INavigationService navigationService)
            : this()
        {
            NavigationService = navigationService;
        }
        private string _pageName = string.Empty;
        private string _pageEnumType = string.Empty;
        /// <summary>
        /// Derived classes that call no base constructor, such as AlternateSerialListViewModel, run
        /// this one, so their NavigationService and DialogService stay null. IsBusy starts as true,
        /// and a WebServices and a ManageProductService are created for each instance.
        /// </summary>
        public BaseViewModel()
        {
            IsBusy = true;
            IsActionMenuVisible = false;
            OpenActionMenuCommand = new DelegateCommand(ToggleActionMenu);
            WebService = new WebServices();
            ManagedWebService = new ManageProductService();
        }
        /// <summary>
        /// Each call flips IsActionMenuVisible, so two taps in a row close the menu again.
        /// </summary>
        public void ToggleActionMenu()
        {
            IsActionMenuVisible = !IsActionMenuVisible;
        }
        public virtual void SetupActionMenu()
        {

        }
        public virtual void GoBack()
        {
        }
        public virtual void Edit()
        {
        }
        public virtual void OnResume()
        {
        }
        public virtual void OnSleep()
        {
        }
    }
}
