/*
 * Loads the manufacturing documents for the current App.BoMComponent, lets the user narrow them by
 * search text, and downloads a chosen one as a PDF. The constructor starts GetEnoviaDocuments.
 * That load fills ManufacturDocumentCollection with the downloadable documents and keeps the same
 * instance as the unfiltered source. FilterManufacturDocumentCommand then switches
 * ManufacturDocumentCollection between that source and a freshly built filtered list.
 * ItemTappedCommand uses the EnoviaService created by the load to fetch a document, save and
 * record it, and offer to open it.
 */
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Services;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class EnoviaDocumentListPageViewModel : BaseViewModel, IAsyncInitialization
    {
        /// <summary>
        /// Holds the result of the last non-empty search; it is replaced on each such search and is
        /// left as it was when the search text is cleared.
        /// </summary>
        private ObservableCollection<ManufacturDocumentModel> manufacturDocumentFilteredCollection;
        /// <summary>
        /// The full downloadable list from the last successful load, which every search starts
        /// from; right after loading it is the same instance as ManufacturDocumentCollection.
        /// </summary>
        private ObservableCollection<ManufacturDocumentModel> manufacturDocumentUnFilteredCollection;
        /// <summary>
        /// The list currently offered to the user: it is assigned either the unfiltered or the
        /// filtered instance, never a copy of them.
        /// </summary>
        private ObservableCollection<ManufacturDocumentModel> manufacturDocumentCollection;
        private bool showProgress;
        private bool noDocsFound;
        private string searchBarText;
        private string erpOrderNum;

        public EnoviaDocumentListPageViewModel(INavigationService navigationService)
        {
            // Starts the load before Navigation and ERPOrderNum are assigned; GetEnoviaDocuments
            // reads neither, and its part up to the first await runs here synchronously.
            Initialization = InitializeAsync();
            Navigation = navigationService;
            // Every asterisk is removed, e.g. "*4711*" becomes "4711"; the null-conditional calls
            // leave this null when there is no component or order number, whereas the load request
            // sends the unstripped value.
            ERPOrderNum = App.BoMComponent?.ERPOrderNumber?.Replace("*", string.Empty);
        }

        public ObservableCollection<ManufacturDocumentModel> ManufacturDocumentFilteredCollection
        {
            get
            {
                return manufacturDocumentFilteredCollection;
            }

            set
            {
                // PropertyChanged is raised only for a new value; collections compare by
                // reference, so assigning the same instance again sends no notification.
                if (manufacturDocumentFilteredCollection != value)
                {
                    manufacturDocumentFilteredCollection = value;
                    RaisePropertyChanged(nameof(ManufacturDocumentFilteredCollection));
                }
            }
        }

        public ObservableCollection<ManufacturDocumentModel> ManufacturDocumentUnFilteredCollection
        {
            get
            {
                return manufacturDocumentUnFilteredCollection;
            }

            set
            {
                if (manufacturDocumentUnFilteredCollection != value)
                {
                    manufacturDocumentUnFilteredCollection = value;
                    RaisePropertyChanged(nameof(ManufacturDocumentUnFilteredCollection));
                }
            }
        }

        public ObservableCollection<ManufacturDocumentModel> ManufacturDocumentCollection
        {
            get
            {
                return manufacturDocumentCollection;
            }

            set
            {
                if (manufacturDocumentCollection != value)
                {
                    manufacturDocumentCollection = value;
                    RaisePropertyChanged(nameof(ManufacturDocumentCollection));
                }
            }
        }

        public INavigationService Navigation { get; set; }

        public bool ShowProgress
        {
            get
            {
                return showProgress;
            }

            set
            {
                if (showProgress != value)
                {
                    showProgress = value;
                    RaisePropertyChanged(nameof(ShowProgress));
                }
            }
        }

        public bool NoDocsFound
        {
            get
            {
                return noDocsFound;
            }

            set
            {
                if (noDocsFound != value)
                {
                    noDocsFound = value;
                    RaisePropertyChanged(nameof(NoDocsFound));
                }
            }
        }

        public string SearchBarText
        {
            get
            {
                return searchBarText;
            }

            set
            {
                if (searchBarText != value)
                {
                    searchBarText = value;
                    RaisePropertyChanged(nameof(SearchBarText));
                }
            }
        }

        public string ERPOrderNum
        {
            get
            {
                return erpOrderNum;
            }

            set
            {
                if (erpOrderNum != value)
                {
                    erpOrderNum = value;
                    RaisePropertyChanged(nameof(ERPOrderNum));
                }
            }
        }

        /// <summary>
        /// The task of the load started in the constructor; it completes without faulting because
        /// GetEnoviaDocuments catches every exception.
        /// </summary>
        public Task Initialization { get; private set; }

        private async Task InitializeAsync()
        {
            await GetEnoviaDocuments();
        }

        /// <summary>
        /// Public, so the load can be run again; on a non-empty result it replaces both the shown
        /// and unfiltered lists, otherwise it only sets the flags.
        /// </summary>
        public async Task GetEnoviaDocuments()
        {
            try
            {
                ShowProgress = true;
                // Creates the service that ItemTappedCommand also calls, so a download relies on
                // this method having reached this line.
                EnoviaService = new EnoviaServices();

                // Sends the order number as stored on the component, asterisks included; if
                // App.BoMComponent is null this throws and ends in the catch.
                ManufacturDocumentListModel data = await EnoviaService.GetEnoviaDocuments(new ManufacturDocumentRequestModel { OrderNumber = App.BoMComponent.ERPOrderNumber });

                // A null response, a null document list, and an empty list all take the else
                // branch and show the no-documents state.
                if (data?.EnoviaDocuments?.Count > 0)
                {
                    // Keeps only documents with IsDownloadAccess, sorted by DocumentDesc; when no
                    // document has access, this list is empty while NoDocsFound stays false.
                    ManufacturDocumentCollection = new ObservableCollection<ManufacturDocumentModel>(data.EnoviaDocuments.Where(x => x.IsDownloadAccess).OrderBy(x => x.DocumentDesc).ToList());
                    // The instance is shared, so clearing the search later restores exactly this
                    // sorted list.
                    ManufacturDocumentUnFilteredCollection = ManufacturDocumentCollection;
                    ShowProgress = false;
                    NoDocsFound = false;
                }
                else
                {
                    ShowProgress = false;
                    NoDocsFound = true;
                }
            }
            catch (Exception ex)
            {
                // On failure the "no documents" state is shown and the collections keep their
                // previous values, which are null on first load.
                ShowProgress = false;
                NoDocsFound = true;
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Each read builds a new Command; the filter runs synchronously, so ShowProgress is set
        /// and cleared within a single call.
        /// </summary>
        public ICommand FilterManufacturDocumentCommand
        {
            get
            {
                return new Command(() =>
                {
                    // The filter runs whenever the unfiltered list has items, so a search that
                    // matched nothing does not stop the next search text from being applied.
                    if (ManufacturDocumentUnFilteredCollection != null && ManufacturDocumentUnFilteredCollection.Count > 0)
                    {
                        ShowProgress = true;
                        // Empty or whitespace-only text restores the full list instead of being
                        // matched through Contains.
                        if (string.IsNullOrWhiteSpace(SearchBarText))
                        {
                            ManufacturDocumentCollection = ManufacturDocumentUnFilteredCollection;
                        }
                        else
                        {
                            // Case-insensitive substring match on DocumentName or
                            // ViewableDocumentName; with search text "Pump", a document named
                            // "MAIN PUMP DRAWING" is kept, and ViewableDocumentName is checked
                            // only when DocumentName does not match.
                            ManufacturDocumentFilteredCollection = new ObservableCollection<ManufacturDocumentModel>(ManufacturDocumentUnFilteredCollection.Where(x => x.DocumentName.ToLower().Contains(SearchBarText.ToLower()) || x.ViewableDocumentName.ToLower().Contains(SearchBarText.ToLower())));
                            ManufacturDocumentCollection = ManufacturDocumentFilteredCollection;
                        }

                        ShowProgress = false;
                    }
                });
            }
        }

        /// <summary>
        /// Expects the tapped ManufacturDocumentModel as its parameter; any other type fails the
        /// cast and ends in the catch with the standard error alert.
        /// </summary>
        public ICommand ItemTappedCommand
        {
            get
            {
                return new Command<object>(async (param) =>
                {
                    Alert alert = null;
                    EAMDialogService dialogService = new EAMDialogService();
                    try
                    {

                    // The start notice is awaited before the request is sent, so the download
                    // begins only after the dialog call returns.
                    alert = new Alert() { Title = AppResource.NoticeText, PrimaryText = AppResource.FileDownloadStartedText, OKText = AppResource.OKText };
                    await dialogService.ShowAlertAsync(alert);

                    ManufacturDocumentModel request = (ManufacturDocumentModel)param;
                    // Identifies the file by the component's SerialNumber plus the document's
                    // viewable ids and file name, using the EnoviaService created during the load.
                    EnoviaDocument result = await EnoviaService.GetEnoviaPDFDocument(new ManufacturDocumentRequestModel { SerialNumber = App.BoMComponent.SerialNumber, ViewableDocumentId = request.ViewableDocumentId, ViewableFileId = request.ViewableFileId, viewableFileName = request.ViewableFileName });

                    if (result != null)
                    {
                        // Only the response code "ERRCD00" is treated as success; any other code
                        // leads to the standard error alert.
                        if (result.ResponseCode == "ERRCD00")
                        {
                            // Decodes the Base64 payload into memory; malformed Base64 makes
                            // Convert throw a FormatException, which lands in the catch.
                            MemoryStream stream = new MemoryStream(Convert.FromBase64String(result.enoviaDocAttachment.FileAsBase64String));
                            DocumentModel document = new DocumentModel { DocumentName = request.ViewableFileName };

                            // The platform ISave service receives the stream under the viewable
                            // file name; the local record is written only after this call
                            // completes.
                            await DependencyService.Get<ISave>().SaveAndView(request.ViewableFileName, "application / pdf", stream, false);
                            // Only the file name is recorded in App.Database, as a DocumentModel.
                            await App.Database.SaveDocument(document);

                            // Fills the {{FileName}} placeholder of the resource text with the
                            // file name; the confirm button carries the open-file label.
                            alert = new Alert() { Title = AppResource.SuccessText, PrimaryText = AppResource.FileDownloadedText.Replace("{{FileName}}", request.ViewableFileName), OKText = AppResource.OpenFileText, CancelText = AppResource.CancelText };
                            // A true result means the user chose the confirm button, and the file
                            // is then opened by name through IPdfViewer.
                            if (await dialogService.ShowAlertAsync(alert))
                            {
                                DependencyService.Get<IPdfViewer>().OpenPDF(request.ViewableFileName);
                            }
                        }
                        else
                        {
                            alert = new Alert() { PopUpHeader = AppResource.ErrorText, Title = AppResource.ErrorText, PrimaryText = AppResource.StandardError, OKText = AppResource.OKText };
                            await dialogService.ShowAlertAsync(alert);
                        }

                        ShowProgress = false;
                    }
                    else
                    {
                        alert = new Alert() { PopUpHeader = AppResource.ErrorText, Title = AppResource.ErrorText, PrimaryText = AppResource.StandardError, OKText = AppResource.OKText };
                        await dialogService.ShowAlertAsync(alert);
                        ShowProgress = false;
                    }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the steps above, including the cast, the request,
                        // decoding, saving or recording, ends here with the standard error alert.
                        Console.WriteLine(ex.Message);
                        alert = new Alert() { PopUpHeader = AppResource.ErrorText, Title = AppResource.ErrorText, PrimaryText = AppResource.StandardError, OKText = AppResource.OKText };
                        await dialogService.ShowAlertAsync(alert);
                        ShowProgress = false;
                    }
                });
            }
        }
    }
}
