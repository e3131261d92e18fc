/*
 * Holds one document's name, URL, integer progress, download status text and language; all plain
 * settable properties.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class DocumentModel
    {
        public string DocumentName { get; set; }
        public string Url { get; set; }
        public int Progress { get; set; }
        public string DownaloadStatus { get; set; }
        public string Language { get; set; }
    }
}
