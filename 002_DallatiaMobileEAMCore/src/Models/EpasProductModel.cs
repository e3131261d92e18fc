/*
 * Holds one product entry's serial number, parent serial number, catalog number and level, all as
 * strings.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class EpasProductModel
    {
        public string epasSerialNumber { get; set; }
        public string parentSerialNumber { get; set; }
        public string catalognum { get; set; }
        public string ilevel { get; set; }
    }
}
