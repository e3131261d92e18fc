/*
 * Declares an internal class with only an empty constructor.
 */
namespace Dallatia.Mobile.EAM.Core.Helpers
{
    class Pages
    {
        public Pages()
        {
        }
    }
}
