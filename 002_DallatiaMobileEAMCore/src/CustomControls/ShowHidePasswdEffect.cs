using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.CustomControls
{
    /// <summary>
    /// Show Hide password effect class.
    /// </summary>
    public class ShowHidePasswdEffect : RoutingEffect
    {
        /// <summary>
        /// Entry text gets or sets property.
        /// </summary>
        public string EntryText { get; set; }

        /// <summary>
        ///  initializes a new instance of the <see cref="ShowHidePasswdEffect"/> class. Default constructor.
        /// </summary>
        public ShowHidePasswdEffect() : base("Xamarin.ShowHidePasswdEffect")
        {
        }
    }
}
