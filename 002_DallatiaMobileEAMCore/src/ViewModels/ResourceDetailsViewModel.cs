/*
 * Lists a product's documents, filters them by language, downloads them through the platform
 * IDownloader from DependencyService and saves finished files to the local database. The
 * constructor keeps the full list in UnfilteredDocumentList and builds the language choices from a
 * comma-separated string. Choosing a language rebuilds DocumentList from the full list. Download
 * events update each document's progress and save finished files.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ResourceDetailsViewModel : BaseViewModel
    {
        string title;
        bool isProgressBarVisible;
        ObservableCollection<DocumentModel> documentList;
        ObservableCollection<LanguageModel> languageList;
        LanguageModel selectedLanguage;
        DocumentModel SelectedDocument;
        IDownloader downloader;

        public ObservableCollection<DocumentModel> DocumentList
        {
            get { return documentList; }
            set
            {
                if (documentList != value)
                {
                    documentList = value;
                    RaisePropertyChanged("DocumentList");
                }
            }
        }

        public ObservableCollection<DocumentModel> UnfilteredDocumentList { get; set; }

        public ObservableCollection<LanguageModel> LanguageList
        {
            get { return languageList; }
            set
            {
                if (languageList != value)
                {
                    languageList = value;
                    RaisePropertyChanged("LanguageList");
                }
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public bool IsProgressBarVisible
        {
            get { return isProgressBarVisible; }
            set 
            {
                if (isProgressBarVisible != value)
                {
                    isProgressBarVisible = value;
                    RaisePropertyChanged("IsProgressBarVisible");
                }
            }
        }


       public string[] DocLanguages { get; set; }

        public LanguageModel SelectedLanguage
        {
            get => selectedLanguage;
            set
            {
                selectedLanguage = value;
                // Keeps documents whose Language contains the selected key or "Global"; with key
                // "fr", documents tagged "en,fr" and "Global" stay and "en" alone is dropped.
                DocumentList = new ObservableCollection<DocumentModel>(UnfilteredDocumentList?.Where(x => x.Language.Contains(selectedLanguage.Key) || x.Language.Contains("Global")));
            }
        }

        public ResourceDetailsViewModel(List<DocumentModel> documentList, string title,string docLanguages)
        {

            downloader = DependencyService.Get<IDownloader>();
            DocumentList = new ObservableCollection<DocumentModel>(documentList);
            // The unfiltered list starts as the same collection instance as DocumentList; later
            // filtering replaces DocumentList and leaves this one as it is.
            UnfilteredDocumentList = DocumentList;
            Title = title;

            // For "en,fr,,en", Split gives "en", "fr", "", "en", Distinct leaves "en", "fr", "",
            // and the Except below drops the empty entry, giving "en" and "fr"; spaces around
            // entries are not trimmed.
            DocLanguages = docLanguages != null ? docLanguages.Split(',').Distinct().ToArray() : null;
            DocLanguages = DocLanguages?.Except(new List<string>
            {
                string.Empty
            }).ToArray();

            // A language is offered when its key contains any document language; with no
            // languages, every language is offered.
            if (DocLanguages?.Length > 0)
                LanguageList = new ObservableCollection<LanguageModel>(LanguageDataModel.LanguageList.Where(x => DocLanguages.Any(y => x.Key.Contains(y))));
            else
                LanguageList = new ObservableCollection<LanguageModel>(LanguageDataModel.LanguageList);

        }
        public void DownloadResource(DocumentModel document)
        {
            foreach(DocumentModel doc in DocumentList)
            {
                if(doc.DocumentName == document.DocumentName)
                {
                    SelectedDocument = doc;                
                    break;
                }
            }
            // Handlers are removed before being added, so repeated downloads keep a single
            // subscription.
            downloader.OnFileDownloaded -= OnFileDownloaded;
            downloader.OnFileDownloaded += OnFileDownloaded;
            downloader.OnDownloadProgressChanged -= OnDownloadProgressChanged;
            downloader.OnDownloadProgressChanged += OnDownloadProgressChanged;
            downloader.DownloadFile(document.Url, document.DocumentName);
        }
        private void OnFileDownloaded(object sender, DownloadEventArgs e)
        {
            if (e.FileSaved)
            {
                // The finished file is found by its name, so each download records its own document.
                DocumentModel document = UnfilteredDocumentList.FirstOrDefault(doc => doc.DocumentName == e.FileName);
                // The save runs on the main thread after the lookup; a file name with no matching
                // document passes null to SaveDocument.
                Device.BeginInvokeOnMainThread(async () =>
               {
                   await App.Database.SaveDocument(document);
               });
            }            
        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The copy holds the same DocumentModel objects, so Progress is set on the shared
            // instance, and assigning the new collection raises a change for DocumentList.
            ObservableCollection<DocumentModel> tempList = new ObservableCollection<DocumentModel>(DocumentList);
            foreach (DocumentModel doc in tempList)
            {
                if(doc.DocumentName == e.FileName)
                {
                    doc.Progress =(int) e.Progress;
                    break;
                }
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                DocumentList = tempList;
            });
        }

        /// <summary>
        /// Opens the document's URL in the system's preferred browser instead of downloading it.
        /// </summary>
        public async void OpenResource(DocumentModel document)
        {
            await Browser.OpenAsync(document.Url, BrowserLaunchMode.SystemPreferred);
        }

    }
}
