// Stand-in for Plugin.InAppBilling (v2 API shape): the app store. It answers unpaid: it connects,
// knows no product, sells nothing (PurchaseAsync gives no purchase, read by the app as cancelled)
// and consumes nothing. Only a test's own call may set another answer (Products, PurchaseAnswer).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingImplementation();
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        // Test-only: the products the store lists. The app's start never fills it.
        public List<InAppBillingProduct> Products { get; } = new List<InAppBillingProduct>();

        // Test-only: the purchase the store hands back. Null (the default) means nothing was bought.
        public InAppBillingPurchase PurchaseAnswer { get; set; }

        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase)
        {
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            return Task.CompletedTask;
        }

        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            var found = new List<InAppBillingProduct>();
            foreach (var product in Products)
            {
                if (Array.IndexOf(productIds, product.ProductId) >= 0)
                {
                    found.Add(product);
                }
            }
            return Task.FromResult<IEnumerable<InAppBillingProduct>>(found);
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
        {
            return Task.FromResult(PurchaseAnswer);
        }

        public Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken)
        {
            return Task.FromResult<InAppBillingPurchase>(null);
        }

        public Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, ItemType itemType, string payload)
        {
            return Task.FromResult<InAppBillingPurchase>(null);
        }
    }
}

namespace Plugin.InAppBilling.Abstractions
{
    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase);

        Task DisconnectAsync();

        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);

        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload);

        Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken);

        Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, ItemType itemType, string payload);
    }

    public enum ItemType
    {
        InAppPurchase
    }

    public enum PurchaseState
    {
        Purchased,
        Restored
    }

    public enum PurchaseError
    {
        AlreadyOwned
    }

    public class InAppBillingProduct
    {
        public string ProductId { get; set; }

        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }

        public string PurchaseToken { get; set; }

        public PurchaseState State { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error, string message = null) : base(message)
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }
}
