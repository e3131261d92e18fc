namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// One test report that can be bought for a product. IsPurchased is "1" when bought;
    /// IsSample, IsLocalTransaction, AppStoreProductID and DisplayPrice are filled on the device.
    /// </summary>
    public class TestNameModel
    {
        #region Properties

        public string ReportId { get; set; }

        public string ReportName { get; set; }

        public string ReportDesc { get; set; }

        public string IAPCost { get; set; }

        public string TokenCost { get; set; }

        public string IsPurchased { get; set; }

        public string ProductSerialNum { get; set; }

        public bool IsSample { get; set; }

        public bool IsLocalTransaction { get; set; }

        public string AppStoreProductID { get; set; }

        public string DisplayPrice { get; set; }

        #endregion
    }
}
