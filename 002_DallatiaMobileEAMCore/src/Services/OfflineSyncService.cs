/*
 * Replays changes that were queued while offline. SyncData reads every stored OfflineSyncModel
 * from App.Database and routes each one by its WebService name to the matching WebServices update
 * call. The stored row is deleted only when the server answers with ERRCD00.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Services
{
	public static class OfflineSyncService
	{
        /// <summary>
        /// One shared instance serves every replayed call.
        /// </summary>
        public static WebServices webServices = new WebServices();
        /// <summary>
        /// Being async void, this cannot be awaited by its caller; the rows are still sent one at a
        /// time in list order.
        /// </summary>
        public async static void SyncData()
        {
            List<OfflineSyncModel> offlineDataList = App.Database.GetOfflineData();
            foreach(var OfflineData in offlineDataList)
            {
                // Rows whose WebService is neither product nor project match no case and stay
                // stored.
                switch(OfflineData.WebService)
                {
                    case "product":
                        var prodData = JsonConvert.DeserializeObject<ProductModel>(OfflineData.DataJson);
                        prodData.userAction = OfflineData.Action;
                        var response = await webServices.UpdateEpasLibraryData(prodData);
                        // Product replies are checked under errormessage and project replies under
                        // errorCode; any other result leaves the row for the next sync.
                        if (response.ContainsKey("errormessage") && response["errormessage"].ToString() == "ERRCD00")
                           await App.Database.DeleteOfflineData(OfflineData);
                        break;

                    case "project":
                        var projectData = JsonConvert.DeserializeObject<ProjectModel>(OfflineData.DataJson);
                        var response1 = await webServices.UpdateEpasProjects(projectData, OfflineData.Action);
                        if (response1.ContainsKey("errorCode") && response1["errorCode"].ToString() == "ERRCD00")
                            await App.Database.DeleteOfflineData(OfflineData);
                        break;
                }
            }

        }

    }
}
