/*
 * Wraps the managed-products REST endpoints: listing products, reading and changing a product's
 * access list, updating its access control and reading its entitlements. Each method follows the
 * same path. It checks that Xamarin.Essentials reports internet access, calls the inherited
 * WebServices HTTP helper, and on a success status deserializes the body with Json.NET into the
 * result model. Failures never throw out of these methods. The caller instead gets a model whose
 * code and message fields hold the HTTP status name, the exception text, or ERRCD10 when offline,
 * so callers must inspect those fields rather than catch exceptions.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
namespace Dallatia.Mobile.EAM.Core.Services
{
    /// <summary>
    /// The GetAsync, PutAsync, PostAsync and DeleteAsync calls come from the WebServices base class
    /// and take the resource path as a string.
    /// </summary>
    public class ManageProductService : WebServices
    {
        public async Task<ManageProductListModel> GetManageProducts()
        {
            // Created up front so every failure branch can fill and return the same empty model;
            // on success it is replaced by the deserialized one.
            var ManageProductList = new ManageProductListModel();
            // Only NetworkAccess.Internet counts as online; local-only or constrained access falls
            // through to the offline branch.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var response = new HttpResponseMessage();
                    response = await this.GetAsync("managed-products");
                    if (response.IsSuccessStatusCode)
                    {
                        {
                            // The body is read as text and mapped by Json.NET; a body that does
                            // not parse throws and lands in the catch below.
                            ManageProductList = JsonConvert.DeserializeObject<ManageProductListModel>(await response.Content.ReadAsStringAsync());
                            return ManageProductList;
                        }
                    }
                    else
                    {
                        // StatusCode.ToString() gives the enum name, so a 404 puts NotFound into
                        // both the code and the message.
                        ManageProductList.ResponseCode = response.StatusCode.ToString();
                        ManageProductList.ResponseMessage = response.StatusCode.ToString();
                        return ManageProductList;
                    }
                }
                catch (Exception ex)
                {
                    // Only the code receives the exception text here, and ResponseMessage keeps
                    // its default.
                    ManageProductList.ResponseCode = ex.Message;
                    return ManageProductList;
                }
            }
            else
            {
                // Being offline is reported through the fixed code ERRCD10 and a readable message
                // rather than by throwing.
                ManageProductList.ResponseCode = "ERRCD10";
                ManageProductList.ResponseMessage = "No internet connection.";
                return ManageProductList;
            }

        }
        /// <summary>
        /// Sends the whole request as the body of a PUT to managed-products/{SerialNumber}, so
        /// SerialNumber must be set before calling.
        /// </summary>
        public async Task<ManageAccessResponseModel> UpdateManageAccessProductControl(ManagedProdAccessRequest request)
        {
            var response = new ManageAccessResponseModel();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var res = new HttpResponseMessage();
                    res = await this.PutAsync("managed-products/" + request.SerialNumber, request);
                    if (res.IsSuccessStatusCode)
                    {
                        {
                            response = JsonConvert.DeserializeObject<ManageAccessResponseModel>(await res.Content.ReadAsStringAsync());
                            return response;
                        }
                    }
                    else
                    {
                        response.ResponseCode = res.StatusCode.ToString();
                        response.ResponseMessage = res.StatusCode.ToString();
                        return response;
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the product list read, this method copies the exception text into
                    // both the code and the message.
                    response.ResponseCode = ex.Message;
                    response.ResponseMessage = ex.Message;
                    return response;
                }
            }
            else
            {
                response.ResponseCode = "ERRCD10";
                response.ResponseMessage = "No internet connection.";
                return response;
            }

        }
        public async Task<ManageProductAccessListModel> GetManageProductAccessList(string serialNumber)
        {
            var ManageProductAccessList = new ManageProductAccessListModel();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var response = new HttpResponseMessage();
                    // The serial number is concatenated straight into the path, so 123 gives
                    // managed-products/123/access-list.
                    response = await this.GetAsync(("managed-products/" + serialNumber + "/access-list"));
                    if (response.IsSuccessStatusCode)
                    {
                        {
                            ManageProductAccessList = JsonConvert.DeserializeObject<ManageProductAccessListModel>(await response.Content.ReadAsStringAsync());
                            return ManageProductAccessList;
                        }
                    }
                    else
                    {
                        // This model reports through ResultCode and ResultMessage rather than the
                        // Response fields used by the other models.
                        ManageProductAccessList.ResultCode = response.StatusCode.ToString();
                        ManageProductAccessList.ResultMessage = response.StatusCode.ToString();
                        return ManageProductAccessList;
                    }
                }
                catch (Exception ex)
                {
                    ManageProductAccessList.ResultCode = ex.Message;
                    return ManageProductAccessList;
                }
            }
            else
            {
                ManageProductAccessList.ResultCode = "ERRCD10";
                ManageProductAccessList.ResultMessage = "No internet connection.";
                return ManageProductAccessList;
            }

        }

        /// <summary>
        /// flag picks the verb: the default 0 sends a DELETE with the request as its body to the
        /// access list, and any other value POSTs the same request to that path.
        /// </summary>
        public async Task<ManageAccessResponseModel> AddDeleteManageAccessProductUsers(AddRemoveProdUsersRequestModel request, int flag = 0)
        {
            var response = new ManageAccessResponseModel();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var res = new HttpResponseMessage();
                    if(flag == 0)
                        res = await this.DeleteAsync("managed-products/" + request.SerialNumber + "/access-list", request);
                    else
                        res = await this.PostAsync("managed-products/" + request.SerialNumber + "/access-list", request);
                    if (res.IsSuccessStatusCode)
                    {
                        {
                            response = JsonConvert.DeserializeObject<ManageAccessResponseModel>(await res.Content.ReadAsStringAsync());
                            return response;
                        }
                    }
                    else
                    {
                        response.ResponseCode = res.StatusCode.ToString();
                        response.ResponseMessage = res.StatusCode.ToString();
                        return response;
                    }
                }
                catch (Exception ex)
                {
                    response.ResponseCode = ex.Message;
                    response.ResponseMessage = ex.Message;
                    return response;
                }
            }
            else
            {
                response.ResponseCode = "ERRCD10";
                response.ResponseMessage = "No internet connection.";
                return response;
            }

        }

        public async Task<UserEntitlements> GetUserEntitlements(string serialNumber)
        {
            var UserEntitlements = new UserEntitlements();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var response = new HttpResponseMessage();
                    // Reads managed-products/{serialNumber}/entitlements; failures fill ResultCode
                    // and ResultMessage the same way as in the access list read.
                    response = await this.GetAsync(("managed-products/" + serialNumber + "/entitlements"));
                    if (response.IsSuccessStatusCode)
                    {
                        {
                            UserEntitlements = JsonConvert.DeserializeObject<UserEntitlements>(await response.Content.ReadAsStringAsync());
                            return UserEntitlements;
                        }
                    }
                    else
                    {
                        UserEntitlements.ResultCode = response.StatusCode.ToString();
                        UserEntitlements.ResultMessage = response.StatusCode.ToString();
                        return UserEntitlements;
                    }
                }
                catch (Exception ex)
                {
                    // As with the other list reads, only ResultCode gets the exception text.
                    UserEntitlements.ResultCode = ex.Message;
                    return UserEntitlements;
                }
            }
            else
            {
                UserEntitlements.ResultCode = "ERRCD10";
                UserEntitlements.ResultMessage = "No internet connection.";
                return UserEntitlements;
            }

        }

   }
}
