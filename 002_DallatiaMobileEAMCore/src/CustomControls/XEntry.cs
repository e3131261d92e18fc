using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.CustomControls
{
    /// <summary>
    /// custom entry class
    /// </summary>
    public class XEntry : Entry
    {
        /// <summary>
        /// initializes a new instance of the <see cref="XEntry"/> class. Default constructor.
        /// </summary>
        public XEntry()
        {
        }
    }
}
