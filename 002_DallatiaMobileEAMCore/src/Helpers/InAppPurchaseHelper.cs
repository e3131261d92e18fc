/*
 * Runs in-app purchases through the billing plugin and keeps a local record of each one in
 * App.Database so it can be reported to the server later. PurchaseItem saves the record as
 * Initiated and asks the store, then moves the record to ServerPending and posts it through
 * CompleteServerTransactionAsync. That method marks the record ServerCompleted when the server
 * answers with a known code. App.IsSyncPending stays true while a purchase is unconfirmed, and
 * PurgeLocalPurchaseTransactions later retries pending records and deletes finished and cancelled
 * ones. The store-facing methods connect to billing first and disconnect in a finally block.
 */
using System;
using System.Collections.Generic;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public class InAppPurchaseHelper
    {
        public InAppPurchaseHelper()
        {

        }
        /// <summary>
        /// To get price for respective item from IOS & ANDROID Store
        /// </summary>
        /// <returns></returns>
        public static async System.Threading.Tasks.Task<IEnumerable<InAppBillingProduct>> GetPricesFromAppStore(List<string> ProductIDs)
        {
            // Null means no store connection or any billing failure; the finally block disconnects
            // even on the early return.
            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                    return null;
                return await billing.GetProductInfoAsync(ItemType.InAppPurchase, ProductIDs.ToArray());
            }
            catch (InAppBillingPurchaseException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                await billing.DisconnectAsync();
            }
            return null;
        }
        /// <summary>
        /// To process ( Intiate ) transactions .
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="currentPurchase"></param>
        /// <returns></returns>
        static string payload = "com.dallatia.assetmanagerreports";
        public static async System.Threading.Tasks.Task<bool> PurchaseItem(string productId, PurchaseTransaction currentPurchase)
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                    return false;

                // Saving before the store call means a purchase interrupted mid-flow still leaves
                // a local record, and IsSyncPending flags it until the server confirms.
                currentPurchase.Status = PurchaseStatus.Initiated;
                await App.Database.SavePurchase(currentPurchase);
                App.IsSyncPending = true;

                var purchase = await billing.PurchaseAsync(productId, ItemType.InAppPurchase, payload);

                if (purchase != null)
                {
                    // Only Purchased or Restored advance the record; any other state falls through
                    // to return false with the record still Initiated.
                    if (purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.Restored)
                    {
                        await App.Database.UpdatePurchaseStatus(currentPurchase, PurchaseStatus.Initiated, PurchaseStatus.ServerPending);

                        // A failed server post still returns true to the caller because the store
                        // purchase went through; the record stays ServerPending and IsSyncPending
                        // stays true for a later purge.
                        if (await CompleteServerTransactionAsync(currentPurchase))
                        {
                            App.IsSyncPending = false;
                        }
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            return true;
                        }
                        else
                        {
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                // On Android the purchase is consumed so the same product can be
                                // bought again; iOS returns without this step.
                                await CrossInAppBilling.Current.ConsumePurchaseAsync(purchase.ProductId, purchase.PurchaseToken);
                            }
                            return true;
                        }
                    }
                }
                else
                {
                    await App.Database.UpdatePurchaseStatus(currentPurchase, PurchaseStatus.Initiated, PurchaseStatus.Cancelled);
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                // Every billing error cancels the local record; on Android an AlreadyOwned error
                // consumes the owned item and, if that returns a purchase, retries the whole
                // purchase recursively with the same record.
                await App.Database.UpdatePurchaseStatus(currentPurchase, PurchaseStatus.Initiated, PurchaseStatus.Cancelled);
                if (Device.RuntimePlatform == Device.Android)
                {
                    if (purchaseEx.PurchaseError == PurchaseError.AlreadyOwned)
                    {
                        var purchase = await CrossInAppBilling.Current.ConsumePurchaseAsync(productId, ItemType.InAppPurchase, payload);
                        if (purchase != null)
                        {
                            return await PurchaseItem(productId, currentPurchase);
                        }
                    }
                }
            }
            catch (Exception)
            {
                await App.Database.UpdatePurchaseStatus(currentPurchase, PurchaseStatus.Initiated, PurchaseStatus.Cancelled);
                return false;
            }
            finally
            {
                await billing.DisconnectAsync();
            }
            return false;
        }
        /// <summary>
        /// To progress pending transactions
        /// </summary>
        /// <param name="purchase"></param>
        /// <returns></returns>
        private static async System.Threading.Tasks.Task<bool> CompleteServerTransactionAsync(PurchaseTransaction purchase)
        {
            bool retVal = false;
            try
            {
                WebServices ws = new WebServices();
                var response = await ws.PostPurchaseTransaction(purchase);
                // Both the success and the error code count as a finished server transaction; any
                // other code or an exception returns false and leaves the record ServerPending.
                if (response.ResponseCode.Equals(ResponseCodes.Success.Value) || response.ResponseCode.Equals(ResponseCodes.Error.Value))
                {
                    // These literals match PurchaseStatus.ServerPending and
                    // PurchaseStatus.ServerCompleted.
                    await App.Database.UpdatePurchaseStatus(purchase, "ServerPending", "ServerCompleted");
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" CompleteServerTransaction :  " + ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// To Purge accumulated purchase items and make sure its synced with back-end
        /// </summary>
        /// <returns></returns>
        public static async System.Threading.Tasks.Task<bool> PurgeLocalPurchaseTransactions()
        {
            // Without internet nothing is touched and IsSyncPending keeps its current value.
            if (Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                App.IsSyncInProgress = true;
                bool SyncFailed = false;
                var pendingPurchases = App.Database.GetAllPendingPurchases();
                foreach (var purchase in pendingPurchases)
                {
                    // A failed record does not stop the loop; one failure is enough to leave
                    // IsSyncPending true afterwards.
                    if (!await CompleteServerTransactionAsync(purchase))
                    {
                        SyncFailed = true;
                    }
                }
                // Deleting runs after the loop, so records just moved to ServerCompleted are
                // removed in the same pass; records still pending stay for the next call.
                await App.Database.DeletePurchaseByStatus(PurchaseStatus.Cancelled);
                await App.Database.DeletePurchaseByStatus(PurchaseStatus.ServerCompleted);
                App.IsSyncPending = SyncFailed;
                App.IsSyncInProgress = false;
            }
            // The result is false on every path; callers read the outcome from App.IsSyncPending.
            return false;
        }
    }
}
