namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// The product whose test reports are listed; WebServices sends its serial, catalogue number
    /// and user id.
    /// </summary>
    public class TestReportNameRequestModel
    {
        public string ProductName { get; set; }
        public string ProductSerialNum { get; set; }
        public string ProductCatalogNum { get; set; }
        public string UserId { get; set; }
    }
}
