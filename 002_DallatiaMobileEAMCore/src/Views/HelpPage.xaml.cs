/*
 * Runs an in-app help page with five sections, where a section handler fills that section's text
 * and images and clears every other section, and a blank-area tap clears them all. The page keeps
 * no state of its own. Each of the six handlers writes the Text and IsVisible of all fifteen help
 * text elements and the Source of all fourteen help image elements. So what is on screen after a
 * tap depends only on the last handler run, not on the order of earlier taps. Adding an element to
 * the layout needs a matching assignment in every handler, or it keeps whatever value was last
 * written to it.
 */
using System;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class HelpPage : ContentPage
    {
        /// <summary>
        /// Builds the page from its markup; no section is chosen here, so the elements show
        /// whatever the markup gives them until the first handler runs.
        /// </summary>
        public HelpPage ()
        {
            // Must stay first, because it creates the named text and image elements that every
            // handler writes to.
            InitializeComponent ();
        }

        /// <summary>
        /// Resets the page to the state with no section open: all fifteen text elements are emptied
        /// and hidden, and all fourteen images get an empty source name. Both arguments are
        /// ignored, so the same reset happens whatever element raised the tap.
        /// </summary>
        void BlankAreaTapped(object sender, EventArgs args)
        {
            // Text is emptied as well as hidden, the same three steps (text, visibility, image)
            // every section handler applies to the sections it does not show.
            HomeScreenHelpText1.Text = "";
            HomeScreenHelpText2.Text = "";
            ScannerScreenHelpTextTop.Text = "";
            ScannerScreenHelpText1.Text = "";
            ScannerScreenHelpText2.Text = "";
            MyProjectsHelpTextTop.Text = "";
            MyProjectsHelpText1.Text = "";
            MyProjectsHelpText2.Text = "";
            MyProjectsHelpText3.Text = "";
            MyProjectsHelpText4.Text = "";
            MyLibraryHelpTextTop.Text = "";
            MyLibraryHelpText1.Text = "";
            MyLibraryHelpText2.Text = "";
            MyLibraryHelpText3.Text = "";
            MyProfileHelpTextTop.Text = "";

            // Hidden elements take no part in Xamarin.Forms layout, so once these are false the
            // emptied elements also take up no room on the page.
            HomeScreenHelpText1.IsVisible = false;
            HomeScreenHelpText2.IsVisible = false;
            ScannerScreenHelpTextTop.IsVisible = false;
            ScannerScreenHelpText1.IsVisible = false;
            ScannerScreenHelpText2.IsVisible = false;
            MyProjectsHelpTextTop.IsVisible = false;
            MyProjectsHelpText1.IsVisible = false;
            MyProjectsHelpText2.IsVisible = false;
            MyProjectsHelpText3.IsVisible = false;
            MyProjectsHelpText4.IsVisible = false;
            MyLibraryHelpTextTop.IsVisible = false;
            MyLibraryHelpText1.IsVisible = false;
            MyLibraryHelpText2.IsVisible = false;
            MyLibraryHelpText3.IsVisible = false;
            MyProfileHelpTextTop.IsVisible = false;

            // Images have no visibility switch in this file; they are cleared by giving each one
            // an empty source name instead.
            HomeScreenHelpImage1.Source = "";
            HomeScreenHelpImage2.Source = "";
            ScannerHelpImage1.Source = "";
            ScannerHelpImage2.Source = "";
            ScannerHelpImage3.Source = "";
            MyProjectsHelpImage1.Source = "";
            MyProjectsHelpImage2.Source = "";
            MyProjectsHelpImage3.Source = "";
            MyProjectsHelpImage4.Source = "";
            MyProjectsHelpImage5.Source = "";
            MyLibraryHelpImage1.Source = "";
            MyLibraryHelpImage2.Source = "";
            MyLibraryHelpImage3.Source = "";
            MyProfileHelpImage.Source = "";
        }

        /// <summary>
        /// Opens the Home section: its two text elements get text and are shown, and its two images
        /// get resource names, while the other thirteen text elements and twelve images are
        /// emptied, hidden or unset.
        /// </summary>
        void HomeScreenBtnTapped(object sender, EventArgs args)
        {
            // The numbered list runs 1 to 3 here and continues with item 4 in HomeScreenHelpText2,
            // so adding or renumbering an item means editing both strings. Each string starts and
            // ends with a newline, which puts an empty line above and below the text.
            HomeScreenHelpText1.Text = "\n1 - Quick access menu, used throughout the app. to provide quick access to the Home, My Project, My Library and\nScanner functions.\n2 - Direct access to the inbuilt scanner, use to get direct\ninformation from the QR code printed on the product.\n3 – Search for a product, catalogue number or type a serial number.\n";

            HomeScreenHelpText2.Text = "\n4 - My Profile menu provides app information, help, app. settings and app. information. Plus user profile management; use to login, register or manage your user profile and group account. \n\n";

            // Every text element outside the Home section is blanked, whichever section was open
            // before, so the handler never needs to know the previous state.
            ScannerScreenHelpTextTop.Text = "";
            ScannerScreenHelpText1.Text = "";
            ScannerScreenHelpText2.Text = "";
            MyProjectsHelpTextTop.Text = "";
            MyProjectsHelpText1.Text = "";
            MyProjectsHelpText2.Text = "";
            MyProjectsHelpText3.Text = "";
            MyProjectsHelpText4.Text = "";
            MyLibraryHelpTextTop.Text = "";
            MyLibraryHelpText1.Text = "";
            MyLibraryHelpText2.Text = "";
            MyLibraryHelpText3.Text = "";
            MyProfileHelpTextTop.Text = "";

            // Only the two Home elements become visible; text set on an element whose IsVisible
            // stays false would not appear, so text and visibility have to change together.
            HomeScreenHelpText1.IsVisible = true;
            HomeScreenHelpText2.IsVisible = true;
            ScannerScreenHelpTextTop.IsVisible = false;
            ScannerScreenHelpText1.IsVisible = false;
            ScannerScreenHelpText2.IsVisible = false;
            MyProjectsHelpTextTop.IsVisible = false;
            MyProjectsHelpText1.IsVisible = false;
            MyProjectsHelpText2.IsVisible = false;
            MyProjectsHelpText3.IsVisible = false;
            MyProjectsHelpText4.IsVisible = false;
            MyLibraryHelpTextTop.IsVisible = false;
            MyLibraryHelpText1.IsVisible = false;
            MyLibraryHelpText2.IsVisible = false;
            MyLibraryHelpText3.IsVisible = false;
            MyProfileHelpTextTop.IsVisible = false;

            // These names must match image resources bundled with the app for the pictures to
            // load; the other twelve images are unset so only this section's pictures remain.
            HomeScreenHelpImage1.Source = "Help_Home1";
            HomeScreenHelpImage2.Source = "Help_Home2";
            ScannerHelpImage1.Source = "";
            ScannerHelpImage2.Source = "";
            ScannerHelpImage3.Source = "";
            MyProjectsHelpImage1.Source = "";
            MyProjectsHelpImage2.Source = "";
            MyProjectsHelpImage3.Source = "";
            MyProjectsHelpImage4.Source = "";
            MyProjectsHelpImage5.Source = "";
            MyLibraryHelpImage1.Source = "";
            MyLibraryHelpImage2.Source = "";
            MyLibraryHelpImage3.Source = "";
            MyProfileHelpImage.Source = "";
        }

        /// <summary>
        /// Opens the Scanner section with one introductory text element, two numbered ones and
        /// three images, and clears the Home, My Projects, My Library and My Profile parts.
        /// </summary>
        void ScannerBtnTapped(object sender, EventArgs args)
        {
            HomeScreenHelpText1.Text = "";
            HomeScreenHelpText2.Text = "";

            // The Top element holds the unnumbered introduction; the numbered items begin in the
            // next element.
            ScannerScreenHelpTextTop.Text = "\nThe scanner function is a key tool within the app that provides direct access to the information about the product from the QR Code printed on the product.\n";
            // The scanner list runs 1 to 2 here and 3 to 6 in ScannerScreenHelpText2, so the two
            // strings have to be renumbered together.
            ScannerScreenHelpText1.Text = "\n1 - Use the Scan button to start the inbuilt scanner function.\n 2 - The Scan Records lists your recent scans with the scan information date and time. Selecting a scan record with a valid serial number, catalogue number or UPC number will take you to the relevant product page.\n";
            ScannerScreenHelpText2.Text = "\n3 - Scan window area, place the QR Code printed on the product within this window area and ensure that it is clear and in focus. The scanning will start automatically, follow the instructions on the screen. The app will take you directly to the product overview page for the product.\n4 – Use the Flash icon to toggle on / off the camera light.\n5 – Close the scanner function and return to the Scan History screen.\n6 - To use the front camera instead of the main camera select 'Settings' from the My Profile menu and select 'Use front camera'.\n";
            MyProjectsHelpTextTop.Text = "";
            MyProjectsHelpText1.Text = "";
            MyProjectsHelpText2.Text = "";
            MyProjectsHelpText3.Text = "";
            MyProjectsHelpText4.Text = "";
            MyLibraryHelpTextTop.Text = "";
            MyLibraryHelpText1.Text = "";
            MyLibraryHelpText2.Text = "";
            MyLibraryHelpText3.Text = "";
            MyProfileHelpTextTop.Text = "";

            // The three Scanner elements are the only ones switched on. The order of these
            // assignments does not matter, because nothing in the handler reads the values back.
            HomeScreenHelpText1.IsVisible = false;
            HomeScreenHelpText2.IsVisible = false;
            ScannerScreenHelpTextTop.IsVisible = true;
            ScannerScreenHelpText1.IsVisible = true;
            ScannerScreenHelpText2.IsVisible = true;
            MyProjectsHelpTextTop.IsVisible = false;
            MyProjectsHelpText1.IsVisible = false;
            MyProjectsHelpText2.IsVisible = false;
            MyProjectsHelpText3.IsVisible = false;
            MyProjectsHelpText4.IsVisible = false;
            MyLibraryHelpTextTop.IsVisible = false;
            MyLibraryHelpText1.IsVisible = false;
            MyLibraryHelpText2.IsVisible = false;
            MyLibraryHelpText3.IsVisible = false;
            MyProfileHelpTextTop.IsVisible = false;

            HomeScreenHelpImage1.Source = "";
            HomeScreenHelpImage2.Source = "";
            // Image slots and resource names pair by their trailing digit: ScannerHelpImage1 gets
            // Help_Scanner1, and so on up to 3.
            ScannerHelpImage1.Source = "Help_Scanner1";
            ScannerHelpImage2.Source = "Help_Scanner2";
            ScannerHelpImage3.Source = "Help_Scanner3";
            MyProjectsHelpImage1.Source = "";
            MyProjectsHelpImage2.Source = "";
            MyProjectsHelpImage3.Source = "";
            MyProjectsHelpImage4.Source = "";
            MyProjectsHelpImage5.Source = "";
            MyLibraryHelpImage1.Source = "";
            MyLibraryHelpImage2.Source = "";
            MyLibraryHelpImage3.Source = "";
            MyProfileHelpImage.Source = "";
        }

        /// <summary>
        /// Opens the My Projects section, the largest one: an introduction, four more text elements
        /// and five images, with every other section cleared.
        /// </summary>
        void MyProjectsBtnTapped(object sender, EventArgs args)
        {
            HomeScreenHelpText1.Text = "";
            HomeScreenHelpText2.Text = "";
            ScannerScreenHelpTextTop.Text = "";
            ScannerScreenHelpText1.Text = "";
            ScannerScreenHelpText2.Text = "";

            // Introductory text for the section; like the other Top elements, it carries no item
            // number.
            MyProjectsHelpTextTop.Text = "\nThe My Projects function of the app provides a tool to create and manage projects and within the app. Products can be added to projects to help keep track of what you are using within a project. The My Projects function is only available for logged in users.\n";
            // Numbered items 1 to 3 sit here and 4 to 5 in MyProjectsHelpText2, while
            // MyProjectsHelpText3 and MyProjectsHelpText4 are unnumbered paragraphs.
            MyProjectsHelpText1.Text = "\n1 - My Projects menu, use to create a new project; sort project by project name or project location.\n2 - Project summary provides a snapshot of the project, select to go to the project details.\n3 - Project item menu, use to edit project details or to delete the specific project.\n";
            MyProjectsHelpText2.Text = "\nThe main project screen provides details for the selected project.\n4 – The main project menu can be used to add products to the project from the list of products stored in the My Library Products function. The project details can also be edited from this menu or the project can be deleted.\n5 – Project specific notes can be added to the project by selecting ‘Notes’. This opens a free form text entry screen as shown below. Select the ‘Pen’ icon to edit the note and remember to save the note using the ‘Disk’ icon before going back to the project details page.\n";
            MyProjectsHelpText3.Text = "\nThe products list shows the products added to the project. Products can be easily added to a project by selecting ‘Add Products’ from the main menu.\n";
            MyProjectsHelpText4.Text = "\nSelect the products that are to be part of the project by checking the tick box and then selecting ‘ADD’. Products must first be saved ‘stared’ to the My Library Products function.\n";
            MyLibraryHelpTextTop.Text = "";
            MyLibraryHelpText1.Text = "";
            MyLibraryHelpText2.Text = "";
            MyLibraryHelpText3.Text = "";
            MyProfileHelpTextTop.Text = "";

            // The five elements filled above are shown and the other ten are hidden, so the
            // section appears as one continuous block.
            HomeScreenHelpText1.IsVisible = false;
            HomeScreenHelpText2.IsVisible = false;
            ScannerScreenHelpTextTop.IsVisible = false;
            ScannerScreenHelpText1.IsVisible = false;
            ScannerScreenHelpText2.IsVisible = false;
            MyProjectsHelpTextTop.IsVisible = true;
            MyProjectsHelpText1.IsVisible = true;
            MyProjectsHelpText2.IsVisible = true;
            MyProjectsHelpText3.IsVisible = true;
            MyProjectsHelpText4.IsVisible = true;
            MyLibraryHelpTextTop.IsVisible = false;
            MyLibraryHelpText1.IsVisible = false;
            MyLibraryHelpText2.IsVisible = false;
            MyLibraryHelpText3.IsVisible = false;
            MyProfileHelpTextTop.IsVisible = false;

            HomeScreenHelpImage1.Source = "";
            HomeScreenHelpImage2.Source = "";
            ScannerHelpImage1.Source = "";
            ScannerHelpImage2.Source = "";
            ScannerHelpImage3.Source = "";
            // Five images named Help_MyProject1 to Help_MyProject5 fill the five slots in order;
            // the resource names use "MyProject" while the element names use "MyProjects".
            MyProjectsHelpImage1.Source = "Help_MyProject1";
            MyProjectsHelpImage2.Source = "Help_MyProject2";
            MyProjectsHelpImage3.Source = "Help_MyProject3";
            MyProjectsHelpImage4.Source = "Help_MyProject4";
            MyProjectsHelpImage5.Source = "Help_MyProject5";
            MyLibraryHelpImage1.Source = "";
            MyLibraryHelpImage2.Source = "";
            MyLibraryHelpImage3.Source = "";
            MyProfileHelpImage.Source = "";
        }

        /// <summary>
        /// Opens the My Library section, with an introduction, three more text elements and three
        /// images, and clears the rest.
        /// </summary>
        void MyLibraryBtnTapped(object sender, EventArgs args)
        {
            HomeScreenHelpText1.Text = "";
            HomeScreenHelpText2.Text = "";
            ScannerScreenHelpTextTop.Text = "";
            ScannerScreenHelpText1.Text = "";
            ScannerScreenHelpText2.Text = "";
            MyProjectsHelpTextTop.Text = "";
            MyProjectsHelpText1.Text = "";
            MyProjectsHelpText2.Text = "";
            MyProjectsHelpText3.Text = "";
            MyProjectsHelpText4.Text = "";

            MyLibraryHelpTextTop.Text = "\nThe My Library function of the app. provides a personalised library tool to save favorite ‘started’ products and downloaded documents. The My Library function is only available to registered logged in users.\n";
            MyLibraryHelpText1.Text = "\nThe Products library is used to store all the ‘stared’ or favorite products. Products in this library can be added to projects using the My Project function of the app.\n";
            // The list runs 1 to 5 here and continues with 6 to 8 in MyLibraryHelpText3. The
            // string ends with an unnumbered paragraph that introduces the documents library,
            // which the next element then describes.
            MyLibraryHelpText2.Text = "\n1 – Product library main menu provides sort function, use to reorder the list by A to Z or Z to A.\n2 – The Search Library box enables searching of the products in the library by searching by the Serial No and CAT No.\n3 – Project item menu, use to remove an product from the library.\n4 – The blue shield icon indicates that the product has been authenticated and is genuine.\n5 – Product summary information, select to go to the detail product screens.\n\nThe Documents library stores all the downloaded documents, including any purchased test reports.\n";
            MyLibraryHelpText3.Text = "\n6 – Document library main menu provides sort function, use to reorder the list by A to Z or Z to A.\n7 – The Search Library box enables searching of the documents in the library by searching by document name.\n8 – Document  item menu, use to remove a document from the library.\nSelecting any of the document items opens the file if the relevant app. to open the file is installed on the device.\n";
            MyProfileHelpTextTop.Text = "";

            HomeScreenHelpText1.IsVisible = false;
            HomeScreenHelpText2.IsVisible = false;
            ScannerScreenHelpTextTop.IsVisible = false;
            ScannerScreenHelpText1.IsVisible = false;
            ScannerScreenHelpText2.IsVisible = false;
            MyProjectsHelpTextTop.IsVisible = false;
            MyProjectsHelpText1.IsVisible = false;
            MyProjectsHelpText2.IsVisible = false;
            MyProjectsHelpText3.IsVisible = false;
            MyProjectsHelpText4.IsVisible = false;
            // Four My Library elements are shown, the introduction and the three set above; the
            // other eleven are hidden.
            MyLibraryHelpTextTop.IsVisible = true;
            MyLibraryHelpText1.IsVisible = true;
            MyLibraryHelpText2.IsVisible = true;
            MyLibraryHelpText3.IsVisible = true;
            MyProfileHelpTextTop.IsVisible = false;

            HomeScreenHelpImage1.Source = "";
            HomeScreenHelpImage2.Source = "";
            ScannerHelpImage1.Source = "";
            ScannerHelpImage2.Source = "";
            ScannerHelpImage3.Source = "";
            MyProjectsHelpImage1.Source = "";
            MyProjectsHelpImage2.Source = "";
            MyProjectsHelpImage3.Source = "";
            MyProjectsHelpImage4.Source = "";
            MyProjectsHelpImage5.Source = "";
            // The three My Library slots get names ending 1 to 3, matching each slot's own digit.
            MyLibraryHelpImage1.Source = "Help_MyLibrary1";
            MyLibraryHelpImage2.Source = "Help_MyLibrary2";
            MyLibraryHelpImage3.Source = "Help_MyLibrary3";
            MyProfileHelpImage.Source = "";
        }

        /// <summary>
        /// Opens the My Profile section, the smallest one: only its introductory text element and
        /// its single image are set, and every other element is cleared.
        /// </summary>
        void MyProfileBtnTapped(object sender, EventArgs args)
        {
            HomeScreenHelpText1.Text = "";
            HomeScreenHelpText2.Text = "";
            ScannerScreenHelpTextTop.Text = "";
            ScannerScreenHelpText1.Text = "";
            ScannerScreenHelpText2.Text = "";
            MyProjectsHelpTextTop.Text = "";
            MyProjectsHelpText1.Text = "";
            MyProjectsHelpText2.Text = "";
            MyProjectsHelpText3.Text = "";
            MyProjectsHelpText4.Text = "";
            MyLibraryHelpTextTop.Text = "";
            MyLibraryHelpText1.Text = "";
            MyLibraryHelpText2.Text = "";
            MyLibraryHelpText3.Text = "";

            // This is the only text element the section fills, so unlike the other sections it has
            // no numbered list.
            MyProfileHelpTextTop.Text = "\nIn addition to providing access to general app. information and help, the My Profile menu item provides access to a number of user specific tools and functions specifically for registered users who are logged in to the app.\n";

            HomeScreenHelpText1.IsVisible = false;
            HomeScreenHelpText2.IsVisible = false;
            ScannerScreenHelpTextTop.IsVisible = false;
            ScannerScreenHelpText1.IsVisible = false;
            ScannerScreenHelpText2.IsVisible = false;
            MyProjectsHelpTextTop.IsVisible = false;
            MyProjectsHelpText1.IsVisible = false;
            MyProjectsHelpText2.IsVisible = false;
            MyProjectsHelpText3.IsVisible = false;
            MyProjectsHelpText4.IsVisible = false;
            MyLibraryHelpTextTop.IsVisible = false;
            MyLibraryHelpText1.IsVisible = false;
            MyLibraryHelpText2.IsVisible = false;
            MyLibraryHelpText3.IsVisible = false;
            // After this handler, MyProfileHelpTextTop is the only visible text element on the
            // page.
            MyProfileHelpTextTop.IsVisible = true;

            HomeScreenHelpImage1.Source = "";
            HomeScreenHelpImage2.Source = "";
            ScannerHelpImage1.Source = "";
            ScannerHelpImage2.Source = "";
            ScannerHelpImage3.Source = "";
            MyProjectsHelpImage1.Source = "";
            MyProjectsHelpImage2.Source = "";
            MyProjectsHelpImage3.Source = "";
            MyProjectsHelpImage4.Source = "";
            MyProjectsHelpImage5.Source = "";
            MyLibraryHelpImage1.Source = "";
            MyLibraryHelpImage2.Source = "";
            MyLibraryHelpImage3.Source = "";
            // The section's single image is the last assignment, after the other thirteen images
            // have been unset.
            MyProfileHelpImage.Source = "Help_MyProfile";
        }
    }
}
