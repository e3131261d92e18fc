using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    /// <summary>
    /// Drives removing or replacing a bill-of-materials child whose serial is scanned or picked,
    /// switching between the form, scanner and confirmation views through VisibleContentView.
    /// </summary>
    public class RemoveComponentViewModel : BaseViewModel
    {
        #region
        private string serialToRemove;
        private BillOfMaterial objBOM;
        private ObservableCollection<ProductGroup> allGroups;
        private ObservableCollection<ProductGroup> expandedGroups;
        private string visibleContentView;
        public ICommand AddScannerCommand;
        public ICommand RemoveScannerCommand;
        public ICommand AssignProductCommand;
        public string CatNumToRemove { get; set; }
        public string ConfirmationText { get; set; }
        public string EventId { get; set; }
        #endregion

        #region
        public string VisibleContentView {
            get => visibleContentView;
            set {
                if (visibleContentView != value) {
                    visibleContentView = value;
                    RaisePropertyChanged("VisibleContentView");
                }
            }
        }

        public string SerialToRemove {
            get { return serialToRemove; }
            set {
                if (serialToRemove != value) {
                    serialToRemove = value;
                    // Setting the serial also looks up its catalogue number among the BoM
                    // children. The query is never null, so an unknown serial gives a null
                    // CatNumToRemove, not an empty string.
                    var productInfo = BoMObject.Children.Where(x => x.epasSerialNumber == serialToRemove).Select(x => x.catalognum);
                    if (productInfo != null) {
                        CatNumToRemove = productInfo.FirstOrDefault();
                    } else {
                        CatNumToRemove = string.Empty;
                    }
                    ConfirmationText = AppResource.BoMReplaceText;
                    RaisePropertyChanged("SerialToRemove");
                    RaisePropertyChanged("CatNumToRemove");
                    RaisePropertyChanged("ConfirmationText");
                }
            }
        }

        public BillOfMaterial BoMObject {
            get {
                // Created on first read so that lookups on Children never meet a null BoM.
                if (objBOM == null) {
                    objBOM = new BillOfMaterial();
                }
                return objBOM;
            }
            set {
                if (objBOM != value) {
                    objBOM = value;
                    RaisePropertyChanged("BoMObject");
                }
            }
        }

        public ProductModel SelectedComponentProduct { get; set; }
        public string ClickedSerialNum { get; set; }
        #endregion

        #region
        public ObservableCollection<ProductGroup> AllGroups {
            get => allGroups;
            set {
                if (allGroups != value) {
                    allGroups = value;
                    RaisePropertyChanged("AllGroups");
                }
            }
        }
        public ObservableCollection<ProductGroup> ExpandedGroups {
            get => expandedGroups;
            set {
                if (expandedGroups != value) {
                    expandedGroups = value;
                    RaisePropertyChanged("ExpandedGroups");
                }
            }
        }
        #endregion
        public INavigation Navigation { get; set; }
        #region        
        public RemoveComponentViewModel()
        {
            VisibleContentView = "RemoveComponent";
        }

        public ICommand SearchCommand => new Command<string>(SearchClicked);
        public ICommand TogglePanelCommand => new Command<object>(HeaderTapped);

        /// <summary>
        /// AddScannerCommand must be set by the page before this runs.
        /// </summary>
        public ICommand ScanSerialToRemoveCommand => new Command(() => {
            AddScannerCommand.Execute(null);
            VisibleContentView = "Scanner";
        });
        public ICommand GoToBOMCommand => new Command(async () => {
            if (Navigation != null) {
                await Navigation.PopAsync();
            }
        });

        public ICommand RemoveComponentCommand => new Command(async () => {
            await RemoveComponentAsync();
        });

        public ICommand ShowRemoveComponentCommand => new Command(() => {
            VisibleContentView = "RemoveComponent";
        });

        #endregion

        #region-----------Methods---------
        public void ProcessScanResult(object sender, ScannerEventArgs e)
        {
            // When the scan is not complete, the scanner is removed, the view returns to the form
            // and the flow stops.
            if (e.ScanComepleted) {
                ProcessScanResult(e.Result);//If scan is completed, read the serial number
                var productInfo = BoMObject.Children.Where(x => x.epasSerialNumber == SerialToRemove);
                // if scanned product serial number is not  in component list
                  if( productInfo == null || productInfo.Count() == 0) {
                    Alert alert = new Alert
                    {
                        PopUpIcon = "ReportIssueRedIcon",
                        Title = AppResource.InvalidItemText,
                        PrimaryText = AppResource.InvalidBoMText,
                        OKText =  "BACK"
                    };
                    // Not awaited; the view returns to the form at once.
                    PopupDialogService.ShowAlertAsync(alert);
                    VisibleContentView = "RemoveComponent";
                    return;
                }
            } else {
                VisibleContentView = "RemoveComponent";
                RemoveScannerCommand.Execute(null);
                return;
            }

            //We have identified the component workflow using App.CurrentOperation. It will be
            // ReplaceComponent - during replacing component workflow
            // else deleting component from project or bom
            if (App.CurrentOperation == "ReplaceComponent") {
                RedirectToAddProductPage();
            } else {
                VisibleContentView = "ConfirmationPrompt";
                RemoveScannerCommand.Execute(null);
            }
        }

        private void ProcessScanResult(ZXing.Result result)
        {
            var subresult = result.Text;

            #region **** Remove leading zero ****
            // Leading zeros are dropped only from all-digit codes, so "000123" becomes "123".
            if (CommonHelperUtility.IsDigitsOnly(subresult)) {
                subresult = subresult.TrimStart(new Char[] { '0' });
            }
            #endregion

            #region check for EAN-13
            if (result.BarcodeFormat == ZXing.BarcodeFormat.EAN_13) {
                // The 13-digit check uses the untrimmed text, so an EAN-13 with a leading zero also
                // loses its last digit, the check digit: "1234567890128" becomes "123456789012".
                if (result.Text.Length == 13 && subresult.Length > 0)
                {
                    subresult = subresult.Remove(subresult.Length - 1, 1);
                }
            }
            #endregion

            #region check for URI
            // Removes the URL prefix from QR codes so that only the serial remains.
            subresult = subresult.Replace("https://qr.vendor.example/?s=", "");
            #endregion

            //To get 17 digits ser number
            if (subresult.Length > 17) {
                subresult = subresult.Substring(0, 17);
            }
            SerialToRemove = subresult;
        }

        private async Task RemoveComponentAsync()
        {
            BoMRelations relationObj = new BoMRelations();
            relationObj.Relation = new List<BoMRelation>();
            // A null parent detaches the component from its parent in the BoM.
            relationObj.Relation.Add(new BoMRelation { EpasSerialNumber = SerialToRemove , ParentSerialNumber = null});
            var response = await WebService.AddComponentToBoM(relationObj);
            // A response with no "errorCode" key shows nothing at all.
            if (response.ContainsKey("errorCode")) {
                if (response["errorCode"] == "ERRCD00") {
                    Alert alert = new Alert
                    {
                        PopUpIcon = "SuccessPopupIcon",
                        Title = AppResource.SuccessText,
                        PrimaryText = AppResource.ReplaceBoMSuccessText,
                        SecodaryText = AppResource.SerialNumText + BoMObject.Product.SerialNumber,
                        OKText = "OK"
                    };
                    await PopupDialogService.ShowAlertAsync(alert);
                    //BOM tree page is visible and replace done in BOM details page, so navigate back to
                    //refereh the component list, else user has to click on the refresh button to get the updated list
                    if(Navigation != null) {
                        await Navigation.PopAsync();
                    }
                } else {
                    CommonHelperUtility.ShowAlertAsync(new Alert
                    {
                        Type = AppResource.ErrorText,
                        PrimaryText = AppResource.BomErrorText
                    });
                }
            }
        }

        private void Search(string searchBarText)
        {
        }

        public async Task UpdateEpasProductsList()
        {
            await GetProductsGroups();
            UpdateListContent();
            ActivityView = false;
        }

        public void SearchClicked(string searchText)
        {
        }

        public void HeaderTapped(object sender)
        {
            var selectedButton = sender as Xamarin.Forms.Button;
            if (selectedButton == null) return;

            //here taking a button and using the command parameter as the productgroup associated
            // with that button
            var selectedGroup = selectedButton.CommandParameter as ProductGroup;

            if (selectedGroup == null) return;
            // The index is found in the display groups and used on AllGroups. This relies on
            // UpdateListContent building ExpandedGroups in the same order as AllGroups; if the
            // group is not found, the index is -1 and the lookup throws.
            var index = ExpandedGroups.IndexOf(selectedGroup);
            AllGroups[index].Expanded = !AllGroups[index].Expanded;
            UpdateListContent();
        }

        public void UpdateListContent()
        {
            //First fetching all product group from AllGroups and adding to temp collections.
            //Based on this, we will add in DisplayGroup
            ObservableCollection<ProductGroup> temp = new ObservableCollection<ProductGroup>();

            //Add groups based on products
            foreach (var productGroup in AllGroups)
            {
                //empty group to be added to UI
                ProductGroup displayGroup = new ProductGroup(productGroup.Title, productGroup.ShortName, productGroup.Expanded, productGroup.IconURL, "");
                // The count comes from the source group, so collapsed groups still show how many
                // products they hold.
                displayGroup.ProductCount = productGroup.Count;
                if (productGroup.Expanded) //display the products, because this is shown as expanded
                {
                    foreach (var product in productGroup)
                    {
                        displayGroup.Add(product); //display in UI one by one
                    }
                }

                temp.Add(displayGroup); //this group needs to be added, irrespective of product count
            }
            // A new collection is assigned so that the property-changed event rebinds the whole
            // list.
            ExpandedGroups = temp;
        }

        public async Task GetProductsGroups()
        {
            //Geting valid BoM
            ActivityView = true;
            if (AllGroups != null)
            {
                AllGroups.Clear();
            }
            AllGroups = await BoMObject.GetAllProductGroups();
            ActivityView = false;
        }

        public void SetSerialToRemove(string serial)
        {
            SerialToRemove = serial;
            //We have identified the component workflow using App.CurrentOperation. It will be
            // ReplaceComponent - during replacing component workflow
            // else deleting component from project or bom
            if (App.CurrentOperation == "ReplaceComponent") {
                RedirectToAddProductPage();
            } else {
                VisibleContentView = "ConfirmationPrompt";
            }
        }
    
        /// <summary>
        /// Async void: navigation errors are not seen by callers. Navigation must be set, or this
        /// throws.
        /// </summary>
        private async void RedirectToAddProductPage()
        {
            // The serial is passed through App, so the add-product page can tell which component
            // is being replaced.
            App.SerialToRemove = SerialToRemove;
            var addProductPage = new MyLibProdListPage(true, BoMObject);
            await Navigation.PushAsync(addProductPage);
        }
        #endregion
    }
}
