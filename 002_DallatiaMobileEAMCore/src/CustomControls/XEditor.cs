using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.CustomControls
{
    /// <summary>
    /// Xeditor class.
    /// </summary>
    public class XEditor : Editor
    {
        /// <summary>
        /// initializes a new instance of the <see cref="XEditor"/> class. Default constructor.
        /// </summary>
        public XEditor()
        { 
        }
    }
}
