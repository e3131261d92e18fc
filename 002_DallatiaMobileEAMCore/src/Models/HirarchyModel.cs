/*
 * Pairs a catalog number with a serial number, both plain strings.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class HirarchyModel
    {
        public string CatalogNum { get; set; }
        public string SerialNum { get; set; }
    }
}
