/*
 * Gives every Forms Entry on Android a transparent native background, so the shared layout alone
 * decides how the field looks.
 */
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XEntryRenderers = Dallatia.Mobile.EAM.Droid.CustomRenderers;

[assembly: ExportRenderer(typeof(Entry), typeof(XEntryRenderers.XEntryRenderer))]
namespace Dallatia.Mobile.EAM.Droid.CustomRenderers
{
    public class XEntryRenderer : EntryRenderer
    {
        public XEntryRenderer(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (this.Control != null)
            {
                // Remove Underline
                this.Control.Background = new ColorDrawable(Android.Graphics.Color.Transparent);
                // The color call follows the drawable, so the view ends with a plain transparent
                // color background.
                this.Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
        }
    }
}
