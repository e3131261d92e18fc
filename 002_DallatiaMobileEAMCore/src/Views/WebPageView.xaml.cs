/*
 * Shows a web page in `webView`. The caller sets the public `pageUrl` and `titleStr` fields before
 * the page appears, because `OnAppearing` reads them. The back button walks the web view's history
 * and pops the page only when no history remains. `labelLoading` is visible from each navigating
 * event until the matching navigated event.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dallatia.Mobile.EAM.Core.Helpers;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebPageView : ContentPage
    {
        public string pageUrl,titleStr;
        public WebPageView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                this.Title = titleStr;
                // `GetUri` is an extension from Helpers. Any exception while setting the title or
                // source is caught below and turned into an alert.
                webView.Source = (pageUrl.GetUri());
            }
            catch (Exception exc)
            {
                // The alert is queued on the main thread. The message is only logged to the
                // console.
                Device.BeginInvokeOnMainThread(async () => { await DisplayAlert("Error", "Error while dispaying the web page. Please contact system admin.", "Ok"); });
                System.Console.WriteLine(" -- WebPageView --> OnAppearing : " + exc.Message);
            }

        }

        async void OnBackButtonClicked(object sender, EventArgs e)
        {
            // Back goes through the browsing history before leaving the page.
            if (webView.CanGoBack)
            {
                webView.GoBack();
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        void OnForwardButtonClicked(object sender, EventArgs e)
        {
            // Does nothing when there is no forward history.
            if (webView.CanGoForward)
            {
                webView.GoForward();
            }
        }

        void webviewNavigating(System.Object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            labelLoading.IsVisible = true;
        }

        void webviewNavigated(System.Object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            labelLoading.IsVisible = false;
        }
    }
}
