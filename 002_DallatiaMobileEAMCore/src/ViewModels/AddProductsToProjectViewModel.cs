/*
 * Builds the list of products that can be added to App.SelectedProject and sends the chosen set to
 * the web service. At construction and on every "ProductUpdated" message, GetProductsToAdd fetches
 * the library and the products of all projects, then filters the library against them and refills
 * Products. When a service reply holds an "errorMessage" key, both fetches fall back to the local
 * database instead. Taps flip IsSelectedToAddInProject by library id. AddSelectedProductsCommand
 * collects the products to send and, on a success code, runs the PopNavigationCommand that the
 * owner assigns.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Dallatia.Mobile.EAM.Core.Resources;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class AddProductsToProjectViewModel : BaseViewModel
    {
        /// <summary>
        /// Cleared and refilled in place rather than reassigned, so views bound to this collection
        /// see each change.
        /// </summary>
        public ObservableCollection<ProductModel> Products { get; set; }

        /// <summary>
        /// Set to the item count after each fill.
        /// </summary>
        private int totalProducts;
        public int TotalProducts
        {
            get
            {
                return this.totalProducts;
            }
            set
            {
                if (this.totalProducts != value)
                {
                    this.totalProducts = value;
                    RaisePropertyChanged("TotalProducts");
                }
            }
        }

        public ICommand AddSelectedProductsCommand
        {
            get { return new Command(AddSelectedProducts); }
        }

        private ProductModel selectedProduct = null;
        public ProductModel SelectedProduct
        {
            get
            {
                return this.selectedProduct;
            }
            set
            {
                if (this.selectedProduct != value)
                {
                    this.selectedProduct = value;
                    RaisePropertyChanged("SelectedProduct");
                }
            }
        }

        /// <summary>
        /// Public field that the owner may assign; nothing in this class invokes it.
        /// </summary>
        public ICommand CloseActionSheetCommand;

        public ICommand ToggleProductSelectionComand
        {
            get { return new Command<string>(ToggleProductSelection); }
        }

        /// <summary>
        /// Executed with the selected project's products after a successful update. If it is unset,
        /// the exception is caught in AddProductsToProjectCall and the standard error dialog is
        /// shown.
        /// </summary>
        public ICommand PopNavigationCommand;

        /// <summary>
        /// The optional list fills Products at once so something can show. GetProductsToAdd then
        /// replaces it asynchronously once both fetches finish.
        /// </summary>
        public AddProductsToProjectViewModel(List<ProductModel> productList = null)
        {
            Products = new ObservableCollection<ProductModel>();
            if (productList != null)
            {
                foreach (ProductModel product in productList)
                {
                    Products.Add(product);
                }
                TotalProducts = productList.Count;
            }
            GetProductsToAdd();

            // The view model is the subscriber, so the subscription ends with it, and the source
            // filter is null, so "ProductUpdated" from any App sender reloads the list.
            MessagingCenter.Subscribe<App>(this, "ProductUpdated", sender =>
            {
                //When ever any event triggered, will fetch latest data from webservice and show it to user.
                GetProductsToAdd();
            }, null);
        }

        /// <summary>
        /// Work is posted to the main thread because it changes ActivityView and the bound
        /// collection. The method returns before that work completes.
        /// </summary>
        private void GetProductsToAdd()
        {
            //Generating a list of products which are exist in library and already used in projects, then it will add to project

            Device.BeginInvokeOnMainThread(async () =>
            {
                ActivityView = true;

                // The two fetches run one after the other: the projects query starts only after
                // the library query has finished.
                List<ProductModel> ProductsFromLibrary = await GetProductsFromLibrary();
                List<ProductModel> ProductsFromAllProjects = await GetProductsFromAllProjects();

                ActivityView = false;

                ObservableCollection<ProductModel> productListToAdd = new ObservableCollection<ProductModel>();

                // Products with no serial number are always listed, and they start checked when
                // the selected project has a product with the same serial value and catalog
                // number. Products with a serial number are listed unchecked when no project uses
                // that serial and catalog pair. When some project does use the pair, they are
                // listed checked only if that project is the selected one, and otherwise left out.
                // Example: serial "S1", catalog "A1", used only in another project, is dropped.
                foreach (var product in ProductsFromLibrary)
                {
                    // The selection is reset first, so only the rules below decide the initial
                    // check state.
                    product.IsSelectedToAddInProject = false;

                    if (string.IsNullOrEmpty(product.SerialNumber))
                    {
                        productListToAdd.Add(product);
                        var projectProductByCatNo = App.SelectedProject.products.Where(p => p.SerialNumber == product.SerialNumber && p.catalogNumber == product.catalogNumber);

                        if (projectProductByCatNo != null && projectProductByCatNo.Count() > 0)
                        {
                            product.IsSelectedToAddInProject = true;
                        };
                    }
                    else
                    {
                        var productByCatNo = ProductsFromAllProjects.Where(p => p.SerialNumber == product.SerialNumber && p.catalogNumber == product.catalogNumber);

                        bool productFound = productByCatNo != null && productByCatNo.Count() > 0;

                        if (!productFound)
                        {
                            productListToAdd.Add(product);
                        }
                        if (productFound)
                        {
                            var projectProductByCatNo = App.SelectedProject.products.Where(p => p.SerialNumber == product.SerialNumber && p.catalogNumber == product.catalogNumber);

                            if (projectProductByCatNo != null && projectProductByCatNo.Count() > 0)
                            {
                                product.IsSelectedToAddInProject = true;
                                productListToAdd.Add(product);
                            };
                        }
                    }
                }

                // Products is replaced only after the whole filtered list is built.
                Products.Clear();
                foreach (var product in productListToAdd)
                {
                    Products.Add(product);
                }
                TotalProducts = Products.Count;
            });
        }

        /// <summary>
        /// Each project's "products" value is parsed as an array of string dictionaries. Every
        /// product is marked favoriteStatus true.
        /// </summary>
        private async Task<List<ProductModel>> GetProductsFromAllProjects()
        {
            List<ProductModel> ProductsFromAllProjects = new List<ProductModel>();

            try
            {
                var dict = await WebService.QueryProjects();
                if (!dict.ContainsKey("errorMessage"))
                {
                    // If a product lacks any of the read keys, a KeyNotFoundException lands in the
                    // catch. The products collected up to that point are then returned.
                    var projects = JsonConvert.DeserializeObject<Dictionary<string, object>[]>(dict["projects"].ToString());

                    foreach (var p in projects)
                    {
                        if (p.ContainsKey("products"))
                        {
                            var products = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(p["products"].ToString());

                            foreach (var a in products)
                            {
                                ProductModel product = new ProductModel
                                {
                                    SerialNumber = a["serialNumber"],
                                    catalogNumber = a["catalogNumber"],
                                    libraryProductId = a["libraryProductId"],
                                    productImage = a["productImage"],
                                    favoriteStatus = true
                                };

                                // Only the exact string "Y" gives true; "y", "N" or any other
                                // value gives false.
                                if (a["localAuthStatus"] == "Y")
                                {
                                    product.localAuthStatus = true;
                                }
                                else
                                {
                                    product.localAuthStatus = false;
                                }

                                ProductsFromAllProjects.Add(product);
                            }
                        }
                    }
                }
                else
                {
                    // Offline fallback: the product lists of the projects stored in the local
                    // database.
                    foreach (var prj in App.Database.GetAllProjects())
                    {
                        foreach (ProductModel product in prj.products)
                        {
                            ProductsFromAllProjects.Add(product);
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(" GetProducts " + exc.Message);
            }

            return ProductsFromAllProjects;
        }

        /// <summary>
        /// On success, the local product table is emptied and then refilled one product at a time,
        /// which keeps the offline fallback in line with the latest library.
        /// </summary>
        private async Task<List<ProductModel>> GetProductsFromLibrary()
        {
            List<ProductModel> ProductsFromLibrary = new List<ProductModel>();

            try
            {
                var dict = await WebService.QueryLibraryData();
                if (!dict.ContainsKey("errorMessage"))
                {
                    App.Database.GetAllProducts();
                    await App.Database.DeleteAllProducts();
                    // If the reply has no "products" key, the table stays empty and an empty list
                    // is returned.
                    if (dict.ContainsKey("products"))
                    {
                        var products = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(dict["products"].ToString());

                        foreach (var a in products)
                        {
                            ProductModel product = new ProductModel
                            {
                                SerialNumber = a["serialNumber"],
                                catalogNumber = a["catalogNumber"],
                                libraryProductId = a["libraryProductId"],
                                productImage = a["productImage"],
                            };

                            if (a["localAuthStatus"] == "Y")
                            {
                                product.localAuthStatus = true;
                            }
                            else
                            {
                                product.localAuthStatus = false;
                            }
                            ProductsFromLibrary.Add(product);
                            // Each product is saved right after it is added. If parsing fails
                            // partway, the table and the returned list hold the same partial set.
                            await App.Database.SaveProduct(product);
                        }
                    }
                }
                else
                {
                    ProductsFromLibrary = App.Database.GetAllProducts();
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(" GetProducts " + exc.Message);
            }

            return ProductsFromLibrary;
        }

        /// <summary>
        /// A product is sent when its catalog number matches a product already in the selected
        /// project, once per match. Failing that, it is sent when it is marked selected. Example:
        /// Products [A selected, B unselected but in the project, C unselected] sends A then B.
        /// </summary>
        private async Task AddProductsToProjectCall()
        {
            List<ProductModel> productList = new List<ProductModel>();

            foreach (ProductModel product in Products)
            {
                var exists = false;
                if (App.SelectedProject != null)
                {
                    foreach (ProductModel p in App.SelectedProject.products)
                    {
                        if (product.catalogNumber == p.catalogNumber)
                        {
                            exists = true;
                            productList.Add(product);
                        }
                    }
                }

                if (!exists && product.IsSelectedToAddInProject)
                    productList.Add(product);

            }

            try
            {
                // With nothing to send, the service is not called and an alert is shown instead.
                if (productList.Count > 0)
                {
                    var dict = await WebService.UpdateEpasProjectsProducts(App.SelectedProject, productList);

                    // Success is the code "ERRCD00" under either the "errorCode" key or the
                    // "statusCD" key.
                    if ((dict.ContainsKey("errorCode") && dict["errorCode"].ToString() == "ERRCD00")
                        || (dict.ContainsKey("statusCD") && dict["statusCD"].ToString() == "ERRCD00"))
                    {
                        PopNavigationCommand.Execute(App.SelectedProject.products);
                    }
                    else
                    {
                        // Failure replies are expected to carry "errorMessage". If that key is
                        // missing, the KeyNotFoundException leads to the generic error dialog.
                        await PopupDialogService.ShowDialogAsync("Error", dict["errorMessage"].ToString(), "OK");
                    }
                }
                else
                {
                    await PopupDialogService.ShowDialogAsync("Alert", "No modifications found.", "OK");
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(" Add Product to Project :  " + exc.Message);
                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, AppResource.StandardError, AppResource.OKText);
            }
        }

        /// <summary>
        /// This is async void so the command can start it. The busy indicator covers the whole
        /// send, and AddProductsToProjectCall shows its own dialogs.
        /// </summary>
        private async void AddSelectedProducts()
        {
            ActivityView = true;
            await AddProductsToProjectCall();
            ActivityView = false;
        }

        /// <summary>
        /// Flips every product whose libraryProductId equals the parameter, so duplicates flip
        /// together. An id with no match changes nothing.
        /// </summary>
        private void ToggleProductSelection(string productID)
        {
            foreach (var prod in Products)
            {
                if (prod.libraryProductId == productID)
                {
                    prod.IsSelectedToAddInProject = !prod.IsSelectedToAddInProject;
                }
            }
        }
    }
}
