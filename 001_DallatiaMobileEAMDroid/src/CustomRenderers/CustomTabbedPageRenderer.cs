using Android.Content;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

[assembly: ExportRenderer(typeof(Dallatia.Mobile.EAM.Core.Views.LandingTabbedPage), typeof(Dallatia.Mobile.EAM.Droid.CustomRenderers.CustomTabbedPageRenderer))]
namespace Dallatia.Mobile.EAM.Droid.CustomRenderers
{
    /// <summary>
    /// Custom implementation of <see cref="TabbedPageRenderer"/>.
    /// </summary>
	public partial class CustomTabbedPageRenderer : TabbedPageRenderer
    {
        public CustomTabbedPageRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// view changed event, keeps the <see cref="TabbedPage"/> tab labels always visible.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            // The base call has to run first because it builds the native bottom navigation
            // searched for below.
            base.OnElementChanged(e);

            // No children means no native tab views exist yet, so there is nothing to adjust.
            if (ViewGroup != null && ViewGroup.ChildCount > 0)
            {
                FindChildOfType<BottomNavigationView>(ViewGroup).LabelVisibilityMode = Google.Android.Material.BottomNavigation.LabelVisibilityMode.LabelVisibilityLabeled;

                // find bottom navigation and update menu items
                var bottomBar = FindChildOfType<BottomNavigationMenuView>(ViewGroup);
                if (bottomBar != null)
                {
                    for (int i = 0; i < bottomBar.ChildCount; i++)
                    {
                        // Children that are not item views are skipped.
                        if (bottomBar.GetChildAt(i) is BottomNavigationItemView item)
                        {
                            // turn off shifting mode
                            item.SetShifting(false);
                            // update visibility mode after turning shifting mode off
                            item.SetLabelVisibilityMode(Google.Android.Material.BottomNavigation.LabelVisibilityMode.LabelVisibilityLabeled);
                            // "actually" check the item
                            item.SetChecked(item.ItemData.IsChecked);
                        }
                    }

                    // update bottom bar with new changes
                    if (bottomBar.ChildCount > 0)
                    {
                        // This redraws the menu so the per-item changes show. It is skipped when
                        // there are no items.
                        bottomBar.UpdateMenuView();
                    }
                }
            }
        }
    }
}
