/*
 * Groups the order number, document id, file id, file name and serial number that identify one
 * document to fetch.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManufacturDocumentRequestModel
    {
        public string OrderNumber { get; set; }
        public string ViewableDocumentId { get; set; }
        public string ViewableFileId { get; set; }
        public string viewableFileName { get; set; }
        public string SerialNumber { get; set; }
    }
}
