/*
 * Pairs a catalog number with a serial-number string and a separate count.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class EpasProdCollectionModel
    {
        public string catalognum { get; set; }
        /// <summary>
        /// The count is not derived from this string, so whoever fills the model keeps the two
        /// consistent.
        /// </summary>
        public string SerialNumbers { get; set; }
        public int SerialNumbersCount { get; set; }
    }
}
