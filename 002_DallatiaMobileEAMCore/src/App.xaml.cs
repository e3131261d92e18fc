/*
 * Sets up the Prism application. It registers the navigable pages in a Unity container, opens on
 * the login page, and keeps app-wide state in static fields that any page can read or set. A
 * DatabaseService is created lazily under the local app-data folder. Lifecycle hooks drive a sync
 * cycle: OnStart marks a sync as pending, purges local purchase transactions and starts a
 * two-minute timer; OnSleep stops that timer and OnResume starts a new one.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Helpers;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Syncfusion.Licensing;
using Dallatia.Mobile.EAM.Core.Services;
using System.IO;
using System;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Views;
using Dallatia.Mobile.EAM.Core.ViewModels;
using System.Collections.ObjectModel;
using Xamarin.Essentials;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace Dallatia.Mobile.EAM.Core
{
    public partial class App : Prism.PrismApplicationBase
    {

        /// <summary>
        /// AccountRecoveryPage treats a non-null value here as meaning that a user is signed in.
        /// </summary>
        public static GroupMemberModel CurrentUser;
  
        public static ProjectModel SelectedProject;
        public static PortalUserToken UserToken;
        public static GetKeys APIKey;
        public static string CurrentOperation; // To Import
        public static string SerialToAdd; // To Import
        public static string SerialToRemove; // To Import
        public static string GenericFlag; // To Import
        public static ObservableCollection<AlternateSerialModel> AlternateSerialList;

        public static Location AppLocation { get; set; }
        public static Placemark AppPlaceMark { get; set; }
        public static ProductModel BoMComponent { get; set; }
        public static INavigation OldNavigation { get; set; }

        static DatabaseService database;
        /// <summary>
        /// The service is created on first access and then reused, so every caller shares one
        /// DatabaseService over the Epic.db3 file in LocalApplicationData.
        /// </summary>
        public static DatabaseService Database
        {
            get {
                if (database == null)
                {

                    database = new DatabaseService(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Epic.db3"));
                }
                return database; }
        }
        CancellableTimer SyncTimer;
        /// <summary>
        /// SyncInCycle reads this together with IsSyncInProgress and does work only when this is
        /// true and no cycle is running.
        /// </summary>
        public static Boolean IsSyncPending = false;
        public static Boolean IsSyncInProgress = false; //It becomes True when a Sync Cycle is in progress
        public App(IPlatformInitializer platformInitializer) : base(platformInitializer) { }

        protected override void OnInitialized()
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            InitializeComponent();

            // The URI shows NewLoginPage inside a NavigationPage, so both types must be registered
            // in RegisterTypes.
            NavigationService.NavigateAsync("NavigationPage/NewLoginPage");
        }

        /// <summary>
        /// The pages Prism navigates to by name. A view model is named only where the naming
        /// convention (Views.XPage -> ViewModels.XPageViewModel) finds none.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<NewLoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<MyProfilePage>();
            containerRegistry.RegisterForNavigation<ProductPage>();
            containerRegistry.RegisterForNavigation<ProductUsersPage>();
            containerRegistry.RegisterForNavigation<AddProductUsersPage>();
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            
            AppCenter.Start("ios=YOUR_IOS_APP_SECRET;" +
                                                  "android=YOUR_ANDROID_APP_SECRET",
                                                  typeof(Analytics), typeof(Crashes));
            // The purge runs once right away, and the timer is started after it.
            IsSyncPending = true;
            InAppPurchaseHelper.PurgeLocalPurchaseTransactions();
            ScheduleSync();
        }

        protected override void OnSleep()
        {
            // SyncTimer stays null until ScheduleSync has run, so CancelScheduledSync checks for
            // null first.
            CancelScheduledSync();
        }

        protected override void OnResume()
        {
            ScheduleSync();
        }

        public void ScheduleSync()
        {
            // Each call builds a fresh timer and replaces the reference, so CancelScheduledSync
            // reaches only the most recent one.
            SyncTimer = new CancellableTimer(TimeSpan.FromMinutes(2), SyncInCycle);
            SyncTimer.Start();
        }
        public void CancelScheduledSync()
        {
            if(SyncTimer != null) { SyncTimer.Stop(); }           
        }
        public void SyncInCycle()
        {
            
            // The purge is skipped when nothing is pending or a cycle is already running. Neither
            // flag is changed here.
            if (IsSyncPending && !IsSyncInProgress)
            {
                InAppPurchaseHelper.PurgeLocalPurchaseTransactions();
                
            }
            

        }


        protected override Prism.Ioc.IContainerExtension CreateContainerExtension()
        {
            var container = new Unity.UnityContainer();
            
            // The Diagnostic extension is added before wrapping, so Prism resolves through a
            // container that has diagnostics enabled.
            container.AddExtension(new Unity.Diagnostic());
            return new Prism.Unity.UnityContainerExtension(container);
        }

        
    }
}
