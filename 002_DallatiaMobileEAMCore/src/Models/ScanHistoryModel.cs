/*
 * Describes one scan history entry with titles, links, serial and catalog numbers. Date and
 * IsAssembly are strings that callers have to parse; IsScanComplete is the only bool.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ScanHistoryModel
    {
        #region Properties
        public string Title { get; set; }
        public string UserId { get; set; }
        public string SubTitle { get; set; }
        public string Url { get; set; }
        public string SerialNo { get; set; }
        public string CatalogNo { get; set; }
        public string Date { get; set; }
        public bool IsScanComplete { get; set; }
        public string IsAssembly { get; set; }
        public string AlternateUrl { get; set; }
        #endregion
    }
}
