/*
 * Keeps the four tab icons in step with the selected tab and records its index. On each page
 * change every icon is reset to its inactive image, then the selected one is set active; selecting
 * the fourth tab also retitles it and pops a page from its navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingTabbedPage : TabbedPage
    {
        public int selectedTabIndex = 0;

        public LandingTabbedPage()
        {
            InitializeComponent();
            CurrentPageChanged += HandleCurrentPageChanged;
        }

        async void HandleCurrentPageChanged(object sender, EventArgs e)
        {
            // IndexOf gives -1 if CurrentPage is not a child, so no case matches and every icon
            // stays inactive.
            var index = Children.IndexOf(CurrentPage);
            selectedTabIndex = index;
            HomeTab.IconImageSource = "TabBarHomeInactiveIcon";
            ProjectTab.IconImageSource = "TabBarMyProjectInactiveIcon";
            LibraryTab.IconImageSource = "TabBarMyLibraryInactiveIcon";
            // The scan tab uses the same image whether selected or not.
            ScanTab.IconImageSource = "ScanIcon";

            switch (index)
            {
                case 0:
                    HomeTab.IconImageSource = "TabBarHomeActiveIcon";
                    break;
                case 1:
                    ProjectTab.IconImageSource = "TabBarMyProjectActiveIcon";
                    break;
                case 2:
                    LibraryTab.IconImageSource = "TabBarMyLibraryActiveIcon";
                    break;
                case 3:
                    ScanTab.IconImageSource = "ScanIcon";
                    ScanTab.Title = "Scan";
                    // Throws InvalidCastException unless the fourth child is a NavigationPage.
                    var scanPage = (NavigationPage)CurrentPage;
                    scanPage.Title = "Scan";
                    await scanPage.PopAsync();
                    break;
            }
        }
    }
}
