// Stand-in for the bottom navigation bar of Xamarin.Google.Android.Material: the views the Forms tabbed page
// renderer builds (bar, menu view, one item view a tab), which the head's renderer looks up and adjusts.
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.View.Menu;

namespace Google.Android.Material.Navigation
{
    public abstract class NavigationBarView : FrameLayout
    {
        protected NavigationBarView(Context context)
            : base(context)
        {
        }

        public int LabelVisibilityMode { get; set; }
    }

    public abstract class NavigationBarMenuView : ViewGroup
    {
        protected NavigationBarMenuView(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Brings the item views up to date with their menu items.
        /// </summary>
        public void UpdateMenuView()
        {
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is NavigationBarItemView item && item.ItemData != null)
                {
                    item.SetChecked(item.ItemData.IsChecked);
                }
            }
        }
    }

    public abstract class NavigationBarItemView : FrameLayout
    {
        protected NavigationBarItemView(Context context)
            : base(context)
        {
        }

        public MenuItemImpl ItemData { get; private set; }

        internal bool Checked { get; private set; }

        internal bool Shifting { get; private set; }

        internal int LabelVisibility { get; private set; }

        public void Initialize(MenuItemImpl itemData, int menuType)
        {
            ItemData = itemData;
            Checked = itemData.IsChecked;
        }

        public void SetShifting(bool shifting)
        {
            Shifting = shifting;
        }

        public void SetLabelVisibilityMode(int mode)
        {
            LabelVisibility = mode;
        }

        public void SetChecked(bool isChecked)
        {
            Checked = isChecked;
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    using Google.Android.Material.Navigation;

    public class BottomNavigationView : NavigationBarView
    {
        public BottomNavigationView(Context context)
            : base(context)
        {
        }
    }

    public class BottomNavigationMenuView : NavigationBarMenuView
    {
        public BottomNavigationMenuView(Context context)
            : base(context)
        {
        }
    }

    public class BottomNavigationItemView : NavigationBarItemView
    {
        public BottomNavigationItemView(Context context)
            : base(context)
        {
        }
    }

    public sealed class LabelVisibilityMode
    {
        public const int LabelVisibilityAuto = -1;
        public const int LabelVisibilitySelected = 0;
        public const int LabelVisibilityLabeled = 1;
        public const int LabelVisibilityUnlabeled = 2;
    }
}
