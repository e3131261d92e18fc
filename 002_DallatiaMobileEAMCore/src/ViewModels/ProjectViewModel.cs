/*
 * Backs the detail screen of one project. It exposes the project, a bindable list of its products,
 * and web service calls that remove a selected product or apply an action to the project.
 * SetSelectedProduct must run before DeleteProductFromProjectCall, which works on the product it
 * chose.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;


namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ProjectViewModel : BaseViewModel
    {
        #region
        private ProjectModel project;
        private int totalProducts;
        private string failMessage;
        public ProductModel SelectedProduct;
        #endregion

        #region-----properties-----
        //To Bind Productlist
        public ObservableCollection<ProductModel> Products { get; set; }

        //used to bind Project detail on ui
        public ProjectModel Project {
            get => project;
            set {
                if (project != value) {
                    project = value; RaisePropertyChanged("Project");
                }
            }
        }

        //Used to show the message in add passed device page.
        public string FailMessage {
            get { return failMessage; }
            set {
                if (failMessage != value) {
                    failMessage = value; RaisePropertyChanged("FailMessage");
                }
            }
        }

        //Used to bind the total number of products in project.
        public int TotalProducts {
            get => totalProducts;
            set {
                if (totalProducts != value) {
                    totalProducts = value; RaisePropertyChanged("TotalProducts");
                }
            }
        }
        #endregion

        #region------constructor for used initilization---
        /// <summary>
        /// projectModel must not be null, since its products list is read at once. Products is a
        /// new collection holding the same items, so later changes to Project.products do not reach
        /// it.
        /// </summary>
        public ProjectViewModel(ProjectModel projectModel)
        {
            Project = projectModel;
            Products = new ObservableCollection<ProductModel>(Project.products);
        }
        #endregion

        /// <summary>
        /// Catalog numbers are matched case-sensitively. With duplicates the last match is kept;
        /// with none SelectedProduct is null.
        /// </summary>
        public void SetSelectedProduct(string selectedCatlogNum) {
            SelectedProduct = null;
            foreach (var product in Products) {
                if (product.catalogNumber == selectedCatlogNum) {
                    SelectedProduct = product;
                }
            }
        }

        #region -----------Methods---------
        /// <summary>
        /// If SelectedProduct is null, the first line throws and the catch shows the generic error
        /// alert.
        /// </summary>
        public async Task DeleteProductFromProjectCall()
        {
            try {
                SelectedProduct.IsSelectedToAddInProject = false;
                var lstComponents = new List<ProductModel>();
                lstComponents.Add(SelectedProduct);
                var response = await WebService.UpdateEpasProjectsProducts(project, lstComponents);
                if ((response.ContainsKey("errorCode") && response["errorCode"].ToString() == "ERRCD00") || (response.ContainsKey("statusCD") && response["statusCD"].ToString() == "ERRCD00"))
                {
                    // Removes the product from the model's list only; Products still holds it.
                    project.products.Remove(SelectedProduct);
                }
                else {
                    // The alert is started without being awaited, so the method returns before the
                    // alert is dismissed.
                    CommonHelperUtility.ShowAlertAsync(new Alert {
                        Type = "Error",
                        PrimaryText = response["errorMessage"].ToString()
                    });
                }
            }
            catch (Exception ex) {
                Console.WriteLine(" Add Product to Project :  " + ex.Message);
                var msg = AppResource.ErrorOccuredText;
                CommonHelperUtility.ShowAlertAsync(new Alert {
                    Type = AppResource.ErrorText,
                    PrimaryText = msg
                });
            }
        }

        /// <summary>
        /// Returns true only for an "ERRCD00" errorCode or statusCD; any other reply or any
        /// exception gives false, with no alert or log.
        /// </summary>
        public async Task<bool> DeleteMyProject(ProjectModel project, string action)
        {
            try {
                var projects = await WebService.UpdateEpasProjects(project, action);
                if ((projects.ContainsKey("errorCode") && projects["errorCode"].ToString() == "ERRCD00") || (projects.ContainsKey("statusCD") && projects["statusCD"].ToString() == "ERRCD00"))
                {
                    return true;
                }
                return false;
            }
            catch (Exception) {

                return false;
            }
        }
        #endregion
    }
}
