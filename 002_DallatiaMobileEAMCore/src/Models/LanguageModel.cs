/*
 * One language choice: a display name and its key, such as "en_US".
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class LanguageModel
    {
        public string Name { get; set; }
        public string Key { get; set; }
    }
}
