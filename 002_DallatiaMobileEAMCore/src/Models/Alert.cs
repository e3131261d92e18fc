/*
 * Plain property bag for an alert pop-up: header and icon, code with type and subtype, title and
 * two text lines, OK and cancel labels, and a close-button flag. It raises no change
 * notifications.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class Alert
    {
        public string PopUpHeader { get; set; }

        public string PopUpIcon { get; set; }

        public string Code { get; set; }

        public string Type { get; set; }

        public string Subtype { get; set; }

        public string Title { get; set; }
        public string PrimaryText { get; set; }

        public string SecodaryText { get; set; }

        public string OKText { get; set; }

        public string CancelText { get; set; }

        public bool ShowCloseButton { get; set; }
    }
}
