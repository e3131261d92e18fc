/*
 * Holds the document list screen's state. All documents are read from the local database once and
 * kept as a snapshot in TemporaryCollection, which seeds the bound DocumentCollection. Filtering
 * rebuilds the bound collection in place from that snapshot, while sorting replaces it with a
 * reordered copy. A filter applied after a sort therefore returns to database order.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Dallatia.Mobile.EAM.Core.Models;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class DocumentListViewModel : BaseViewModel
    {
        #region Properties


        ObservableCollection<DocumentModel> documentCollection;
        public ObservableCollection<DocumentModel> DocumentCollection { get { return documentCollection; } set { if (documentCollection != value) { documentCollection = value; RaisePropertyChanged(nameof(DocumentCollection)); } } }
        public ObservableCollection<DocumentModel> TemporaryCollection;

        string searchBarText;
        public string SearchBarText { get { return searchBarText; } set { if (searchBarText != value) { searchBarText = value; RaisePropertyChanged(nameof(SearchBarText)); } } }

        /// <summary>
        /// True means the next SortDocuments call sorts ascending by DocumentName. It starts true
        /// and flips on each call, so calls alternate A to Z and Z to A.
        /// </summary>
        public bool sortOrder { get; set; }
        public DocumentModel SelectedDocument { get; set; }


        #endregion

        #region Search Methods

        public void SortDocuments()
        {
            if (sortOrder)
            {
                DocumentCollection = new ObservableCollection<DocumentModel>(DocumentCollection.OrderBy(x => x.DocumentName));
                sortOrder = false;
            }
            else
            {
                DocumentCollection = new ObservableCollection<DocumentModel>(DocumentCollection.OrderByDescending(x => x.DocumentName));
                sortOrder = true;
            }
        }



        #endregion

        public DocumentListViewModel()
        {
            DocumentCollection = new ObservableCollection<DocumentModel>(App.Database.GetAllDocuments());
            TemporaryCollection = new ObservableCollection<DocumentModel>(DocumentCollection);
            sortOrder = true;
        }

        /// <summary>
        /// Case-insensitive substring match on DocumentName; a null or empty filter restores every
        /// document. Items are cleared and re-added on the existing collection, so bound views
        /// update without the property itself changing.
        /// </summary>
        public void FilterDocuments(string filterString)
        {
            DocumentCollection.Clear();
            if (string.IsNullOrEmpty(filterString))
            {
                foreach (var item in TemporaryCollection)
                {
                    DocumentCollection.Add(item);
                }
            }
            else
            {
                foreach (var item in TemporaryCollection)
                {
                    if ((item.DocumentName.ToLower()).Contains(filterString.ToLower()))
                    {
                        DocumentCollection.Add(item);
                    }
                }
            }


        }
    }
}
