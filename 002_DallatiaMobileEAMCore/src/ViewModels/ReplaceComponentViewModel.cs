/*
 * Swaps one child component of a bill of materials for another, with the serials to remove and to
 * add coming from App or from barcode scans. The scan commands record in itemBeingScanned which
 * serial a scan fills, and ProcessScanResult routes the result into that property; for the new
 * part it also looks the product up. Validation checks that the removed serial is a child of
 * BoMObject and that a product was found, then asks for authentication or shows the confirmation
 * prompt. OnAuthenticationCompleted carries the flow on from the dialog. The replace command sends
 * both relations to the web service and, on success, navigates back. The page must assign
 * AddScannerCommand and RemoveScannerCommand and switch views from the VisibleContentView strings.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using ZXing;
using System.Collections.Generic;
using Xamarin.Essentials;
using Essentials = Xamarin.Essentials.Permissions;
using System.Net.Http;
using System.Linq;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ReplaceComponentViewModel : BaseViewModel
    {
        private bool productTypeMismatchFlag;

        public bool ProductTypeMismatchFlag
        {
            get { return productTypeMismatchFlag; }
            set
            {
                if (productTypeMismatchFlag != value)
                { 
                    productTypeMismatchFlag = value;
                    RaisePropertyChanged("ProductTypeMismatchFlag");
                }
            }
        }


        private string serialToRemove;

        public string SerialToRemove
        {
            get { return serialToRemove; }
            set 
            {
                if (serialToRemove != value)
                {
                    serialToRemove = value;
                    RaisePropertyChanged("SerialToRemove");
                }
            }
        }

        private string serialToAdd;

        public string SerialToAdd
        {
            get { return serialToAdd; }
            set
            {
                if (serialToAdd != value)
                {
                    serialToAdd = value;
                    RaisePropertyChanged("SerialToAdd");
                }
            }
        }

        private string authenticationEventId;

        private ProductModel productToAdd;

        private BillOfMaterial objBoM;
        public BillOfMaterial BoMObject
        {
            get { return objBoM; }
            set
            {
                if (objBoM != value)
                {
                    objBoM = value;
                    RaisePropertyChanged("BoMObject");
                }
            }
        }

        public ProductModel ProductToAdd
        {
            get { return productToAdd; }
            set
            {
                if (productToAdd != value)
                {
                    productToAdd = value;
                    RaisePropertyChanged("ProductToAdd");
                }
            }
        }

        private string itemBeingScanned = string.Empty;

        public Xamarin.Forms.INavigation Navigation { get; set; }

        public ReplaceComponentViewModel()
        {
            // SerialToAdd goes through its setter and raises a change notification, while
            // serialToRemove is written to the field directly, so no notification is raised for it
            // here.
            SerialToAdd = App.SerialToAdd;
            serialToRemove = App.SerialToRemove;
            VisibleContentView = "ConfirmationPrompt";
        }
       
       
        
        /// <summary>
        /// These two are public fields with no value set here; the scan commands and
        /// ProcessScanResult call Execute on them, so the owning page must assign them first.
        /// </summary>
        public ICommand AddScannerCommand;
        public ICommand RemoveScannerCommand;

        /// <summary>
        /// Each read of this property builds a new Command; the one piece of state it leaves behind
        /// is itemBeingScanned, which the next scan result is routed by.
        /// </summary>
        public ICommand ScanSerialToRemoveCommand => new Command(() =>
        {
            itemBeingScanned = "SerialToRemove";
            AddScannerCommand.Execute(null);
            VisibleContentView = "Scanner";
        });

        public ICommand ScanSerialToAddCommand => new Command(() =>
        {
            itemBeingScanned = "SerialToAdd";
            AddScannerCommand.Execute(null);
            VisibleContentView = "Scanner";            
        });

        public ICommand ValidateComponentsCommand => new Command(async () =>
        {
            await ValidateComponentsAsync();
        });

        public ICommand ReplaceComponentCommand => new Command(ReplaceComponentAsync);

        public ICommand CloseScannerCommand => new Command(() =>
        {           
            VisibleContentView = "ReplaceComponent";
        });

        public ICommand GoToBOMCommand => new Command(async () =>
        {
            if (Navigation != null)
                await Navigation.PopAsync();
        });

        public ICommand ShowEntryScreenCommand => new Command(() =>
        {
            VisibleContentView = "ReplaceComponent";
        });

        private void ReplaceComponentAsync()
        {
            UpdateBoM();
        }

        private async Task ValidateComponentsAsync()
        {
            // The removed serial is checked first, and only that check shows an alert; a missing
            // ProductToAdd stops validation silently.
            if (!VaildateProductToRemove())
                return;

            if (!VaildateProductToAdd())
                return;

            // A product that is not yet authenticated opens the authentication dialog for
            // App.BoMComponent's serial, and the outcome returns through OnAuthenticationCompleted
            // rather than here.
            if (!ProductToAdd.localAuthStatus)
                await PopupDialogService.ShowAuthenticationDialogAsync(App.BoMComponent.SerialNumber,new List<string>() { "OK", "TryAgain" });
            else
                VisibleContentView = "ConfirmationPrompt";
        }

        private bool VaildateProductToAdd()
        {
            if (ProductToAdd != null)
                return true;

            return false;
        }

        private bool VaildateProductToRemove()
        {          
            if (string.IsNullOrEmpty(SerialToRemove))
                return false;

            // The serial passes if at least one child's epasSerialNumber equals it; for example,
            // with children "S1" and "S2", SerialToRemove "S2" passes and "S3" shows the
            // invalid-item alert.
            if (BoMObject.Children.Where(x => x.epasSerialNumber == SerialToRemove).Count() > 0)
                return true;
            else
            {
                Alert objAlert = new Alert
                {
                    PopUpIcon = "ReportIssueRedIcon",
                    Title = AppResource.InvalidItemText,
                    PrimaryText = AppResource.InvalidBoMText,
                    SecodaryText = AppResource.SerialNumText + BoMObject.Product.SerialNumber,
                    OKText = AppResource.BackText
                };
                // The alert is not awaited, so the entry view is shown and false is returned while
                // the popup is still open.
                PopupDialogService.ShowAlertAsync(objAlert);
                VisibleContentView = "ReplaceComponent";
                return false;
            }            
        }

        /// <summary>
        /// Both relations go in one request: the removed serial gets a null parent and the added
        /// serial gets BoMObject's serial as its parent.
        /// </summary>
        private async void UpdateBoM()
        {
            BoMRelations objBoMRelations = new BoMRelations();
            objBoMRelations.Relation = new List<BoMRelation>();

            // Adding entry in DB to set parent serial number of old component as null
            objBoMRelations.Relation.Add(new BoMRelation() { EpasSerialNumber = SerialToRemove, ParentSerialNumber = null });

            //Since in web service, Insert and Replace operations are same, so adding the operations together.
            // Adding BoM entry for new component with corresponding parent serial number
            objBoMRelations.Relation.Add(new BoMRelation() { EpasSerialNumber = SerialToAdd, ParentSerialNumber = BoMObject.SerialNumber });
            

            // Only an errorCode of "ERRCD00" counts as success; a response without an errorCode
            // key shows neither success nor error.
            Dictionary<string, string> dictResponse = await WebService.AddComponentToBoM(objBoMRelations);
            if (dictResponse.ContainsKey("errorCode"))
            {
                if (dictResponse["errorCode"] == "ERRCD00")
                {
                    SerialInfoRequestModel objSerialInfoRequest = new SerialInfoRequestModel();
                    objSerialInfoRequest.SerialNumbers = new List<string> { SerialToAdd };
                    // The plant code is the first three characters of SerialToAdd, so that serial
                    // needs at least three characters here; for "ABC123" it is "ABC".
                    objSerialInfoRequest.PlantCode = SerialToAdd.Substring(0, 3);
                    objSerialInfoRequest.SerializationType = "1";

                    Alert objAlert = new Alert
                    {
                        PopUpIcon = "SuccessPopupIcon",
                        Title = AppResource.SuccessText,
                        PrimaryText = AppResource.ReplaceBoMSuccessText,
                        SecodaryText = AppResource.SerialNumText + BoMObject.Product.SerialNumber,
                        OKText = AppResource.OKText
                    };

                    await PopupDialogService.ShowAlertAsync(objAlert);
                    if (Navigation != null)
                    {
                        // With more than three pages, the two pages under this one (the component
                        // list and the library picker) are removed before popping, so the pop lands
                        // on the bill of materials. With stack [A, B, C, D], B and C are removed,
                        // and the pop from D returns to A.
                        if (Navigation.NavigationStack.Count > 3)
                        {
                            // Each index is read after the previous removal, so Count - 3 and then
                            // Count - 2 point at the two pages directly below the current one.
                            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 3]);
                            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                        }
                        await Navigation.PopAsync();
                       
                    }

                }
                else
                        CommonHelperUtility.ShowAlertAsync(new Alert { Type = AppResource.ErrorText ,PrimaryText = AppResource.ErrorOccuredText });
            }
        }

        /// <summary>
        /// Builds a brand protection report for the added serial, using the event id stored by
        /// OnAuthenticationCompleted and the current user's EpicId as the contact; ProductToAdd
        /// must be set.
        /// </summary>
        private async void InserRecordToBrandProtection(string strComments)
        {
            ReportIssueModel objReportIssue = new ReportIssueModel()
            {
                eventId = authenticationEventId,
                authenticationCode = string.Empty,
                serialNumber = SerialToAdd,
                catalogNumber = ProductToAdd.catalogNumber,
                comments = strComments,
                contactEmail = App.CurrentUser.EpicId

            };

            var httpResponse = await WebService.SendReport(objReportIssue);
        }

        #region "Scanner"
        /// <summary>
        /// Normalises the scanned text, writes it to the property named by itemBeingScanned, and
        /// returns false on every path.
        /// </summary>
        private async Task<bool> ProcessScanResultAsync(Result result)
        {
            var scannedSerialNumber = result.Text;
            // Leading zeros are stripped first; a 13-digit EAN with a leading zero still loses its
            // last digit below. For example, "0123456789012" becomes "12345678901".
            if (CommonHelperUtility.IsDigitsOnly(scannedSerialNumber))
                scannedSerialNumber = scannedSerialNumber.TrimStart(new Char[] { '0' });
      


            
            // The length test uses the raw result text, so it applies only when the scan itself
            // had 13 characters, whatever was trimmed before.
            if ((result.BarcodeFormat == BarcodeFormat.EAN_13) && (result.Text.Length == 13) && (scannedSerialNumber.Length > 0))
                scannedSerialNumber = scannedSerialNumber.Remove(scannedSerialNumber.Length - 1, 1);
            // A fixed QR link prefix is removed, leaving the serial that followed it.
            scannedSerialNumber = scannedSerialNumber.Replace("https://qr.vendor.example/?s=", "");
            // Serials longer than 17 characters keep only their first 17; a 20-character result
            // loses its last three.
            if (scannedSerialNumber.Length > 17)
                scannedSerialNumber = scannedSerialNumber.Substring(0, 17);

            // Any other value of itemBeingScanned discards the scan.
            if (itemBeingScanned ==  "SerialToRemove")
                SerialToRemove = scannedSerialNumber;
            else if (itemBeingScanned == "SerialToAdd")
            { 
                SerialToAdd = scannedSerialNumber;
                // Clearing the product before the lookup means a product from an earlier scan
                // cannot pass validation for a serial that finds no match.
                ProductToAdd = null;
                ProductHelper objProductHelper = new ProductHelper();
                // Only for the new part: the serial is looked up and the first match becomes
                // ProductToAdd. With no match, ProductToAdd stays empty and validation stops.
                var products = await objProductHelper.SearchProduct(SerialToAdd);
                if (products != null)
                {
                    if (products.Count > 0)
                    {

                        var firstProduct = products.FirstOrDefault();
                        // The first search result is copied into a new model whose SerialNumber is
                        // the scanned serial, not the one from the search result.
                        ProductToAdd = new ProductModel()
                        {
                            localAuthStatus = firstProduct.localAuthStatus,
                            libraryProductId = firstProduct.libraryProductId,
                            SerialNumber = SerialToAdd,
                            catalogNumber = firstProduct.catalogNumber,
                            libraryType = firstProduct.libraryType,
                            favoriteStatus = firstProduct.favoriteStatus,
                            dateTime = firstProduct.dateTime,
                            Overview = firstProduct.Overview,
                            GeneralSpecifications = firstProduct.GeneralSpecifications,
                            ProductSpecification = firstProduct.ProductSpecification,
                            Resources = firstProduct.Resources,
                            ImageLeft = firstProduct.ImageLeft,
                            productImage = firstProduct.productImage,
                            ImageRight = firstProduct.ImageRight,
                            ParentFlag = firstProduct.ParentFlag,
                            SerialAuthFlag = firstProduct.SerialAuthFlag,
                            RegFlag = firstProduct.RegFlag,
                            RptFlag = firstProduct.RptFlag,
                            RegFormId = firstProduct.RegFormId,
                        };
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Handles the scanner's event. Processing starts without being awaited, so the entry view
        /// returns and the scanner is removed while the product lookup may still be running; a
        /// cancelled scan only returns to the entry view.
        /// </summary>
        public void ProcessScanResult(object sender, ScannerEventArgs e)
        {
            if (e.ScanComepleted)
            {
                    ProcessScanResultAsync(e.Result);
            }
            VisibleContentView = "ReplaceComponent";
            RemoveScannerCommand.Execute(null);
        }
        #endregion

        #region "Verification methods"
        
        /// <summary>
        /// Nothing changes unless authentication completed. The event id is kept whether or not it
        /// succeeded; success marks ProductToAdd authenticated and shows the confirmation prompt,
        /// and failure returns to the entry view.
        /// </summary>
        public void OnAuthenticationCompleted (object sender, AuthenticationEventArgs e)
        {
            if (e.AuthenticationComepleted)
            {
                authenticationEventId = e.EventId;
                if (e.AuthenticationResult)
                {
                    ProductToAdd.localAuthStatus = true;
                    VisibleContentView = "ConfirmationPrompt";
                }
                else
                {
                    VisibleContentView = "ReplaceComponent";
                }
            }
        }
        
        #endregion
    }
}
