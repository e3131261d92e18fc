/*
 * Replaces the native background of every Forms Editor with a transparent one, so the default
 * Android underline and box are not drawn.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XEditorRenderers = Dallatia.Mobile.EAM.Droid.CustomRenderers;

[assembly: ExportRenderer(typeof(Editor), typeof(XEditorRenderers.XEditorRenderer))]
namespace Dallatia.Mobile.EAM.Droid.CustomRenderers
{
	public class XEditorRenderer : EditorRenderer
	{
		public XEditorRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
	   {
            base.OnElementChanged(e);

		   if (Control != null)
		   {
			   // A transparent drawable followed by a transparent color leaves nothing of the
			   // themed background.
			   Control.Background = new ColorDrawable(Android.Graphics.Color.Transparent);
			   Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
		   }
	   }
	}
}
