using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Dallatia.Mobile.EAM.Droid.CustomRenderers
{
    public partial class CustomTabbedPageRenderer
    {
        /// <summary>
        /// Searches the view tree below viewGroup, depth first, for the first view of type T; null when there is none.
        /// </summary>
        T FindChildOfType<T>(AViewGroup viewGroup) where T : AView
        {
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                var child = viewGroup.GetChildAt(i);
                if (child is T found)
                {
                    return found;
                }
                if (child is AViewGroup group)
                {
                    var inner = FindChildOfType<T>(group);
                    if (inner != null)
                    {
                        return inner;
                    }
                }
            }
            return null;
        }
    }
}
