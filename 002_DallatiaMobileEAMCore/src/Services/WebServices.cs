/*
 * Sends the mobile app's requests to its backend gateway and turns each reply into a result the UI
 * can read. Most public methods check connectivity first, build a body as a dictionary or model,
 * send it through the PostAsync, PutAsync, GetAsync or DeleteAsync helpers, and return either the
 * parsed JSON or an error entry such as errorMessage, errorcode or an ERRCD code. Gateway URIs
 * come from BuildUri, which combines host, port, scheme and gateway path from
 * AppSettingManager.Settings with the API key pair on App.APIKey. Login stores a token on
 * App.UserToken, and later calls with their token flag set attach it, so Login must run before
 * those calls are authorised; many calls also read App.CurrentUser. Library-item and project
 * updates made offline are queued in App.Database for later sync instead of being sent.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Services
{
    public class WebServices
    {
        /// <summary>
        /// Shared instance returned by each Dictionary&lt;string, object&gt; method that stops on
        /// IsOffline. Because the same object is handed out every time, a caller that adds or
        /// removes keys changes what every later offline call returns. Callers detect the offline
        /// case by its errorMessage key, the same key most online failures use.
        /// </summary>
        public Dictionary<string, object> ErrorOffline = new Dictionary<string, object>() { { "errorMessage", "No internet connection." } };
        /// <summary>
        /// String-valued twin of ErrorOffline for the methods whose result type is
        /// Dictionary&lt;string, string&gt;; it carries the same errorMessage text and is shared
        /// across calls in the same way.
        /// </summary>
        Dictionary<string, string> ErrorOfflineString = new Dictionary<string, string>() { { "errorMessage", "No internet connection." } };

        /// <summary>
        /// Top-level response keys that GetTestDataListModel checks, in this order. Rows found
        /// under any of them are appended to one TestResults list, so a response that spreads
        /// results over testResults and testResults3 yields a single combined list. Keys not listed
        /// here are ignored.
        /// </summary>
        public List<string> TestResultOutputs = new List<string>() { "testResults", "testResults1", "testResults2", "testResults3", "testResults4", "testResults5", "testResults6", "testResults7", "testResults8", "testResults9" };
        /// <summary>
        /// Holds no setup: HttpClients are created inside each request helper, and sign-in, user
        /// and key state live on the static App members that the methods read directly.
        /// </summary>
        public WebServices()
        {

        }

        /// <summary>
        /// Sign in to portal user account.
        /// </summary>
        public async Task<Dictionary<string, object>> Login(string username, string password)
        {
            //Internet connection status
            if (IsOffline())
            {
                // The offline result has no IsAuthorised key, only errorMessage, so a caller that
                // reads IsAuthorised must handle its absence.
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();

            try
            {
                // A fresh client is made for this call and not disposed here. Its BaseAddress is
                // set, but the PostAsync below is given the full absolute URI, which is what
                // decides the target.
                var httpClientToken = new HttpClient();
                // With IsApp true, BuildUri puts the login endpoint under the app segment, e.g. a
                // gateway path of gpas gives gpas/v1/app/mobileLogin followed by the apiKey and
                // apiSecret query.
                httpClientToken.BaseAddress = BuildUri("mobileLogin", true);
                // The body follows the OAuth 2.0 password grant in form-url-encoded form. Each
                // value is URL-encoded so reserved characters stay inside their field: a password
                // of a&b=c is sent as a%26b%3dc instead of splitting into extra fields.
                var stringContent = new StringContent(string.Format("grant_type=password&username={0}&password={1}&client_id={2}&client_secret={3}",
                    HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password), HttpUtility.UrlEncode("YOUR_CLIENT_ID"), HttpUtility.UrlEncode("YOUR_CLIENT_SECRET")), Encoding.UTF8, "application/x-www-form-urlencoded");

                // Result blocks the calling thread until the response is available; the method
                // contains no await, so the whole sign-in runs synchronously and the returned Task
                // is already complete.
                var response = httpClientToken.PostAsync(BuildUri("mobileLogin", true), stringContent).Result;

                // Any non-success status, not only an authentication status, is reported to the
                // user as a credential problem.
                if (response.IsSuccessStatusCode)
                {
                    dict.Add("IsAuthorised", true);
                    // The parsed token is stored on the static App.UserToken. From then on
                    // PostAsync, GetAsync, PutAsync and DeleteAsync attach its TokenType and
                    // AccessToken as the Authorization header whenever their IsTokenRequired flag
                    // is true.
                    App.UserToken = JsonConvert.DeserializeObject<PortalUserToken>(response.Content.ReadAsStringAsync().Result);
                }
                else
                {
                    dict.Add("IsAuthorised", false);
                    dict.Add("errorMessage", "Incorrect username or password.");
                }
            }
            catch (Exception ex)
            {
                // Network or parsing failures surface the exception text itself as errorMessage
                // instead of the fixed credential message.
                dict.Add("IsAuthorised", false);
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Has no IsOffline check: without a connection PostAsync turns the failure into a
        /// ServiceUnavailable response, which lands in the error branch below. Failures come back
        /// as a ValidateSerialResponse carrying ERRCD100 and the standard localized error text.
        /// </summary>
        public async Task<ValidateSerialResponse> ValidateSerial(ValidationModel validateSerialModel)
        {

            ValidateSerialResponse errorResponse = new ValidateSerialResponse();
            try
            {

                HttpResponseMessage response = new HttpResponseMessage();
                try
                {
                    // The address comes from the platform's IIpAddressManager registered with
                    // DependencyService. Clearing the field first and again in the catch means a
                    // missing registration or a throwing implementation still leaves a defined
                    // empty value, and the validation request goes out anyway.
                    validateSerialModel.ipAddress4 = string.Empty;
                    validateSerialModel.ipAddress4 = DependencyService.Get<IIpAddressManager>().GetIpAddress();
                }
                catch (Exception exIP)
                {
                    validateSerialModel.ipAddress4 = string.Empty;
                }


                // Serial numbers longer than 19 characters are cut to their first 19, e.g. a
                // 24-character scan keeps characters 0 through 18. Null or empty serials skip the
                // check and are sent unchanged. The caller's model object is modified in place.
                if (!string.IsNullOrEmpty(validateSerialModel.serialNumber) && validateSerialModel.serialNumber.Length > 19)
                {
                    validateSerialModel.serialNumber = validateSerialModel.serialNumber.Substring(0, 19);
                }

                // Sent without an Authorization header and outside the app segment, so the URI is
                // gatewayPath/v1/validateSerial and the check works before sign-in.
                response = await PostAsync("validateSerial", validateSerialModel, false, false);

                if (response.IsSuccessStatusCode)
                {

                    // The body is passed through unchanged, so any error code the server embeds in
                    // a successful response reaches the caller as-is.
                    return JsonConvert.DeserializeObject<ValidateSerialResponse>(await response.Content.ReadAsStringAsync());
                }


                // Reached for any non-success status, including the ServiceUnavailable that
                // PostAsync reports for network errors, so the caller cannot tell a server
                // rejection from a lost connection.
                errorResponse.ErrorCode = "ERRCD100";
                errorResponse.ErrorMessage = AppResource.StandardError;
            }
            catch (Exception ex)
            {
                errorResponse.ErrorCode = "ERRCD100";
                errorResponse.ErrorMessage = AppResource.StandardError;
            }

            return errorResponse;

        }

        /// <summary>
        /// Posts the registration form without a token, since the user has no account yet. The
        /// result holds either response set to SUCCESS or an errorMessage.
        /// </summary>
        public async Task<Dictionary<string, string>> submitSelfRegistration(UserRegistrationModel userModel)
        {
            if (IsOffline())
            {
                return ErrorOfflineString;
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();
            try
            {
                HttpResponseMessage response = new HttpResponseMessage();
                response = await PostAsync("portalSelfRegistration", userModel, false, false);
                // The body is read before the status check so that a failed response can still be
                // searched for the server's reason text.
                var errorContentResult = await response.Content.ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    dict.Add("response", "SUCCESS");
                }
                else
                {
                    // A duplicate email is recognised only by this literal substring in the error
                    // body; an error body without it falls through to the generic localized
                    // message.
                    if (errorContentResult.Contains("IDENTIFIER_NOT_AVAILABLE:emailAddress"))
                    {
                        dict.Add("errorMessage", "This user is already registered.");
                    }
                    else
                    {
                        dict.Add("errorMessage", AppResource.ErrorOccuredText);
                    }

                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }
        /// <summary>
        /// Starts a password reset for an email address; no token is sent because the user cannot
        /// sign in.
        /// </summary>
        public async Task<Dictionary<string, string>> forgotPassword(string email)
        {
            if (IsOffline())
            {
                return ErrorOfflineString;
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // The trigger fields all carry the fixed application identifier, and the email is sent
            // both in this body and in the URI path.
            Dictionary<string, string> dictAssetsUser = new Dictionary<string, string>()
            {
                {"triggerIdentifier", "EPIC_MOBILE_APPLICATION"},
                {"triggerFirstName", "EPIC_MOBILE_APPLICATION"},
                {"triggerLastName", "EPIC_MOBILE_APPLICATION"},
                {"emailAddress", email}
            };
            try
            {
                HttpResponseMessage response = new HttpResponseMessage();

                // Uses PutAsync, which has no try/catch of its own, so a network exception
                // propagates to the catch below and its message becomes errorMessage, unlike the
                // PostAsync-based methods that see a ServiceUnavailable status instead.
                response = await PutAsync("forgotPassword/" + email, dictAssetsUser, false, true);

                if (response.IsSuccessStatusCode)
                {
                    var responseRes = await response.Content.ReadAsStringAsync();
                    dict.Add("response", "SUCCESS");
                }
                else
                {
                    // The error text is the enum name of the status code, such as NotFound, not a
                    // user-facing sentence.
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }
        /// <summary>
        /// Changes the signed-in user's password, sending the old password alongside the new one.
        /// </summary>
        public async Task<Dictionary<string, string>> changePassword(string oldPasswrd, string newPasswrd)
        {
            if (IsOffline())
            {
                return ErrorOfflineString;
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // Built before the try block from App.CurrentUser, so calling this with no signed-in
            // user throws NullReferenceException to the caller instead of returning an
            // errorMessage. Current and new email both use UserName, since only the password
            // changes.
            Dictionary<string, string> dictPasswordChange = new Dictionary<string, string>()
            {
                {"updatorIdentifier","EPIC_MOBILE_APPLICATION" },
                {"updatorFirstName", App.CurrentUser.GivenName},
                {"updatorLastName", App.CurrentUser.LastName},
                {"currentEmailAddress",App.CurrentUser.UserName },
                {"emailAddress",App.CurrentUser.UserName },
                {"currentUserPassword",oldPasswrd },
                {"userPassword",newPasswrd }
            };
            try
            {
                HttpResponseMessage response = new HttpResponseMessage();

                // Token required: the request is authorised with the App.UserToken set by Login.
                // As with forgotPassword, PutAsync lets network exceptions reach the catch below.
                response = await PutAsync("newupdatePassword", dictPasswordChange, true, true);

                if (response.IsSuccessStatusCode)
                {
                    var responseRes = await response.Content.ReadAsStringAsync();
                    dict.Add("response", "SUCCESS");
                }
                else
                {
                    // BadRequest is compared by its enum name and mapped to a localized prompt to
                    // choose another password; every other failure reports the bare status name.
                    if (response.StatusCode.ToString() == "BadRequest")
                    {
                        dict.Add("errorMessage", AppResource.TryNewPasswordText);
                    }
                    else
                    {
                        dict.Add("errorMessage", response.StatusCode.ToString());

                    }
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Unlike the other calls, this one goes through HttpWebRequest with a form-encoded body
        /// and sends no Authorization header. The result is the inner response object of the
        /// server's JSON, or a dictionary with errorMessage.
        /// </summary>
        public async Task<Dictionary<string, object>> Search(SearchModel searchModel)
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            try
            {
                // When flag is set, the request is limited to one record; this mutates the
                // caller's SearchModel before it is serialized.
                if (searchModel.flag)
                {
                    searchModel.numberOfRecordsToReturn = "1";
                }
                // The whole model is serialized to JSON and sent as the value of one form field
                // named input. UrlEncode escapes the JSON punctuation, e.g. {"a":1} becomes
                // input=%7b%22a%22%3a1%7d.
                string json = JsonConvert.SerializeObject(searchModel);
                var postData = "input=" + HttpUtility.UrlEncode(json);
                // Writes the full encoded request to the console, which includes every search
                // field.
                System.Console.WriteLine("PDH Request : " + postData);
                // IsApp false puts the search endpoint directly under gatewayPath/v1, and the
                // apiKey and apiSecret query added by BuildUri is the only credential sent.
                var request = WebRequest.Create(BuildUri("DallatiaSearchServlet", false, false)) as HttpWebRequest;

                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";
                // GetRequestStream opens the connection synchronously; disposing the writer closes
                // the request stream, which has to happen before the response is requested.
                using (StreamWriter requestWriter = new StreamWriter(request.GetRequestStream()))
                {
                    requestWriter.Write(postData);
                    requestWriter.Flush();
                    requestWriter.Close();
                }
                // HttpWebRequest throws WebException for non-success statuses, so HTTP errors
                // reach the catch block and their message becomes errorMessage; there is no
                // separate status branch here.
                var response = await request.GetResponseAsync();

                using (var httpResponse = response as HttpWebResponse)
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var content = streamReader.ReadToEnd();

                    // The server JSON must be an object with a response key whose value is itself
                    // an object; that inner dictionary is returned directly. A missing key throws
                    // KeyNotFoundException and is reported through the catch.
                    return JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(content)["response"];

                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Fetches the signed-in user's product library, ordered by product date, as the raw server
        /// dictionary.
        /// </summary>
        public async Task<Dictionary<string, object>> QueryLibraryData()
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();

            try
            {
                HttpResponseMessage response = new HttpResponseMessage();

                // App.CurrentUser is read inside the try, so a missing user becomes an
                // errorMessage instead of an exception.
                Dictionary<string, string> dictQueryLibraryData = new Dictionary<string, string>()
                {
                    {"userid", App.CurrentUser.EpicId},
                    {"libraryType", "Product"},
                    {"orderBy", "Product Date"}
                };
                response = await PostAsync("queryEpasLibraryData", dictQueryLibraryData, true, true);

                if (response.IsSuccessStatusCode)
                {
                    var responseRes = await response.Content.ReadAsStringAsync();
                    // On success the server's JSON replaces the empty dictionary, so the keys the
                    // caller sees are whatever the server sends, and an errorMessage key appears
                    // only if the server includes one.
                    dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseRes);
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }
        /// <summary>
        /// When online, posts one library item change. When offline, queues the product for later
        /// sync and still returns an errormessage telling the user so.
        /// </summary>
        public async Task<Dictionary<string, object>> UpdateEpasLibraryData(ProductModel product)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            if (!IsOffline())
            {
                try
                {
                    HttpResponseMessage response = new HttpResponseMessage();
                    // One library item. dateTime holds only the local date; the / in the pattern
                    // is replaced by the current culture's date separator, unlike
                    // UpdateEpasProjects, which formats with InvariantCulture.
                    Dictionary<string, string> dictUpdateEpasLibraryData = new Dictionary<string, string>()
                    {
                        {"userAction", product.userAction},
                        {"serialNumber", product.SerialNumber},
                        {"catalogNumber", product.catalogNumber},
                        {"libraryProductId", product.libraryProductId},
                        {"libraryType", "Product"},
                        {"dateTime", DateTime.Now.ToString("dd/MM/yyyy")},
                        {"productImage", product.productImage},
                    };

                    // Booleans are sent as the strings Y and N, the form every flag in this
                    // request takes.
                    if (product.favoriteStatus)
                    {
                        dictUpdateEpasLibraryData.Add("favoriteStatus", "Y");
                    }
                    else
                    {
                        dictUpdateEpasLibraryData.Add("favoriteStatus", "N");

                    }

                    if (product.localAuthStatus)
                    {
                        dictUpdateEpasLibraryData.Add("localAuthStatus", "Y");
                    }
                    else
                    {
                        dictUpdateEpasLibraryData.Add("localAuthStatus", "N");
                    }
                    dictUpdateEpasLibraryData.Add("assemblyFlag", product.AssemblyFlag);
                    // The item is wrapped in a one-element array because the payload nests items
                    // under LibraryItemData as a list, even for a single change.
                    Dictionary<string, string>[] LibraryItemData = new Dictionary<string, string>[] { dictUpdateEpasLibraryData };
                    Dictionary<string, object> updateEpasLibraryData = new Dictionary<string, object>()
                    {
                        {"userid", App.CurrentUser.EpicId},
                        {"LibraryItemData", LibraryItemData}
                    };

                    response = await PostAsync("updateEpasLibraryData", updateEpasLibraryData, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        // Subscribers listening for ProductUpdated are told before the body is
                        // read, so they refresh even if the body then fails to parse. The sender
                        // is Application.Current cast to App.
                        Xamarin.Forms.MessagingCenter.Send(Application.Current as App, "ProductUpdated");
                        var responseRes = await response.Content.ReadAsStringAsync();
                        dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseRes);
                    }
                    else
                    {
                        // The error key here is the lowercase errormessage, matching the offline
                        // branch below but not the errorMessage used elsewhere in this class;
                        // callers of this method have to look for this spelling.
                        dict.Add("errormessage", response.StatusCode.ToString());
                    }

                    return dict;
                }
                catch (Exception ex)
                {
                    dict.Add("errormessage", ex.Message);

                    return dict;
                }
            }
            else
            {
                // Offline, the whole ProductModel is serialized into an OfflineSyncModel tagged
                // with WebService product and the item's userAction, then saved through
                // App.Database. That save is awaited outside any try, so a database exception
                // propagates to the caller.
                dict.Add("errormessage", "No internet connection. Data will be updated automatically when connected to internet.");

                OfflineSyncModel offlineSyncModel = new OfflineSyncModel()
                {
                    Action = product.userAction,
                    WebService = "product",
                    DataJson = JsonConvert.SerializeObject(product)
                };

                await App.Database.SaveOfflineData(offlineSyncModel);

                return dict;
            }
        }

        /// <summary>
        /// Fetches the user's projects; the request always carries the fixed orderBy and
        /// userLocation values shown.
        /// </summary>
        public async Task<Dictionary<string, object>> QueryProjects()
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            try
            {
                HttpResponseMessage response = new HttpResponseMessage();

                Dictionary<string, string> dictQueryProjects = new Dictionary<string, string>()
                {
                    {"userid", App.CurrentUser.EpicId},
                    {"orderBy", "Product Date"},
                    {"userLocation", "dummy"}
                };

                response = await PostAsync("queryEpasProjects", dictQueryProjects, true, true);

                if (response.IsSuccessStatusCode)
                {
                    var responseRes = await response.Content.ReadAsStringAsync();
                    dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseRes);
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Sends one project's product membership changes in a single call. Offline it returns a
        /// message only and saves nothing, unlike UpdateEpasLibraryData and UpdateEpasProjects.
        /// </summary>
        public async Task<Dictionary<string, object>> UpdateEpasProjectsProducts(ProjectModel project, List<ProductModel> productsList)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            if (!IsOffline())
            {
                try
                {
                    HttpResponseMessage response = new HttpResponseMessage();

                    Dictionary<string, object> dictUpdateEpasProjectsProducts = new Dictionary<string, object>()
                    {
                        {"userid", App.CurrentUser.EpicId}
                    };

                    Dictionary<string, object> projectProducts = new Dictionary<string, object>()
                    {
                        {"projectId", project.projectID}
                    };

                    // One slot per product; each dictionary is stored at its item's position in
                    // productsList so the array keeps the list's order.
                    Dictionary<string, string>[] productsArray = new Dictionary<string, string>[productsList.Count];

                    foreach (ProductModel item in productsList)
                    {
                        Dictionary<string, string> dictProduts = new Dictionary<string, string>()
                        {
                            {"serialNumber", item.SerialNumber},
                            {"catalogNumber", item.catalogNumber},
                            {"libraryProductId", item.libraryProductId},
                            {"libraryType", "Product"}
                        };

                        // Each product is marked ADD or DELETE from IsSelectedToAddInProject, so
                        // one request can both add and remove products.
                        if (item.IsSelectedToAddInProject)
                        {
                            dictProduts.Add("action", "ADD");
                        }
                        else
                        {
                            dictProduts.Add("action", "DELETE");
                        }

                        if (item.localAuthStatus)
                        {
                            dictProduts.Add("localAuthStatus", "Y");
                        }
                        else
                        {
                            dictProduts.Add("localAuthStatus", "N");
                        }

                        dictProduts.Add("assemblyFlag", item.AssemblyFlag);

                        productsArray[productsList.IndexOf(item)] = dictProduts;
                    }

                    // The array holds a reference to projectProducts, so adding products to it
                    // afterwards still appears in the serialized request. Final shape: userid plus
                    // projects, a one-element array of projectId with its products array.
                    Dictionary<string, object>[] Projects = new Dictionary<string, object>[] { projectProducts };
                    projectProducts.Add("products", productsArray);
                    dictUpdateEpasProjectsProducts.Add("projects", Projects);

                    response = await PostAsync("updateEpasProjectProducts", dictUpdateEpasProjectsProducts, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseRes = await response.Content.ReadAsStringAsync();
                        dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseRes);
                    }
                    else
                    {
                        dict.Add("errorMessage", response.StatusCode.ToString());
                    }

                    return dict;
                }
                catch (Exception ex)
                {
                    dict.Add("errorMessage", ex.Message);

                    return dict;
                }
            }
            else
            {
                dict.Add("errorMessage", "No internet connection. Data will be updated automatically when connected to internet.");

                return dict;
            }
        }

        /// <summary>
        /// Creates or changes a project, with the action string passed through as given. Offline
        /// the project is queued in App.Database for later sync.
        /// </summary>
        public async Task<Dictionary<string, object>> UpdateEpasProjects(ProjectModel project, string action)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            if (!IsOffline())
            {
                try
                {
                    HttpResponseMessage response = new HttpResponseMessage();

                    // Single-project payload. projectStatus: null or empty becomes Y, longer
                    // values are cut to their first letter and uppercased (active becomes A), and
                    // one-character values go unchanged, so y stays lower case. Dates use
                    // InvariantCulture, so the separator is always /. latLong and notes become
                    // empty strings when null, while other null fields serialize as JSON null.
                    Dictionary<string, string> dictProject = new Dictionary<string, string>()
                    {
                        {"projectId", project.projectID},
                        {"projectName", project.projectName},
                        {"projectStatus", string.IsNullOrEmpty(project.projectStatus) ? "Y" : project.projectStatus.Length > 1 ? project.projectStatus.Substring(0, 1).ToUpper() : project.projectStatus},
                        {"startDate", project.startDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)},
                        {"endDate", project.endDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)},
                        {"description", project.description},
                        {"address1", project.address1},
                        {"address2", project.address2},
                        {"city", project.city},
                        {"country", project.country},
                        {"zip", project.zip},
                        {"latLong", string.IsNullOrEmpty(project.latLong) ? string.Empty : project.latLong},
                        {"notes", string.IsNullOrEmpty(project.notes) ? string.Empty : project.notes},
                        {"type", project.type}
                    };

                    // Wrapped in a one-element project_item array that travels alongside userid
                    // and action.
                    Dictionary<string, string>[] project_items = new Dictionary<string, string>[] { dictProject };
                    Dictionary<string, object> updateEpasProjects = new Dictionary<string, object>()
                    {
                        {"userid", App.CurrentUser.EpicId},
                        {"action", action},
                        {"project_item", project_items}
                    };
                    response = await PostAsync("updateEpasProject", updateEpasProjects, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        // ProjectUpdated is broadcast before the body is parsed, so listeners
                        // refresh even if parsing then fails.
                        Xamarin.Forms.MessagingCenter.Send(Application.Current as App, "ProjectUpdated");

                        var responseRes = await response.Content.ReadAsStringAsync();
                        dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseRes);
                    }
                    else
                    {
                        dict.Add("errorMessage", response.StatusCode.ToString());
                    }

                    return dict;
                }
                catch (Exception ex)
                {
                    dict.Add("errorMessage", ex.Message);

                    return dict;
                }
            }
            else
            {
                dict.Add("errorMessage", "No internet connection. Data will be updated automatically when connected to internet.");

                // Queued with WebService project and the action argument, not a field of the
                // project; the whole ProjectModel is stored as JSON. As in UpdateEpasLibraryData,
                // a failure in the save is not caught here.
                OfflineSyncModel offlineSyncModel = new OfflineSyncModel()
                {
                    Action = action,
                    WebService = "project",
                    DataJson = JsonConvert.SerializeObject(project)
                };

                await App.Database.SaveOfflineData(offlineSyncModel);

                return dict;
            }
        }

        /// <summary>
        /// Checks a product without a token. Any exception, including one from parsing the
        /// response, is replaced by a fixed retry message so no exception text reaches the user.
        /// </summary>
        public async Task<Dictionary<string, string>> ValidateProduct(ValidationModel validateProductModel)
        {
            if (IsOffline())
            {
                return ErrorOfflineString;
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            try
            {
                try
                {
                    // Same IP lookup as ValidateSerial, but the address goes into ipAddress6 here;
                    // failures leave it empty.
                    validateProductModel.ipAddress6 = string.Empty;
                    validateProductModel.ipAddress6 = DependencyService.Get<IIpAddressManager>().GetIpAddress();
                }
                catch (Exception exIP)
                {
                    validateProductModel.ipAddress6 = string.Empty;
                }

                HttpResponseMessage response = await PostAsync("productValidation", validateProductModel, false, false);

                if (response.IsSuccessStatusCode)
                {

                    // A successful response must be a flat JSON object of string values to fit
                    // Dictionary<string, string>; anything else throws and is reported by the
                    // catch below.
                    dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", "Problem occurred while authentication. Please try again.");
            }

            return dict;
        }

        /// <summary>
        /// Posts a brand-protection report without a token and returns the server's flat string
        /// dictionary.
        /// </summary>
        public async Task<Dictionary<string, string>> SendReport(ReportIssueModel reportIssueModel)
        {
            if (IsOffline())
            {
                return ErrorOfflineString;
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            try
            {
                HttpResponseMessage response = await PostAsync("EpasInsertBrandProtection", reportIssueModel, false, false);

                if (response.IsSuccessStatusCode)
                {
                    dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Return groupInfo
        /// </summary>
        public async Task<GetGroupInfoResponse> GetGroupInfo(string loggedInUserId)
        {
            // No offline check; without a connection PostAsync reports ServiceUnavailable and the
            // error branch fills ResponseCode with that name.
            GetGroupInfoResponse retVal = new GetGroupInfoResponse();

            try
            {
                HttpResponseMessage response = new HttpResponseMessage();
                // GroupId is fixed at 0; only CurrentUserId varies between calls.
                GetGroupInfoRequest request = new GetGroupInfoRequest()
                {
                    GroupId = 0,
                    CurrentUserId = loggedInUserId,
                };

                response = await PostAsync("GetEpasGroupInfo", request, true, true);

                if (response.IsSuccessStatusCode)
                {
                    retVal.ResponseCode = ResponseCodes.Success.ToString();
                    retVal = JsonConvert.DeserializeObject<GetGroupInfoResponse>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    // ResponseMessage gets the text form of the sent request (method, URI and
                    // headers), not a message from the server.
                    retVal.ResponseCode = response.StatusCode.ToString();
                    retVal.ResponseMessage = response.RequestMessage.ToString();
                }
            }
            catch (Exception ex)
            {
                // ERRCD99 marks an exception, distinct from the HTTP status names used in the
                // branch above.
                retVal.ResponseCode = "ERRCD99";
                retVal.ResponseMessage = ex.Message;
            }

            return retVal;
        }

        /// <summary>
        /// Creates a group with the creator as its master user. userAction 1 and groupId 0 go to
        /// the shared UpdateEPASGroup endpoint; ModifyGroupDetails sends 2 and UpdateGroup sends
        /// whatever action its caller gives.
        /// </summary>
        public async Task<Dictionary<string, object>> CreateNewGroup(GroupModel newGroup)
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();

            try
            {
                HttpResponseMessage response = new HttpResponseMessage();
                // Besides the group fields, the creator is also sent as a member: userId repeats
                // MasterUserId with masterUser Y and activeStatus Y. Several fields carry the
                // literal string null rather than JSON null, and remainingTokens, language and
                // country are fixed values.
                Dictionary<string, object> group = new Dictionary<string, object>()
                    {
                        {"userAction", "1"},
                        {"currentuserId", newGroup.MasterUserId},
                        {"groupId", "0"},
                        {"groupName",  newGroup.Name},
                        {"groupDescription",  newGroup.Description},
                        {"masterUserId", newGroup.MasterUserId},
                        {"remainingTokens", "100"},
                        {"userId", newGroup.MasterUserId},
                        {"userprvlg", "null"},
                        {"usergroupId", "0"},
                        {"businessUnit", "null"},
                        {"usertype", "External"},
                        {"masterUser", "Y"},
                        {"deviceId", "null"},
                        {"languagePrefernce", "ENG"},
                        {"userCountry", "IND"},
                        {"activeStatus", "Y"}
                    };

                response = await PostAsync("UpdateEPASGroup", group, true, true);

                if (response.IsSuccessStatusCode)
                {
                    dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        public async Task<Dictionary<string, object>> ModifyGroupDetails(GroupModel group)
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();

            try
            {
                HttpResponseMessage response = new HttpResponseMessage();
                // userAction 2 with the existing group.Id sends name and description only; no
                // member fields are included.
                Dictionary<string, object> updatedGroup = new Dictionary<string, object>()
                    {
                        {"userAction", "2"},
                        {"currentuserId", group.MasterUserId},
                        {"groupId", group.Id},
                        {"groupName",  group.Name},
                        {"groupDescription",  group.Description},
                        {"masterUserId", group.MasterUserId}
                    };

                response = await PostAsync("UpdateEPASGroup", updatedGroup, true, true);

                if (response.IsSuccessStatusCode)
                {
                    dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Changes one member's settings in a group with a PUT to users. Offline, the localized
        /// NoInternetText is returned in ResponseMessage.
        /// </summary>
        public async Task<StandardResponseModel> UpdateMember(int userAction, string groupId, GroupMemberModel user)
        {
            var response = new StandardResponseModel();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var responseMsg = new HttpResponseMessage();
                    // Privilege is always Read Only and user type External; MasterUser and
                    // ActiveStatus map the member's booleans to Y and N. Country is cut to three
                    // characters without changing case, so Canada becomes Can and null becomes an
                    // empty string, whereas CreateEPASUser uppercases its result.
                    UpdateMemberRequestObject request = new UpdateMemberRequestObject
                    {
                        UserAction = userAction.ToString(),
                        UserID = user.EpicId,
                        UserPrivilage = "Read Only",
                        GroupID = groupId,
                        BusinessUnit = user.BusinessUnit,
                        UserType = "External",
                        MasterUser = user.IsAdmin ? "Y" : "N",
                        DeviceID = string.Empty,
                        LanguagePreference = user.LanguagePreference,
                        UserCountry = user.Country != null ? user.Country.Length > 3 ?
                        user.Country.Substring(0, 3) : user.Country : "",
                        ActiveStatus = user.IsActive ? "Y" : "N",
                        UserAppRole = user.UserType
                    };

                    // PutAsync does not catch exceptions, so connection failures arrive in the
                    // catch below as exception text.
                    responseMsg = await PutAsync("users", request, true, true);

                    if (responseMsg.IsSuccessStatusCode)
                    {
                        response = JsonConvert.DeserializeObject<StandardResponseModel>(await responseMsg.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        response.ResponseMessage = responseMsg.StatusCode.ToString();
                    }
                }
                catch (Exception ex)
                {
                    response.ResponseMessage = ex.Message;
                }
            }
            else
            {
                response.ResponseMessage = AppResource.NoInternetText;
            }

            return response;
        }

        /// <summary>
        /// Sends a group action through UpdateEPASGroup with the action code given by the caller.
        /// groupUser is optional for actions that concern only the group.
        /// </summary>
        public async Task<UpdateGroupResponseObject> UpdateGroup(int userAction, GroupModel group, GroupMemberModel groupUser = null)
        {
            UpdateGroupResponseObject response = new UpdateGroupResponseObject();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var responseMsg = new HttpResponseMessage();

                    // A missing groupUser becomes an empty model so the property reads below do
                    // not throw. Its EpicId is then null, so MasterUser is N unless
                    // group.MasterUserId is also null, and ActiveStatus is N.
                    if (groupUser == null)
                    {
                        groupUser = new GroupMemberModel();
                    }

                    // CurrentUserId comes from App.CurrentUser, so a signed-in user is required;
                    // UserGroupId repeats group.Id. Unlike UpdateMember, Country is passed without
                    // truncation.
                    UpdateGroupRequestObject request = new UpdateGroupRequestObject
                    {
                        UserAction = userAction.ToString(),
                        CurrentUserId = App.CurrentUser.EpicId,
                        GroupId = group.Id,
                        GroupName = group.Name,
                        GroupDescription = group.Description,
                        MasterUserId = group.MasterUserId,
                        UserId = groupUser.EpicId,
                        Userprvlg = string.Empty,
                        UserGroupId = group.Id,
                        BusinessUnit = groupUser.BusinessUnit,
                        UserType = groupUser.UserType,
                        MasterUser = groupUser.EpicId == group.MasterUserId ? "Y" : "N",
                        DeviceId = string.Empty,
                        LanguagePrefernce = groupUser.LanguagePreference,
                        UserCountry = groupUser.Country,
                        ActiveStatus = groupUser.IsActive ? "Y" : "N"
                    };
                    responseMsg = await PostAsync("UpdateEPASGroup", request, true, true);

                    if (responseMsg.IsSuccessStatusCode)
                    {
                        response = JsonConvert.DeserializeObject<UpdateGroupResponseObject>(await responseMsg.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        response.ResponseMessage = responseMsg.StatusCode.ToString();
                    }
                }
                catch (Exception ex)
                {
                    response.ResponseMessage = ex.Message;
                }
            }
            else
            {
                response.ResponseMessage = AppResource.NoInternetText;
            }

            return response;
        }

        /// <summary>
        /// Looks up several portal users by identifier. Success puts a List&lt;MultiUserModel&gt;
        /// under Success; failures use the key error, not errorMessage.
        /// </summary>
        public async Task<Dictionary<string, object>> MultiUserLookUp(List<string> userList)
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            try
            {
                HttpResponseMessage response = new HttpResponseMessage();

                // Lists of up to 30 go out in one request, and an empty list is sent as is. Longer
                // lists are split by the SplitList helper with a size of 30, and each resulting
                // chunk is posted in turn.
                if (userList.Count <= 30)
                {
                    var dictObject = new Dictionary<string, List<string>> { { "userIdentifiers", userList } };

                    response = await PostAsync("portalUsersLookup", dictObject, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseRes = await response.Content.ReadAsStringAsync();
                        var obj = JsonConvert.DeserializeObject<List<MultiUserModel>>(responseRes);
                        dict.Add("Success", obj);
                    }
                    else
                    {
                        // A failed single request reports the status name under error.
                        dict.Add("error", response.StatusCode.ToString());
                    }
                }
                else
                {
                    List<List<string>> chunksOf30 = userList.SplitList<string>(30);
                    List<MultiUserModel> lstUsers = new List<MultiUserModel>();

                    for (int i = 0; i < chunksOf30.Count; i++)
                    {
                        var dictObject = new Dictionary<string, List<string>> { { "userIdentifiers", chunksOf30[i] } };

                        response = await PostAsync("portalUsersLookup", dictObject, true, true);

                        // Chunks whose request fails are skipped without any error entry, so the
                        // combined list can be partial while still being reported as Success.
                        if (response.IsSuccessStatusCode)
                        {
                            var responseRes = await response.Content.ReadAsStringAsync();
                            var lstUsersChunk = JsonConvert.DeserializeObject<List<MultiUserModel>>(responseRes);
                            lstUsers.AddRange(lstUsersChunk);
                        }
                    }

                    // Only an empty combined list counts as failure, reported as the string 404
                    // whether every chunk failed or every chunk returned no users.
                    if (lstUsers.Count > 0)
                    {
                        dict.Add("Success", lstUsers);
                    }
                    else
                    {
                        dict.Add("error", "404");
                    }
                }
            }
            catch (Exception ex)
            {
                dict.Add("error", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Returns the pending group invitations for a user. Offline sets ErrorCode ERRCD10; HTTP
        /// and exception failures set only ErrorMessage.
        /// </summary>
        public async Task<GroupInviteListModel> GetGroupInvitations(string loggedInUserId)
        {
            GroupInviteListModel groupInviteList = new GroupInviteListModel();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    HttpResponseMessage response = new HttpResponseMessage();
                    // groupid is fixed at the string 0; only the user id varies.
                    Dictionary<string, object> request = new Dictionary<string, object>()
                    {
                        {"currentuserid", loggedInUserId},
                        {"groupid", "0"},
                    };

                    response = await PostAsync("GetEpasGroupInvitation", request, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        groupInviteList = JsonConvert.DeserializeObject<GroupInviteListModel>(await response.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        groupInviteList.ErrorMessage = response.StatusCode.ToString();
                    }
                }
                catch (Exception ex)
                {
                    groupInviteList.ErrorMessage = ex.Message;
                }
            }
            else
            {
                groupInviteList.ErrorCode = "ERRCD10";
                groupInviteList.ErrorMessage = "No internet connection.";
            }

            return groupInviteList;
        }

        /// <summary>
        /// Return portal user info
        /// </summary> 
        public async Task<PortalUserLookupResponse> GetPoratlUserInfo(string paramType, string UserId)
        {
            // Offline, this empty response is returned with neither ResponseCode nor
            // ResponseMessage set.
            PortalUserLookupResponse retVal = new PortalUserLookupResponse();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    HttpResponseMessage response = new HttpResponseMessage();

                    string parmVal = string.Empty;
                    // paramType is compared in lower case. email and any unrecognised type send
                    // UserId unchanged; uid wraps it in the directory-style identifier below, e.g.
                    // 42 becomes uid=42,ou=People,o=portal.example. A null paramType throws here
                    // and ends in the ERRCD99 branch.
                    if (paramType.ToLower().Equals("email"))
                    {
                        parmVal = UserId;
                    }
                    else if (paramType.ToLower().Equals("uid"))
                    {
                        //*Info parameter to portal should have the syntax: uid=123456789,ou=People,o=portal.example

                        parmVal = string.Format("uid={0},ou=People,o=portal.example", UserId);
                    }
                    else
                    {
                        parmVal = UserId;
                    }

                    Dictionary<string, List<string>> dictObject = new Dictionary<string, List<string>>
                    { { "userIdentifiers", new List<string>() { parmVal } } };

                    // Uses the singular portalUserLookup endpoint with a one-element list, and the
                    // reply is parsed as a single PortalUser, unlike MultiUserLookUp, which
                    // expects a list.
                    response = await PostAsync("portalUserLookup", dictObject, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        // ERRCD00 is set before parsing, so a parse failure replaces it with
                        // ERRCD99 in the catch.
                        retVal.ResponseCode = "ERRCD00";
                        var responseRes = await response.Content.ReadAsStringAsync();
                        retVal.PortalUser = JsonConvert.DeserializeObject<PortalUser>(responseRes);
                    }
                    else
                    {
                        // Any non-success status maps to ERRCD01 with no message.
                        retVal.ResponseCode = "ERRCD01";
                    }
                }
                catch (Exception ex)
                {
                    retVal.ResponseCode = "ERRCD99";
                    retVal.ResponseMessage = ex.Message;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Accepts or rejects an invitation with the action code given. Every failure is reported
        /// under errorcode: ERRCD10 when offline, otherwise a status name or exception text.
        /// </summary>
        public async Task<Dictionary<string, object>> AcceptRejectGroupInvite(string userAction, GroupInvitationModel invite)
        {
            if (IsOffline())
            {
                return new Dictionary<string, object>() { { "errorcode", "ERRCD10" } };
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();

            try
            {
                var response = new HttpResponseMessage();
                // invite.UserId is sent as currentuserid; the signed-in user is not read here.
                Dictionary<string, object> reqContent = new Dictionary<string, object>()
                {
                    {"useraction", userAction},
                    {"currentuserid", invite.UserId},
                    {"groupid", invite.GroupId}
                };

                response = await PostAsync("EPASAcceptRejectGroupInvitation", reqContent, true, true);

                if (response.IsSuccessStatusCode)
                {
                    dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    dict.Add("errorcode", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorcode", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Loads the form definition for a registration form id and returns its visible elements
        /// under elements, each with an empty Value and option list ready to be filled.
        /// </summary>
        public async Task<Dictionary<string, object>> GetProductRegistrationPageElements(string RegFormId)
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            try
            {
                string URL = AppSettingManager.Settings["MCS/assetsform/"] + RegFormId + "?apiKey=" + App.APIKey.APIKey + "&apiSecret=" + App.APIKey.APISecrete;

                HttpResponseMessage response;
                // A plain client with no Authorization header; IsApp false puts the path at
                // gatewayPath/v1/MCS/assetsform/ followed by the id. GetAsync buffers the full
                // body by default, so reading it after the client is disposed still works.
                using (HttpClient client = new HttpClient())
                {
                    response = await client.GetAsync(BuildUri("MCS/assetsform/" + RegFormId, false));
                }

                if (response.IsSuccessStatusCode)
                {
                    var responseRes = await response.Content.ReadAsStringAsync();
                    Dictionary<string, object> responseDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseRes);
                    // The response must carry an elements array; properties missing from an
                    // element cast to null. Value starts empty and OptionList starts as an empty
                    // list for GetPageElementsOptionsList results to fill.
                    List<PageElementModel> listAllPageElements = ((JArray)responseDict["elements"]).Select(x => new PageElementModel
                    {
                        Name = (string)x["name"],
                        HtmlName = (string)x["htmlName"],
                        DisplayType = (string)x["displayType"],
                        Id = (string)x["id"],
                        Value = "",
                        OptionListId = (string)x["optionListId"],
                        OptionList = new List<ElementOptionModel>()
                    }).ToList();

                    //Remove hidden elements
                    List<PageElementModel> listVisiblePageElements = new List<PageElementModel>(listAllPageElements);
                    // Removal happens on a copy while the original is enumerated, because removing
                    // from the list being iterated would throw InvalidOperationException. The
                    // match is case-sensitive: hidden and null are dropped, but Hidden would stay.
                    foreach (PageElementModel element in listAllPageElements)
                    {
                        if (element.DisplayType == "hidden" || element.DisplayType == null)
                        {
                            listVisiblePageElements.Remove(element);
                        }
                    }

                    dict.Add("elements", listVisiblePageElements);
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Fetches one option list and tags each option with its optionListId and the elementId
        /// passed in, so callers can attach options back to the element from
        /// GetProductRegistrationPageElements. Every option starts unchecked.
        /// </summary>
        public async Task<Dictionary<string, object>> GetPageElementsOptionsList(string optionListId, string elementId)
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            try
            {
                string URL = AppSettingManager.Settings["MCS/assetsoptionList/"] + optionListId +
                    "?apiKey=" + App.APIKey.APIKey + "&apiSecret=" + App.APIKey.APISecrete;

                HttpResponseMessage response;
                using (HttpClient client = new HttpClient())
                {
                    response = await client.GetAsync(BuildUri("MCS/assetsoptionList/" + optionListId, false));
                }

                if (response.IsSuccessStatusCode)
                {
                    var responseRes = await response.Content.ReadAsStringAsync();
                    Dictionary<string, object> data = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseRes);

                    List<ElementOptionModel> list = ((JArray)data["elements"]).Select(x => new ElementOptionModel
                    {
                        Type = (string)x["type"],
                        DisplayName = (string)x["displayName"],
                        Value = (string)x["value"],
                        ParentOptionListId = optionListId,
                        ParentElementId = elementId,
                        IsChecked = false
                    }).ToList();

                    dict.Add("elements", list);
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Posts the filled form as JSON, without token, under gatewayPath/v1/MCS/dataform/
        /// followed by the id. Success is reported only as Success set to true; the response body
        /// is not read.
        /// </summary>
        public async Task<Dictionary<string, string>> SubmitProductRegistration(Dictionary<string, object> payloadDict, string RegFormId)
        {
            if (IsOffline())
            {
                return ErrorOfflineString;
            }


            Dictionary<string, string> dict = new Dictionary<string, string>();

            try
            {
                string URL = "MCS/dataform/" + RegFormId;

                var response = await PostAsync(URL, payloadDict, false, false);


                if (response.IsSuccessStatusCode)
                {
                    dict.Add("Success", "true");
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }

            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Registers the signed-in user with the backend as an inactive read-only member without a
        /// group. Success returns Success set to true; failures return errorMessage.
        /// </summary>
        public async Task<Dictionary<string, string>> CreateEPASUser()
        {
            if (IsOffline())
            {
                return ErrorOfflineString;
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            try
            {
                HttpResponseMessage response = new HttpResponseMessage();
                var country = string.Empty;
                // Country is cut to three characters and uppercased, e.g. Canada gives CAN and us
                // gives US; a missing user or country leaves it empty. The dictionary below still
                // reads App.CurrentUser.EpicId without a check, so a null user ends in the catch.
                if (App.CurrentUser != null && !string.IsNullOrEmpty(App.CurrentUser.Country))
                {
                    if (App.CurrentUser.Country.Length > 3)
                    {
                        country = App.CurrentUser.Country.Substring(0, 3).ToUpper();
                    }
                    else
                    {
                        country = App.CurrentUser.Country.ToUpper();
                    }
                }
                // groupId, businessUnit and deviceId are C# nulls and serialize as JSON null.
                Dictionary<string, string> dictCreateEPASUser = new Dictionary<string, string>()
                {
                    {"userId", App.CurrentUser.EpicId},
                    {"userPrvlg", "Read Only"},
                    {"groupId", null},
                    {"businessUnit", null},
                    {"masterUser", "N"},
                    {"deviceId", null},
                    {"userCountry", country}
                };

                // Only a UserType of employee, in any case, becomes Internal; every other value
                // becomes External. A null UserType throws and is reported through the catch.
                if (App.CurrentUser.UserType.Equals("employee", StringComparison.OrdinalIgnoreCase))
                    dictCreateEPASUser.Add("userType", "Internal");
                else
                    dictCreateEPASUser.Add("userType", "External");

                // Three-letter ISO language name of the device UI culture, uppercased, e.g. an
                // English UI gives ENG.
                dictCreateEPASUser.Add("languagePreference", CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName.ToUpper());
                dictCreateEPASUser.Add("activeStatus", "N");
                response = await PostAsync("CreateEPASUser", dictCreateEPASUser, true, true);

                if (response.IsSuccessStatusCode)
                {
                    var responseRes = await response.Content.ReadAsStringAsync();
                    dict.Add("Success", "true");
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Fetches up to five new products, without token, and returns them under
        /// newProductsModelList.
        /// </summary>
        public async Task<Dictionary<string, object>> GetWhatsNewProducts()
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            try
            {
                Dictionary<string, int> dictCreateEPASUser = new Dictionary<string, int>()
                {
                    {"limit", 5 }
                };

                var response = await PostAsync("WhatsNewProducts", dictCreateEPASUser, false, false);

                if (response.IsSuccessStatusCode)
                {
                    var responseJson = await response.Content.ReadAsStringAsync();
                    Dictionary<string, object> responseDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseJson);
                    // The response nests products as newIteams then newItemsItem, with keys
                    // spelled as written here. If either level is missing, the method returns an
                    // empty dictionary with no error key. Each level is re-serialized and parsed
                    // again to turn the JSON objects into typed dictionaries.
                    if (responseDict.ContainsKey("newIteams"))
                    {
                        Dictionary<string, object> newItems = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(responseDict["newIteams"]));
                        if (newItems.ContainsKey("newItemsItem"))
                        {
                            Dictionary<string, string>[] newProductArray = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(JsonConvert.SerializeObject(newItems["newItemsItem"]));
                            List<NewProductModel> dictNewProductList = new List<NewProductModel>();
                            foreach (Dictionary<string, string> product in newProductArray)
                            {
                                NewProductModel newProductModel = new NewProductModel();
                                // Every product must carry all five keys; one missing key throws
                                // KeyNotFoundException and the whole result becomes an
                                // errorMessage, dropping products already converted.
                                newProductModel.ItemId = product["itemId"];
                                newProductModel.ItemName = product["itemName"];
                                newProductModel.ItemDescription = product["itemDescription"];
                                newProductModel.ItemUrl = product["itemUrl"];
                                newProductModel.ItemImage = product["itemImage"];
                                dictNewProductList.Add(newProductModel);
                            }
                            dict.Add("newProductsModelList", dictNewProductList);

                        }
                    }
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Returns a string rather than a dictionary: the raw response body on success, the status
        /// name or exception text on failure, NoInternetText when offline, and null when
        /// personalInfo is null while a connection is present.
        /// </summary>
        public async Task<string> UpdatePersonalInfo(PersonalInfoModel personalInfo)
        {

            string retVal = "Error";
            var response = new HttpResponseMessage();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    if (personalInfo == null)
                    {
                        return null;
                    }

                    PersonalInfoModel request = personalInfo;
                    // The model is posted as-is, with token, to portalUpdateRequest.
                    response = await PostAsync("portalUpdateRequest", request, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        retVal = (await response.Content.ReadAsStringAsync()).ToString();
                    }
                    else
                    {
                        retVal = response.StatusCode.ToString();
                    }
                }
                catch (Exception ex)
                {
                    retVal = ex.Message;
                }
            }
            else
            {
                retVal = AppResource.NoInternetText;
            }

            return retVal;
        }

        public async Task<Dictionary<string, string>> SendEmail(SendEmailModel sendEmailModel)
        {
            if (IsOffline())
            {
                return ErrorOfflineString;
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            try
            {
                HttpResponseMessage response = new HttpResponseMessage();
                // The model is mapped to the request's lower-case keys; emailsubjcet is spelled as
                // written here, and renaming it changes the JSON key sent.
                Dictionary<string, string> requestContent = new Dictionary<string, string>()
                {
                    {"emailtoid",  sendEmailModel.ReportTo},
                    {"emailfromid", sendEmailModel.ReportFrom},
                    {"emailbody", sendEmailModel.ReportBody},
                    {"emailsubjcet", sendEmailModel.ReportSubject},
                    {"emailcc", sendEmailModel.ReportCc}
                };

                // Sent without token under gatewayPath/v1; a success body must be a flat object of
                // string values.
                response = await PostAsync("EPASEmailService", requestContent, false, false);

                if (response.IsSuccessStatusCode)
                {
                    dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Asks for the hierarchy of a serial at the given type and level, and returns the server
        /// JSON as-is.
        /// </summary>
        public async Task<Dictionary<string, object>> GetChildProductSerial(string epasSerialNumber, string hierarchyType,
           string hierarchyLevelNumber)
        {
            if (IsOffline())
            {
                return ErrorOffline;
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();

            try
            {
                HttpResponseMessage response = new HttpResponseMessage();

                Dictionary<string, object> requestContent = new Dictionary<string, object>()
                {
                    {"epasSerialNumber",  epasSerialNumber},
                    {"hierarchyType",  hierarchyType},
                    {"hierarchyLevelNumber",  hierarchyLevelNumber}
                };

                response = await PostAsync("getEpasHierarchy", requestContent, true, true);

                if (response.IsSuccessStatusCode)
                {
                    dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    dict.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                dict.Add("errorMessage", ex.Message);
            }

            return dict;
        }

        /// <summary>
        /// Submits a Test Report purchase
        /// </summary> 
        public async Task<GeneralResponceObject> PostPurchaseTransaction(PurchaseTransaction purchase)
        {
            // Returns null when purchase is null and a connection is present. Otherwise
            // ResponseCode is the server's code or ERRCD00 on success, a status name on HTTP
            // failure, ERRCD11 on exception, or ERRCD10 offline.
            var response = new HttpResponseMessage();
            GeneralResponceObject retVal = new GeneralResponceObject();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    if (purchase == null)
                    {
                        return null;
                    }

                    PurchaseTransaction request = purchase;
                    response = await PostAsync("GetEPASTestReportDataTrans", request, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        retVal = JsonConvert.DeserializeObject<GeneralResponceObject>(await response.Content.ReadAsStringAsync());
                        // Blank fields in a successful response are filled with ERRCD00 and a
                        // completion message, so after success both are set.
                        if (string.IsNullOrEmpty(retVal.ResponseCode))
                        {
                            retVal.ResponseCode = "ERRCD00";
                        }

                        if (string.IsNullOrEmpty(retVal.ResponseMessage))
                        {
                            retVal.ResponseMessage = "Transaction Completed";
                        }
                        return retVal;
                    }
                    else
                    {
                        // Non-success sets only ResponseCode, to the status name; ResponseMessage
                        // stays unset.
                        retVal.ResponseCode = response.StatusCode.ToString();
                    }
                }
                catch (Exception ex)
                {
                    retVal.ResponseCode = "ERRCD11";
                    retVal.ResponseMessage = ex.Message;
                }
            }
            else
            {
                retVal.ResponseCode = "ERRCD10";
                retVal.ResponseMessage = "No internet connection.";
            }

            return retVal;
        }

        /// <summary>
        /// Exchanges App.UserToken.RefreshToken for a new token with the refresh_token grant
        /// against the same login endpoint as Login, blocking on Result. The new token is returned,
        /// not stored in App.UserToken; a null App.UserToken throws NullReferenceException.
        /// </summary>
        private PortalUserToken RefreshPortalUserToken()
        {
            var httpClient = new HttpClient();
            httpClient.BaseAddress = BuildUri("mobileLogin", true);
            var stringContent = new StringContent(string.Format("grant_type=refresh_token&refresh_token={0}&client_id={1}&client_secret={2}",
                HttpUtility.UrlEncode(App.UserToken.RefreshToken), HttpUtility.UrlEncode("YOUR_CLIENT_ID"),
                HttpUtility.UrlEncode("YOUR_CLIENT_SECRET")), Encoding.UTF8, "application/x-www-form-urlencoded");

            var response = httpClient.PostAsync(BuildUri("mobileLogin", true), stringContent).Result.Content.ReadAsStringAsync().Result;

            return JsonConvert.DeserializeObject<PortalUserToken>(response);
        }


        /// <summary>
        /// Shared POST helper used by most calls. Serializes any object to JSON, adds the bearer
        /// header when asked, and returns a response object in every case, so callers check a
        /// status rather than catch an exception.
        /// </summary>
        public async Task<HttpResponseMessage> PostAsync(string endPointName, object requestContent, bool IsTokenRequired = true, bool IsApp = true)
        {
            HttpResponseMessage response = new HttpResponseMessage();
            using (var client = new HttpClient())
            {
                try
                {


                    // The header is added only when the flag is set and Login has stored a token;
                    // otherwise the request goes out without Authorization and the server's reply
                    // decides the outcome.
                    if (IsTokenRequired && App.UserToken != null)
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(App.UserToken.TokenType, App.UserToken.AccessToken);
                    }


                    var stringContent = new StringContent(JsonConvert.SerializeObject(requestContent), Encoding.UTF8, "application/json");
                    response = await client.PostAsync(BuildUri(endPointName, IsApp), stringContent);


                }
                catch (Exception ex)
                {
                    // Any exception becomes a blank response with status ServiceUnavailable and
                    // the exception itself is dropped, so callers report ServiceUnavailable
                    // whatever the cause, including DNS failures, timeouts or serialization
                    // errors.
                    response.StatusCode = HttpStatusCode.ServiceUnavailable;

                }
            }

            return response;
        }

        /// <summary>
        /// GET counterpart of PostAsync with the same error handling. IncludHdr adds the X-App-ID
        /// header with value GPAS, and IsEnovia routes the endpoint through BuildEnoviaUri instead
        /// of the gateway path.
        /// </summary>
        public async Task<HttpResponseMessage> GetAsync(string endPointName, bool IsTokenRequired = true, bool IsApp = true, bool IncludHdr = false, bool IsEnovia = false)
        {
            HttpResponseMessage response = new HttpResponseMessage();
            using (var client = new HttpClient())
            {
                try
                {


                    if (IsTokenRequired && App.UserToken != null)
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(App.UserToken.TokenType, App.UserToken.AccessToken);
                    }

                    if (IncludHdr)
                    {
                        client.DefaultRequestHeaders.Add("X-App-ID", "GPAS");
                    }

                    response = await client.GetAsync(BuildUri(endPointName, IsApp, IsEnovia));


                }
                catch (Exception ex)
                {
                    response.StatusCode = HttpStatusCode.ServiceUnavailable;

                }
            }

            return response;
        }
        /// <summary>
        /// Same header and body handling as PostAsync, but without a try/catch, so network
        /// exceptions reach the caller.
        /// </summary>
        public async Task<HttpResponseMessage> PutAsync(string endPointName, object requestContent, bool IsTokenRequired = true, bool IsApp = true)
        {
            HttpResponseMessage response = new HttpResponseMessage();
            using (var client = new HttpClient())
            {
                if (IsTokenRequired && App.UserToken != null)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(App.UserToken.TokenType, App.UserToken.AccessToken);
                }

                var stringContent = new StringContent(JsonConvert.SerializeObject(requestContent), Encoding.UTF8, "application/json");
                response = await client.PutAsync(BuildUri(endPointName, IsApp), stringContent);
            }
            return response;
        }

        /// <summary>
        /// HttpClient.DeleteAsync takes no body, so a DELETE request message carrying JSON content
        /// is built by hand and sent with SendAsync. Like PutAsync, it lets exceptions propagate.
        /// </summary>
        public async Task<HttpResponseMessage> DeleteAsync(string endPointName, object requestContent, bool IsTokenRequired = true, bool IsApp = true)
        {
            HttpResponseMessage response = new HttpResponseMessage();
            using (var client = new HttpClient())
            {
                if (IsTokenRequired && App.UserToken != null)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(App.UserToken.TokenType, App.UserToken.AccessToken);
                }


                var body = JsonConvert.SerializeObject(requestContent);

                var request = new HttpRequestMessage
                {
                    Content = new StringContent(body, Encoding.UTF8, "application/json"),
                    Method = HttpMethod.Delete,
                    RequestUri = BuildUri(endPointName, IsApp),
                };


                response = await client.SendAsync(request);
            }
            return response;
        }


        /// <summary>
        /// Any NetworkAccess value other than Internet, such as ConstrainedInternet, Local, None or
        /// Unknown, counts as offline.
        /// </summary>
        public bool IsOffline()
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Posts a BoM relation with the signed-in user's id. No offline check; both HTTP and
        /// exception failures use errorCode ERRCD01, with errorMessage holding the status name or
        /// exception text.
        /// </summary>
        public async Task<Dictionary<string, string>> AddComponentToBoM(BoMRelations boMComponent)
        {
            Dictionary<string, string> retVal = new Dictionary<string, string>();
            var response = new HttpResponseMessage();

            try
            {
                // A null EpicId becomes an empty string; a null App.CurrentUser throws and is
                // reported through the catch.
                boMComponent.UserId = App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : string.Empty;
                response = await PostAsync("UpdateEPASParents", boMComponent, true, true);

                if (response.IsSuccessStatusCode)
                {
                    retVal = JsonConvert.DeserializeObject<Dictionary<string, string>>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    retVal.Add("errorCode", "ERRCD01");
                    retVal.Add("errorMessage", response.StatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                retVal.Add("errorCode", "ERRCD01");
                retVal.Add("errorMessage", ex.Message);
            }

            return retVal;
        }


        /// <summary>
        /// Gets product details based on UIN or serial number
        /// </summary>
        /// <returns>The serial info.</returns>
        /// <param name="request">Serial info request.</param>
        public async Task<SerialInfoResponseModel> QuerySerialInfo(SerialInfoRequestModel request)
        {
            // Returned on every failure path, with ErrorCode holding a status name, exception
            // text, or ERRCD10 when offline.
            SerialInfoResponseModel serialInfo = new SerialInfoResponseModel();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    HttpResponseMessage response = new HttpResponseMessage();
                    // The request's UserId is replaced only when a signed-in user with an EpicId
                    // exists; otherwise the caller's value is kept. The caller's model is changed
                    // in place.
                    if (App.CurrentUser != null && !string.IsNullOrEmpty(App.CurrentUser.EpicId))
                    {
                        request.UserId = App.CurrentUser.EpicId;
                    }

                    // Default arguments apply: token required and app path, giving
                    // gatewayPath/v1/app/SerialInfo.
                    response = await PostAsync("SerialInfo", request);

                    if (response.IsSuccessStatusCode)
                    {
                        serialInfo = JsonConvert.DeserializeObject<SerialInfoResponseModel>(await response.Content.ReadAsStringAsync());
                        return serialInfo;
                    }
                    else
                    {
                        serialInfo.ErrorCode = response.StatusCode.ToString();
                        serialInfo.ErrorMessage = response.StatusCode.ToString();
                    }
                }
                catch (Exception ex)
                {
                    serialInfo.ErrorCode = ex.Message;
                }
            }
            else
            {
                serialInfo.ErrorCode = "ERRCD10";
                serialInfo.ErrorMessage = "No internet connection.";
            }


            return serialInfo;
        }
        /// <summary>
        /// Get list of test name avaialble for given product serial number.
        /// </summary>
        /// <param name="request">Test report name request.</param>
        public async Task<TestNameListModel> GetTestReportNames(TestReportNameRequestModel request)
        {
            TestNameListModel testNameList = new TestNameListModel();

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    HttpResponseMessage response = new HttpResponseMessage();

                    // The model's fields are renamed to the request's lower-case keys;
                    // request.UserId is sent as given, not taken from App.CurrentUser.
                    Dictionary<string, object> requestContent = new Dictionary<string, object>()
                                {
                                    {"serialnum",  request.ProductSerialNum},
                                    {"catalognum",  request.ProductCatalogNum},
                                    {"userid",  request.UserId}
                                };

                    response = await PostAsync("TestReportNames", requestContent, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        testNameList =
                            JsonConvert.DeserializeObject<TestNameListModel>(await response.Content.ReadAsStringAsync());

                        return testNameList;
                    }
                    else
                    {
                        testNameList.ErrorMessage = response.StatusCode.ToString();
                    }
                }
                catch (Exception ex)
                {
                    testNameList.ErrorMessage = ex.Message;
                }
            }
            else
            {
                testNameList.ErrorCode = "ERRCD10";
                testNameList.ErrorMessage = "No internet connection.";
            }

            return testNameList;
        }

        /// <summary>
        /// Gets the EPAS test result.
        /// </summary>
        /// <returns>The EPAS test result.</returns>
        /// <param name="request">Test data request.</param>
        public async Task<TestDataListModel> GetEPASTestResult(TestDataRequestModel request)
        {
            TestDataListModel testResults = new TestDataListModel();

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    HttpResponseMessage response = new HttpResponseMessage();
                    // cost and tokentype pass the caller's ReportCost and TokenType unchanged.
                    Dictionary<string, object> requestContent = new Dictionary<string, object>()
                    {
                        {"epasSerialNumber",  request.SerialNumber},
                        {"userId",  request.UserId},
                        {"catalognumber",  request.CatalogNumber},
                        {"reportid",  request.ReportId},
                        {"cost",  request.ReportCost},
                        {"tokentype",  request.TokenType }
                    };

                    response = await PostAsync("GetEPASTestResult", requestContent, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        // Success bodies go through GetTestDataListModel, which merges every
                        // result key into one list and sets ErrorCode.
                        testResults = GetTestDataListModel(await response.Content.ReadAsStringAsync());
                        return testResults;
                    }
                    else
                    {
                        testResults.ErrorCode = response.StatusCode.ToString();
                        testResults.ErrorMessage = response.StatusCode.ToString();
                        return testResults;
                    }

                }
                catch (Exception ex)
                {
                    testResults.ErrorCode = "ERRCD11";
                    testResults.ErrorMessage = ex.Message;
                    return testResults;
                }
            }
            else
            {
                testResults.ErrorCode = "ERRCD10";
                testResults.ErrorMessage = "No internet connection.";
            }

            return testResults;
        }

        /// <summary>
        /// Gets the test report data.
        /// </summary>
        /// <returns>The test report data.</returns>
        /// <param name="purchase">Purchase.</param>
        public async Task<TestDataListModel> GetTestReportData(PurchaseTransaction purchase)
        {
            // Posts to the same endpoint as PostPurchaseTransaction, but parses the reply as test
            // data through GetTestDataListModel instead of as a transaction result.
            var response = new HttpResponseMessage();
            TestDataListModel testResults = new TestDataListModel();

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    // A null purchase returns null only when online; offline the ERRCD10 model is
                    // returned instead.
                    if (purchase == null)
                    {
                        return null;
                    }

                    PurchaseTransaction request = purchase;
                    response = await PostAsync("GetEPASTestReportDataTrans", request, true, true);

                    if (response.IsSuccessStatusCode)
                    {
                        testResults = GetTestDataListModel(await response.Content.ReadAsStringAsync());
                        return testResults;
                    }
                    else
                    {
                        testResults.ErrorCode = response.StatusCode.ToString();
                        testResults.ErrorMessage = response.StatusCode.ToString();
                        return testResults;
                    }

                }
                catch (Exception ex)
                {
                    testResults.ErrorCode = "ERRCD11";
                    testResults.ErrorMessage = ex.Message;
                    return testResults;
                }
            }
            else
            {
                testResults.ErrorCode = "ERRCD10";
                testResults.ErrorMessage = "No internet connection.";
            }

            return testResults;
        }

        /// <summary>
        /// Turns a test-result response into one TestDataListModel. It does not throw: each failure
        /// is logged to the console and the partly filled model is returned.
        /// </summary>
        private TestDataListModel GetTestDataListModel(string content)
        {
            TestDataListModel listTestData = new TestDataListModel();
            try
            {
                listTestData.TestResults = new List<TestDataModel>();

                // If content is the JSON literal null, jsonDict is null and the ContainsKey call
                // below throws, ending in the outer catch with an empty list and no ErrorCode.
                Dictionary<string, object> jsonDict =
               JsonConvert.DeserializeObject<Dictionary<string, object>>(content);

                List<TestNameDescModel> testDescList = null;

                // The optional TestNameDescList maps test names to display descriptions. If it is
                // absent, null or not convertible, testDescList stays null and raw instruction
                // names are used.
                if (jsonDict.ContainsKey("TestNameDescList"))
                {
                    if (jsonDict["TestNameDescList"] != null)
                    {
                        try
                        {
                            testDescList = ((JArray)jsonDict["TestNameDescList"]).ToObject<List<TestNameDescModel>>();
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex.Message);
                        }
                    }
                }

                if (jsonDict != null)
                {
                    // Each key from TestResultOutputs that is present and non-null is parsed as an
                    // array of string dictionaries; a key whose value fails to parse is logged and
                    // skipped while the remaining keys are still read.
                    foreach (var testResultRoute in TestResultOutputs)
                    {

                        if (jsonDict.ContainsKey(testResultRoute))
                        {
                            if (jsonDict[testResultRoute] != null)
                            {
                                try
                                {

                                    var test = jsonDict[testResultRoute];
                                    if (test != null)
                                    {
                                        // ToString on the stored JSON token yields its JSON text,
                                        // which is parsed again into typed dictionaries.
                                        Dictionary<string, string>[] dictArray = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(test.ToString());
                                        foreach (var dict in dictArray)
                                        {

                                            var item = new Dictionary<string, string>(dict);
                                            // Rows without an ErrorCode key are test results. A
                                            // row with one sets the list-level ErrorCode and
                                            // ErrorMessage instead, and a later error row
                                            // overwrites an earlier one.
                                            if (!item.ContainsKey("ErrorCode"))
                                            {
                                                try
                                                {
                                                    TestDataModel testData = new TestDataModel();
                                                    // The display name is the description whose TestName
                                                    // matches InstructionName ignoring case, e.g.
                                                    // InstructionName VOLT with an entry volt described
                                                    // as Voltage check gives Voltage check; with no
                                                    // match the raw InstructionName is kept.
                                                    var testNameDescMdl = testDescList == null ? null : testDescList.FirstOrDefault(x => x.TestName.Equals(item["InstructionName"], StringComparison.OrdinalIgnoreCase));
                                                    testData.TestName = testNameDescMdl != null ? testNameDescMdl.TestDesc : item["InstructionName"];
                                                    testData.Units = item["Units"];
                                                    testData.UpperLimit = item["UpperLimit"];
                                                    testData.LowerLimit = item["LowerLimit"];
                                                    testData.Results = item["Results"];
                                                    testData.Status = item["Status"];
                                                    // TestSeqNum is a single list-level value
                                                    // overwritten by every row, so it ends up holding
                                                    // the last added row's TestSequenceName.
                                                    listTestData.TestSeqNum = item["TestSequenceName"];

                                                    listTestData.TestResults.Add(testData);
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A row missing any required key is logged and
                                                    // skipped; rows before and after it are still added.
                                                    System.Console.WriteLine(ex.Message);
                                                }
                                            }
                                            else
                                            {
                                                listTestData.ErrorCode = item["ErrorCode"];
                                                listTestData.ErrorMessage = item["ErrorMessage"];
                                            }
                                        }
                                        // After a key's rows are read, an unset ErrorCode becomes
                                        // ERRCD00, so here ERRCD00 marks a response that had
                                        // result rows and no error row.
                                        if (string.IsNullOrEmpty(listTestData.ErrorCode))
                                        {
                                            listTestData.ErrorCode = "ERRCD00";
                                        }
                                    }
                                    else
                                    {
                                        listTestData.ErrorCode = "ERRCD00";
                                        listTestData.ErrorMessage = "No data found";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    System.Console.WriteLine(ex.Message);
                                }
                            }
                        }

                    }
                }
                else
                {
                    listTestData.ErrorCode = "ERRCD00";
                    listTestData.ErrorMessage = "No data found";
                }

                // When no result key was found, the list is empty and ERRCD00 comes with No data
                // found, so ERRCD00 alone does not mean results exist; callers need TestResults or
                // ErrorMessage to tell the cases apart.
                if (string.IsNullOrEmpty(listTestData.ErrorCode))
                {
                    listTestData.ErrorCode = "ERRCD00";
                    listTestData.ErrorMessage = "No data found";
                }

                return listTestData;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return listTestData;
            }


        }

        /// <summary>
        /// Builds every gateway URI from AppSettingManager.Settings plus the API key pair on
        /// App.APIKey; IsEnovia hands the endpoint to BuildEnoviaUri instead.
        /// </summary>
        public Uri BuildUri(string endpoint, bool IsApp=true, bool IsEnovia = false)
        {
            if (IsEnovia)
            {
                return BuildEnoviaUri(endpoint);
            }

            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Host = AppSettingManager.Settings["Host"];
            // Port must be a numeric setting; int.Parse throws FormatException otherwise.
            uriBuilder.Port = int.Parse(AppSettingManager.Settings["Port"]);
            string version = AppSettingManager.Settings["GatewayPath"];
            string appendString = "/v1";
            if (IsApp)
            {
                appendString = appendString + "/app";
            }
            uriBuilder.Scheme = AppSettingManager.Settings["Scheme"];
            // For endpoint "SerialInfo" and GatewayPath "gpas", the path is "gpas/v1/app/SerialInfo"
            // when IsApp is true and "gpas/v1/SerialInfo" when it is false.
            uriBuilder.Path = string.Format("{0}{1}/{2}", version, appendString, endpoint);
            // Every gateway request carries the API key and secret as query parameters, replacing
            // any query part set before.
            uriBuilder.Query = string.Format("apiKey={0}&apiSecret={1}", App.APIKey.APIKey, App.APIKey.APISecrete);
            return uriBuilder.Uri;
        }

        /// <summary>
        /// Builds a URI on the same host, port and scheme, but from a caller-supplied path and
        /// query, with no gateway path and no API key pair.
        /// </summary>
        public Uri BuildEnoviaUri(string endpoint)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Host = AppSettingManager.Settings["Host"];
            uriBuilder.Port = int.Parse(AppSettingManager.Settings["Port"]);
            string version = "v1";
            // An @ in the endpoint is replaced by the version segment, and the first ? splits path
            // from query: @/items?id=1 gives path v1/items and query id=1. An endpoint without ?
            // yields one part, so reading EnoviaUrl[1] throws IndexOutOfRangeException; text after
            // a second ? is dropped.
            endpoint = endpoint.Replace("@", version);
            string[] EnoviaUrl = endpoint.Split('?');
            uriBuilder.Scheme = AppSettingManager.Settings["Scheme"];
            uriBuilder.Path = string.Format("{0}", EnoviaUrl[0]);
            uriBuilder.Query = EnoviaUrl[1];
            return uriBuilder.Uri;
        }

    }
}
