/*
 * Shows resource details from a view model the caller supplies, and when a document is tapped,
 * opens it or, for a signed-in user, asks whether to open or download it.
 */
using System;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;
using Dallatia.Mobile.EAM.Core.Models;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ResourceDetailsPage : ContentPage
    {
        ResourceDetailsViewModel vm;
        public ResourceDetailsPage(ResourceDetailsViewModel resourceDetailsVM)
        {
            InitializeComponent();
            vm = resourceDetailsVM;
            // Bindings use the caller's instance, so its state is shared with whoever built this
            // page.
            BindingContext = vm;
        }


        private async void DocumentTapped(object sender, ItemTappedEventArgs e)
        {
            DocumentModel document = e.Item as DocumentModel;
            if (App.CurrentUser != null)
            {
                // DisplayAlert returns true for the "Open" button and false for "Download".
                if (await DisplayAlert("Open","What do you want to do?", "Open", "Download"))
                {
                    vm.OpenResource(document);
                }
                else
                {
                    vm.DownloadResource(document);
                    await DisplayAlert("Download", "Resource will be available in My Library once the download is completed", "Ok");
                }
            }
            else
            {
                // Without a current user, no choice is offered and the document is opened.
                vm.OpenResource(document);
            }
        }
    }
}
