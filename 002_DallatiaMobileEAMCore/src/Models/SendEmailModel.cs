/*
 * Groups the recipient, body, sender, subject and copy fields of one email as plain strings with
 * no defaults.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class SendEmailModel
    {
        #region Properties
        public string ReportTo { get; set; }
        public string ReportBody { get; set; }
        public string ReportFrom { get; set; }
        public string ReportSubject { get; set; }
        public string ReportCc { get; set; }
        #endregion
    }
}
