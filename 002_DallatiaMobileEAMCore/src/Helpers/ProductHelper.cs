/*
 * Looks up products through WebServices and turns search responses into ProductModel lists with
 * SearchResultParser. SearchProduct first validates a scanned serial number and works out a
 * catalog number from the validation URL or from serial info, then validates that catalog number
 * and runs a product search. SearchSKUs searches directly by catalog numbers, and its list
 * overload splits them by assembly flag. IsRegionalProduct decides whether a product can be opened
 * straight away or needs a regional notice, caching the device location on App. Failures are
 * logged to the console and reported to callers as null, or as a non-regional result.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core.Services;
using Xamarin.Essentials;
using Prism.Ioc;
using Dallatia.Mobile.EAM.Core.Views;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public class ProductHelper
    {
        public ProductHelper()
        {
        }
        /// <summary>
        /// Returns null when serial validation fails (after showing the error), when the second
        /// validation gives no URL, when the search has no searchResults, or on any exception.
        /// </summary>
        public async Task<List<ProductModel>> SearchProduct(string searchTerm)
        {
            bool perfectMatch = false;
            string catlogNumber = string.Empty;
            string AssemblyFlag = string.Empty;
            var serialInfoResult = new SerialInfoResponseModel();
            var service = new WebServices();
            ValidationModel validatesearchmodel = null;

            try
            {
                searchTerm = searchTerm.ToUpper();
                var location = await CommonHelperUtility.GetLocation();
                var placemark = await CommonHelperUtility.GetPlacemark(location);

                // Only 16- or 17-character terms are treated as serial numbers; for other lengths
                // catlogNumber stays empty and the code goes straight to the catalog validation
                // below.
                if (searchTerm.Length == 16 || searchTerm.Length == 17)
                {
                    validatesearchmodel = new ValidationModel();
                    validatesearchmodel.serialNumber = searchTerm;
                    validatesearchmodel.userId = App.CurrentUser != null && App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : "";
                    validatesearchmodel.language = System.Globalization.CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName;
                    // Location fields and the registered-user flag are set only when both location
                    // and placemark are known.
                    if (placemark != null && location != null)
                    {
                        validatesearchmodel.geolocationCountry = placemark.CountryCode;
                        validatesearchmodel.geolocationCity = placemark.Locality;
                        validatesearchmodel.gpsLocation = CommonHelperUtility.GpsText(location);
                        validatesearchmodel.scanImage = "";
                        validatesearchmodel.registeredUser = "Yes";
                    }
                    var serialSearchResponse = await service.ValidateSerial(validatesearchmodel);
                    var serialinfo = new SerialInfoRequestModel();
                    serialinfo.SerialNumbers = new List<string> { searchTerm };
                    // The first three characters of the upper-cased serial are sent as the plant
                    // code, so a serial starting ABC yields ABC.
                    serialinfo.PlantCode = searchTerm.Substring(0, 3);
                    serialinfo.SerializationType = "1";
                    serialInfoResult = await service.QuerySerialInfo(serialinfo);

                    // if the serial number validation is successful then
                    if (!string.IsNullOrEmpty(serialSearchResponse.ErrorCode) && serialSearchResponse.ErrorCode.Equals("ERRCD00", StringComparison.OrdinalIgnoreCase))
                    {
                        if (serialSearchResponse.ErrorCode == "ERRCD00")
                        {
                            // For a URL ending in skuPage.X1.html, the text after the last
                            // skuPage. is X1.html, and its first dot-separated piece, X1, becomes
                            // the catalog number and counts as a perfect match.
                            if (serialSearchResponse.URL.Contains("skuPage"))
                            {
                                string catalogNum = serialSearchResponse.URL.Split(new string[] { "skuPage." }, StringSplitOptions.None).Last().Split(new string[] { "." }, StringSplitOptions.None).FirstOrDefault();
                                catlogNumber = catalogNum;
                                perfectMatch = true;
                            }
                            else if(serialInfoResult != null && serialInfoResult.Serial_Info != null)
                            {
                                // Otherwise the first serial info entry supplies the catalog
                                // number, but only when its assembly flag is Y. Its flag is
                                // remembered so the later search switches application. An empty
                                // Serial_Info list throws here and ends in the catch with null.
                                if (!string.IsNullOrEmpty(serialInfoResult.Serial_Info[0].AssemblyFlag) &&
                                serialInfoResult.Serial_Info[0].AssemblyFlag.Equals("Y", StringComparison.OrdinalIgnoreCase))
                                {
                                    catlogNumber = serialInfoResult.Serial_Info[0].PDHCatNum;
                                    AssemblyFlag = serialInfoResult.Serial_Info[0].AssemblyFlag;
                                    perfectMatch = true;
                                }
                            }                          
                        }
                    }
                    else
                    {
                        EAMDialogService dialogService = new EAMDialogService();
                        // Any error code other than ERRCD00, or no code at all, shows the server
                        // message in a dialog and stops the search.
                        await dialogService.ShowDialogAsync("Error", string.Format(serialSearchResponse.ErrorMessage), "Ok");
                        return null;
                    }

                }

                // The second validation runs for every term, with catlogNumber empty unless a
                // serial produced one; it uses null-conditional reads, so a missing location
                // leaves those fields null.
                var searchmodel = new ValidationModel();
                searchmodel.catalogNumber = catlogNumber;
                searchmodel.geolocationCountry = placemark?.CountryCode;
                searchmodel.geolocationCity = placemark?.Locality;
                searchmodel.gpsLocation = location != null ? CommonHelperUtility.GpsText(location) : null;
                searchmodel.scanImage = "";
                searchmodel.registeredUser = "Yes";
                searchmodel.userId = App.CurrentUser != null && App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : "";
                searchmodel.language = System.Globalization.CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName;
                var searchResponse = await service.ValidateSerial(searchmodel);
                if (!string.IsNullOrEmpty(searchResponse.URL))
                {
                    // A search runs only if the URL names a skuPage or the serial was an assembly;
                    // any other URL returns null.
                    if (string.IsNullOrEmpty(searchResponse.URL) || searchResponse.URL.Contains("skuPage") || AssemblyFlag.Equals("Y", StringComparison.OrdinalIgnoreCase))
                    {
                        // flag carries whether the catalog number came from a serial match.
                        var searchMod = new SearchModel()
                        {
                            searchTerms = catlogNumber,
                            flag = perfectMatch,
                        };
                        if (AssemblyFlag.Equals("Y", StringComparison.OrdinalIgnoreCase))
                        {
                            // Assembly serials search under a separate application name instead of
                            // leaving searchApplication unset.
                            searchMod.searchApplication = "dallatiaMCCBPF";
                        }
                        var searchResult = await service.Search(searchMod);
                        if (searchResult.ContainsKey("searchResults"))
                        {
                            return SearchResultParser.ParseSearchResult(searchResult);
                        }
                    }
                    return null;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" Search  :  " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Searches one fixed application with a SKUs filter holding all given catalog numbers,
        /// while searchTerms is a fixed placeholder. A response without searchResults shows its
        /// errorMessage in an alert and returns null.
        /// </summary>
        public async Task<List<ProductModel>> SearchSKUs(string[] catlogNumbers)
        {
            var service = new WebServices();
            try
            {
                var searchmodel = new SearchModel()
                {
                    searchApplication = "dallatiaMCCBSKUs",
                    searchTerms = "ignore"
                };
                var selectedCatalog = new SearchFiltersModel
                {
                    filterName = "SKUs",
                    filterValue = catlogNumbers
                };

                searchmodel.filters.Add(selectedCatalog);
                var searchResult = await service.Search(searchmodel);
                if (searchResult.ContainsKey("searchResults"))
                {
                    return SearchResultParser.ParseSearchResult(searchResult);
                }
                else
                {
                    CommonHelperUtility.ShowAlertAsync
                    (new Alert
                    { Title = "Alert", PrimaryText = searchResult["errorMessage"].ToString() });
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" Search  :  " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Variant for saved products: an entry with an empty assembly flag counts as N. N entries
        /// go to the SKUs filter and Y entries to the PFIds filter, each deduplicated, and entries
        /// with any other flag are dropped. For {A, empty}, {B, Y}, {A, N} the SKUs filter is [A]
        /// and PFIds is [B].
        /// </summary>
        public async Task<List<ProductModel>> SearchSKUs(List<ManageProductModel> catlogNumbers)
        {
            var service = new WebServices();
            try
            {
                var searchmodel = new SearchModel()
                {
                    searchApplication = "dallatiaMCCBSKUs",
                    searchTerms = "ignore"
                };
                // The projection builds new models, so defaulting the flag to N leaves the
                // caller's models unchanged.
                var catalogNoLst = catlogNumbers.Select(x => new ManageProductModel { ProductCatalogNum = x.ProductCatalogNum, AssemblyFlag = (String.IsNullOrEmpty(x.AssemblyFlag) ? "N" : x.AssemblyFlag) }).Where(x => x.AssemblyFlag.Equals("N", StringComparison.OrdinalIgnoreCase)).ToList();
                var assemblyNoLst = catlogNumbers.Select(x => new ManageProductModel { ProductCatalogNum = x.ProductCatalogNum, AssemblyFlag = (String.IsNullOrEmpty(x.AssemblyFlag) ? "N" : x.AssemblyFlag) }).Where(x => x.AssemblyFlag.Equals("Y", StringComparison.OrdinalIgnoreCase)).ToList();

                var selectedCatalog = new SearchFiltersModel()
                {
                    filterName = "SKUs",
                    filterValue = catalogNoLst.Select(x => x.ProductCatalogNum).Distinct().ToArray()
                };
                searchmodel.filters.Add(selectedCatalog);

                var selectedAssembly = new SearchFiltersModel()
                {
                    filterName = "PFIds",
                    filterValue = assemblyNoLst.Select(x => x.ProductCatalogNum).Distinct().ToArray()
                };
                // Both filters are always added, even when one holds no values.
                searchmodel.filters.Add(selectedAssembly);

                var searchResult = await service.Search(searchmodel);
                if (searchResult.ContainsKey("searchResults"))
                {
                    return SearchResultParser.ParseSearchResult(searchResult);
                }
                else
                {
                    CommonHelperUtility.ShowAlertAsync
                    (new Alert
                    { Title = "Alert", PrimaryText = searchResult["errorMessage"].ToString() });
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" Search  :  " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Popup should show up when the current product is regional
        /// or not available in the current country, unless it was turned off
        /// </summary>
        /// <param name="Product"></param>
        /// <returns></returns>
        public async Task<IsRegionalProduct> IsRegionalProduct(ProductModel Product)
        {
            try
            {
                // Location and placemark are fetched once and kept on App, so later calls reuse
                // them; if the placemark is still null, reading its country code below throws and
                // the catch returns the non-regional result.
                if (App.AppPlaceMark == null)
                {
                    if (App.AppLocation == null)
                    {
                        App.AppLocation = await CommonHelperUtility.GetLocation();
                    }
                    App.AppPlaceMark = await CommonHelperUtility.GetPlacemark(App.AppLocation);
                }

                // A non-regional product opens directly when its country list has GLOBAL or the
                // device's country code; a regional product, or one not listed for this country,
                // goes on to the notice.
                if (!Product.IsRegional)
                {
                    if (Product.CountryList.Contains("GLOBAL") || Product.CountryList.Contains(App.AppPlaceMark.CountryCode))
                    {
                        return new IsRegionalProduct
                        {
                            IsRegional = false,
                            NavigateToProdDetails = true
                        };
                    }
                }

                bool popUpOutCome = true;
                // When the stored ShowRegionalPopup flag is true, the notice is skipped and
                // navigation proceeds; otherwise the dialog's answer decides navigation.
                if (Preferences.Get("ShowRegionalPopup", false) == false)
                {
                    var RegionalNoticePopup = new RegionalNoticePopup();
                    EAMDialogService dialogService = new EAMDialogService();

                   popUpOutCome = await dialogService.ShowAlertAsync(RegionalNoticePopup);
                }

                return new IsRegionalProduct
                {
                    IsRegional = true,
                    NavigateToProdDetails = popUpOutCome
                };
            }
            catch (Exception ex)
            {
                // Any failure lets the user continue to the product details as if the product were
                // not regional.
                Console.WriteLine("ProductHelper -> IsRegionalProduct - " + ex.Message);
                return new IsRegionalProduct
                {
                    IsRegional = false,
                    NavigateToProdDetails = true
                };
            }
        }

    }
}
