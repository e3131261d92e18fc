// Stand-in for FormsAppCompatActivity of Xamarin.Forms.Platform.Android: the activity that shows a Forms
// Application. Its lifecycle becomes the app's Start, Sleep and Resume; its alerts, action sheets and prompts stay
// open in Dialogs until the phone's user answers them; whenever the main thread runs dry it brings the screen up to
// date (renderers, pages appearing and disappearing).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using AndroidX.AppCompat.App;
using Xamarin.Forms.Internals;
using FormsApplication = Xamarin.Forms.Application;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AppCompatActivity
    {
        enum State
        {
            Uninitialized,
            OnCreate,
            OnStart,
            OnResume,
            OnPause,
            OnStop,
            OnRestart,
            OnDestroy
        }

        FormsApplication application;
        State previousState;
        State currentState;
        Page shownRoot;
        List<Page> shownPages = new List<Page>();

        protected FormsAppCompatActivity()
        {
        }

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>
        /// The open alerts, action sheets and prompts (AlertArguments, ActionSheetArguments, PromptArguments), the
        /// newest last. Whoever answers one sets its result and removes it.
        /// </summary>
        public IList<object> Dialogs { get; } = new List<object>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetState(State.OnCreate);
        }

        protected void LoadApplication(FormsApplication application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            FormsApplication.SetCurrentApplication(application);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Open(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => Open(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => Open(args));
            Looper.MainLooper.AddIdleHandler(UpdateScreen);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SetState(State.OnStart);
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            SetState(State.OnRestart);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SetState(State.OnResume);
        }

        protected override void OnPause()
        {
            base.OnPause();
            SetState(State.OnPause);
        }

        protected override void OnStop()
        {
            base.OnStop();
            SetState(State.OnStop);
        }

        protected override void OnDestroy()
        {
            Looper.MainLooper.RemoveIdleHandler(UpdateScreen);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            base.OnDestroy();
            SetState(State.OnDestroy);
        }

        /// <summary>
        /// The back key goes to the top modal page, else to the main page (a navigation page pops); when nothing
        /// takes it, the activity ends.
        /// </summary>
        public override void OnBackPressed()
        {
            var modal = application?.MainPage?.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                {
                    application.MainPage.Navigation.PopModalAsync();
                }
                return;
            }
            if (application?.MainPage?.SendBackButtonPressed() ?? false)
            {
                return;
            }
            base.OnBackPressed();
        }

        void SetState(State state)
        {
            previousState = currentState;
            currentState = state;
            OnStateChanged();
        }

        async void OnStateChanged()
        {
            if (application == null)
            {
                return;
            }
            if (previousState == State.OnCreate && currentState == State.OnStart)
            {
                application.SendStart();
            }
            else if (previousState == State.OnStop && currentState == State.OnRestart)
            {
                application.SendResume();
            }
            else if (previousState == State.OnPause && currentState == State.OnStop)
            {
                await application.SendSleepAsync();
            }
        }

        void Open(object dialog)
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => Dialogs.Add(dialog));
            }
            else
            {
                Dialogs.Add(dialog);
            }
        }

        /// <summary>
        /// Gives what the screen shows its renderers, lays out a new root page on the screen, and sends Disappearing
        /// to the pages no longer shown (innermost first) and Appearing to the newly shown ones (outermost first).
        /// </summary>
        void UpdateScreen()
        {
            var mainPage = application?.MainPage;
            if (mainPage == null)
            {
                return;
            }
            var root = mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage;
            var shown = new List<Page>();
            Platform.Attach(root, this, shown);
            if (root != shownRoot)
            {
                shownRoot = root;
                root.Layout(new Rectangle(0, 0, AndroidDeviceInfo.Width, AndroidDeviceInfo.Height));
            }
            foreach (var page in shownPages.Except(shown).Reverse())
            {
                page.SendDisappearing();
            }
            foreach (var page in shown.Except(shownPages))
            {
                if (page.Width <= 0)
                {
                    page.Layout(new Rectangle(0, 0, AndroidDeviceInfo.Width, AndroidDeviceInfo.Height));
                }
                page.SendAppearing();
            }
            shownPages = shown;
        }
    }
}
