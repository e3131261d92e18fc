/*
 * One product item with id, name, description, URL, image and last-modified details, all held as
 * strings.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class NewProductModel
    {
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemDescription { get; set; }
        public string ItemUrl { get; set; }
        public string ItemImage { get; set; }
        public string LastModifiedDate { get; set; }
        public string lastModifiedBy { get; set; }
    }
}
