/*
 * Holds one country entry as a display name and two string values, with no logic.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class CountryModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Value2 { get; set; }
    }
}
