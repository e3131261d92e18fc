/*
 * Fetches order document data through the inherited GetAsync and always returns a response model
 * rather than throwing, so callers branch on ResponseCode. Both methods follow the same sequence:
 * an offline check that returns ERRCD10 without any request, then one GET whose JSON body is
 * deserialized on success and marked ERRCD00, a non-success status marked ERRCD01 with the generic
 * resource message, and a caught exception marked ERRCD01. The list call and the PDF call share no
 * state, and neither needs to run before the other.
 */
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Helpers;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System;
using System.Net;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Dallatia.Mobile.EAM.Core.Services
{
    public class EnoviaServices : WebServices
    {
        public async Task<ManufacturDocumentListModel> GetEnoviaDocuments(ManufacturDocumentRequestModel request)
        {
            ManufacturDocumentListModel EnoviaDocumentList = new ManufacturDocumentListModel();
            // Only full Internet access counts as online, so ConstrainedInternet or Local access
            // also takes the ERRCD10 path.
            if (Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                EnoviaDocumentList.ResponseCode = "ERRCD10";
                EnoviaDocumentList.ResponseMessage = "No internet connection.";
                return EnoviaDocumentList;
            }
            try
            {
                HttpResponseMessage response = new HttpResponseMessage();
                // Replace applies only to the query literal, so only "#" is filled; for order
                // 12345 the path becomes
                // "order-documents/enovia/@/documents?order-number=12345&type=viewablePDF&lang=en&revision=LastRevision",
                // with "@" passed to GetAsync as written.
                response = await GetAsync("order-documents/enovia/@" + "/documents?order-number=#&type=viewablePDF&lang=en&revision=LastRevision".Replace("#", request.OrderNumber), true, true, true, true);
                if (response.IsSuccessStatusCode)
                {
                    string responseString = await response.Content.ReadAsStringAsync();
                    // A body of the literal text "null" is skipped, which leaves the empty model
                    // in place instead of deserializing it.
                    if (responseString != null && responseString != "null")
                    {
                        // The ?? fallback keeps the pre-built instance when deserialization yields
                        // null, so the code and message assignments below always have an object to
                        // write to.
                        EnoviaDocumentList = Newtonsoft.Json.JsonConvert.DeserializeObject<ManufacturDocumentListModel>(responseString) ?? EnoviaDocumentList;
                    }
                    EnoviaDocumentList.ResponseCode = "ERRCD00";
                    EnoviaDocumentList.ResponseMessage = "SUCCESS";
                    return EnoviaDocumentList;
                }
                else
                {
                    EnoviaDocumentList.ResponseCode = "ERRCD01";
                    EnoviaDocumentList.ResponseMessage = AppResource.GenericError;
                    return EnoviaDocumentList;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are reported with the ERRCD01 error code; ResponseMessage
                // carries the exception text.
                EnoviaDocumentList.ResponseCode = "ERRCD01";
                EnoviaDocumentList.ResponseMessage = ex.Message;
                return EnoviaDocumentList;
            }
        }

        public async Task<EnoviaDocument> GetEnoviaPDFDocument(ManufacturDocumentRequestModel request)
        {
            EnoviaDocument EnoviaDocument = new EnoviaDocument();
            if (Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                EnoviaDocument.ResponseCode = "ERRCD10";
                EnoviaDocument.ResponseMessage = "No internet connection.";
                return EnoviaDocument;
            }
            try
            {
                HttpResponseMessage response = new HttpResponseMessage();
                // Document id, file id, file name and serial number are concatenated into the path
                // and query in that order; for ids 7 and 9 the path starts
                // "order-documents/enovia/@/documents/7/files/9?file-name=".
                response = await GetAsync("order-documents/enovia/@/documents/" + request.ViewableDocumentId + "/files/" + request.ViewableFileId +"?file-name="+ request.viewableFileName+ "&serial-num=" + request.SerialNumber, true, true, true, true);
                if (response.IsSuccessStatusCode)
                {
                    string responseString = await response.Content.ReadAsStringAsync();
                    if (responseString != null && responseString != "null")
                    {
                        // The same null fallback as in GetEnoviaDocuments keeps EnoviaDocument
                        // non-null before ResponseCode is set.
                        EnoviaDocument = Newtonsoft.Json.JsonConvert.DeserializeObject<EnoviaDocument>(responseString) ?? EnoviaDocument;
                    }
                    EnoviaDocument.ResponseCode = "ERRCD00";
                    EnoviaDocument.ResponseMessage = "SUCCESS";
                    return EnoviaDocument;
                }
                else
                {
                    EnoviaDocument.ResponseCode = "ERRCD01";
                    EnoviaDocument.ResponseMessage = AppResource.GenericError;
                    return EnoviaDocument;
                }
               
            }
            catch (Exception ex)
            {
                // As in GetEnoviaDocuments, a thrown exception returns ERRCD01 with the exception
                // message.
                EnoviaDocument.ResponseCode = "ERRCD01";
                EnoviaDocument.ResponseMessage = ex.Message;
                return EnoviaDocument;
            }
        }

        
       
    }
}
