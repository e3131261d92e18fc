using System;
using System.Collections.ObjectModel;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The documents saved in the library: search by name, sort, open one, or remove it through
    /// its row menu.
    /// </summary>
    public partial class DocumentListPage : ContentPage
    {
        DocumentListViewModel vm;

        public DocumentListPage()
        {
            InitializeComponent();
            vm = new DocumentListViewModel();
            BindingContext = vm;
        }

        void SearchTextChanged(object sender, TextChangedEventArgs e)
        {
            vm.FilterDocuments(e.NewTextValue);
        }

        void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            DependencyService.Get<IPdfViewer>().OpenPDF(((DocumentModel)e.Item).DocumentName);
        }

        void MoreToolBarItemClicked(object sender, EventArgs e)
        {
            MainActionSheetView.IsVisible = !MainActionSheetView.IsVisible;
        }

        void BlankAreaTapped(object sender, EventArgs e)
        {
            MainActionSheetView.IsVisible = false;
            RowActionSheetView.IsVisible = false;
        }

        void SortTapped(object sender, EventArgs e)
        {
            MainActionSheetView.IsVisible = false;
            vm.SortDocuments();
        }

        /// <summary>
        /// The row button's ClassId holds the document name.
        /// </summary>
        void RowMenuClicked(object sender, EventArgs e)
        {
            RowActionSheetTitleLabel.Text = ((ImageButton)sender).ClassId;
            RowActionSheetView.IsVisible = true;
        }

        async void DeleteTapped(object sender, EventArgs e)
        {
            RowActionSheetView.IsVisible = false;
            var remaining = await App.Database.DeleteDocumentAsyc(RowActionSheetTitleLabel.Text);
            vm.TemporaryCollection = new ObservableCollection<DocumentModel>(remaining);
            vm.FilterDocuments(vm.SearchBarText);
        }
    }
}
