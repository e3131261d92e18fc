/*
 * Collects an issue report for one product: event id, serial number, authentication code, catalog
 * number, contact email and free-text comments, all as strings.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ReportIssueModel
    {
        #region Property
        public string eventId { get; set; }
        public string serialNumber { get; set; }
        public string authenticationCode { get; set; }
        public string catalogNumber { get; set; }
        public string contactEmail { get; set; }
        public string comments { get; set; }
    }
    #endregion
}
