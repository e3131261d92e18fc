/*
 * Edits the BoM, DoC and purchase access flags of the product held in App.BoMComponent, and sends
 * every change to the web service. The constructor copies that product's flags into the toggle
 * properties while Flag is still false, so seeding sends nothing; Flag is set last. After that,
 * each toggle setter writes the new value back into App.BoMComponent and runs
 * UpdateProductAccessControlCommand, which sends all three flags together. A failed or missing
 * reply opens an error panel through SuccessView, and CloseCommand hides it.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Prism.Common;
using Prism.Navigation;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ManageAccessPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing fields; each setter raises a change notification only when the value actually
        /// differs.
        /// </summary>
        private bool boMControl;
        private bool doCControl;
        private ProductModel manageAccessProduct;
        private bool purchaseControl;
        private bool showProgress;
        private bool successView;
        private string successErrorMessage;
        private string successError;
        
        public INavigationService Navigation { get; set; }
        /// <summary>
        /// Filled from App.BoMComponent by the constructor; its SerialNumber keys the update
        /// request, and the whole product is passed to the users page.
        /// </summary>
        public ProductModel ManageAccessProduct
        {
            get { return manageAccessProduct; } set { if (manageAccessProduct != value) { manageAccessProduct = value; RaisePropertyChanged(nameof(ManageAccessProduct)); } }
        }
        public bool BoMControl
        {
            get { return boMControl; }
            set
            {
                if (boMControl != value)
                {
                    boMControl = value;
                    // Writing through keeps the shared App.BoMComponent in step with the toggle,
                    // so it must be non-null whenever this setter changes a value.
                    App.BoMComponent.BomControl = boMControl;
                    // The command runs before the notification but after the field is updated, so
                    // the request carries the new value alongside the current other two flags.
                    if (Flag) { UpdateProductAccessControlCommand.Execute(null); }
                    RaisePropertyChanged("BoMControl");
                }
            }
        }
        /// <summary>
        /// Same write-through and update pattern as BoMControl.
        /// </summary>
        public bool DoCControl
        {
            get { return doCControl; }
            set
            {
                if (doCControl != value)
                {
                    doCControl = value;
                    App.BoMComponent.DocControl = doCControl;
                    if (Flag) { UpdateProductAccessControlCommand.Execute(null); }
                    RaisePropertyChanged("DoCControl");
                }
            }
        }
       
        public bool PurchaseControl
        {
            get { return purchaseControl; }
            set
            {
                if (purchaseControl != value)
                {
                    purchaseControl = value;
                    App.BoMComponent.PurchaseControl = purchaseControl;
                    if (Flag) { UpdateProductAccessControlCommand.Execute(null); }
                    RaisePropertyChanged("PurchaseControl");
                }
            }
        }
        public bool ShowProgress
        {
            get { return showProgress; }
            set { if (showProgress != value) { showProgress = value; RaisePropertyChanged(nameof(ShowProgress)); } }
        }
        public bool SuccessView
        {
            get { return successView; }
            set
            {
                if (successView != value)
                {
                    successView = value;
                    RaisePropertyChanged(nameof(SuccessView));
                }
            }
        }
        public string SuccessErrorMessage
        {
            get { return successErrorMessage; }
            set
            {
                if (successErrorMessage != value)
                {
                    successErrorMessage = value;
                    RaisePropertyChanged("SuccessErrorMessage");
                }
            }
        }

        public string SuccessError
        {
            get { return successError; }
            set
            {
                if (successError != value)
                {
                    successError = value;
                    RaisePropertyChanged("SuccessError");
                }
            }
        }

        /// <summary>
        /// Gate for the toggle setters: false while the constructor seeds them, then true; if
        /// App.BoMComponent is null it stays false and toggles send nothing.
        /// </summary>
        public bool Flag { get; set; }

        /// <summary>
		/// Constructor to access services passed to ViewModel through  
		/// Constructor Injection by Prism    
		/// </summary>        
        public ManageAccessPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Navigation = navigationService;
            if (App.BoMComponent != null)
            {
                ManageAccessProduct = App.BoMComponent;
                // Backing fields start false, so only true flags pass the inequality check here,
                // and no request goes out yet.
                BoMControl = ManageAccessProduct.BomControl;
                DoCControl = ManageAccessProduct.DocControl;
                PurchaseControl = ManageAccessProduct.PurchaseControl;
                Flag=true;
            }
           
        }

        public ICommand NavigateProductUserCommand
        {
            get
            {
                return new Command(async () =>
                {
                    NavigationParameters param = new NavigationParameters();
                    // The product is passed under the "managedProduct" key.
                    param.Add("managedProduct", ManageAccessProduct);
                    await Navigation.NavigateAsync("ProductUsersPage", param);
                });
            }
        }

        /// <summary>
        /// Each get builds a new Command; the setters call Execute without awaiting, so the setter
        /// returns at the first await and the request finishes in the background.
        /// </summary>
        public ICommand UpdateProductAccessControlCommand
        {
            get
            {
                return new Command(async () =>
                {
                    ShowProgress = true;
                    // All three flags are always sent, true as "Y" and false as "N", so one toggle
                    // change resends the other two as they stand.
                    ManagedProdAccessRequest request = new ManagedProdAccessRequest()
                    {
                       BomControl= BoMControl ? "Y" : "N",
                       DocControl= DoCControl ? "Y" : "N",
                       PurchaseControl= PurchaseControl ? "Y" : "N",
                       MasterUserId = App.CurrentUser.EpicId,
                       SerialNumber=ManageAccessProduct.SerialNumber
                    };

                    ManageAccessResponseModel result = await ManagedWebService.UpdateManageAccessProductControl(request);
                    if (result != null)
                    {
                        // Any code other than "ERRCD00" counts as failure; a null result also
                        // shows the error.
                        if (!result.ResponseCode.Equals("ERRCD00", StringComparison.OrdinalIgnoreCase))
                        {
                            SuccessError = "Error";
                            SuccessErrorMessage = AppResource.StandardError;
                            SuccessView = true;
                        }
                        
                    }
                    else
                    {
                        SuccessError = "Error";
                        SuccessErrorMessage = AppResource.StandardError;
                        SuccessView = true;
                    }
                    // Cleared on both the success and error paths.
                    ShowProgress = false;
                });
            }
        }

        /// <summary>
        /// Dismisses the result panel; the command parameter is ignored.
        /// </summary>
        public ICommand CloseCommand
        {
            get { return new Command((object param) => {
                SuccessView = false; }); }
        }
    }
}
