/*
 * Lists the test reports available for one product and handles a tap on a report. `OnAppearing`
 * loads the report names with the busy indicator on. A tap stores the selected `TestNameModel` in
 * the view model. For a non-sample report, a "Read Only" user gets an access alert and nothing
 * more. Otherwise the page fetches report data and colours the token and in-app buy controls by
 * whether results exist. It then shows the sample, generates an already purchased report, or fills
 * in and opens the purchase popup. All state the XAML reacts to, such as `ActivityView`,
 * `ShowNoDataWarning` and the popup flags, lives on `testReportVM`.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Resources;
using Xamarin.Essentials;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestReportsPage : ContentPage
    {
		/// <summary>
		/// Created in the constructor from the product passed in. It stays null if
		/// `InitializeComponent` throws first.
		/// </summary>
		TestReportViewModel testReportVM;
   
        public TestReportsPage(ProductModel report)
        {
            // A construction failure is only logged, so the page is still created and shown.
            try
            {
                InitializeComponent();
                testReportVM = new TestReportViewModel(report);
                BindingContext = testReportVM;
            }
            catch (Exception exc)
            {
                Console.WriteLine(" In TestReports Constructor... :  " + exc.Message);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // `ActivityView` brackets the name fetch so the busy indicator shows while it runs.
            Device.BeginInvokeOnMainThread(async () =>
             {
                 testReportVM.ActivityView = true;
                 await testReportVM.GetTestReportNames();
                 testReportVM.ActivityView = false;
             });
        }

        private void Close_Popups(System.Object sender, System.EventArgs e)
        {
            // Hides the popups through the view model flag the XAML binds to.
            testReportVM.ShowHidePopups = false ;
        }

        private void Open_Item_Menu(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Exceptions thrown inside the async lambda are logged by its own try/catch.
                Device.BeginInvokeOnMainThread(async () =>
                {
				try
				{
				// `sender` is the ListView that raised the event, and its `SelectedItem` is
				// expected to be a `TestNameModel`.
				ListView listview = (ListView)sender;
				testReportVM.SelectedTestName = (TestNameModel)listview.SelectedItem;

                // Sample reports skip the access check, so read-only users can still open them.
                if(testReportVM.SelectedTestName.IsSample == false)
                {
                
            
                    // A null `UserType` counts as full access. Only the exact, case-sensitive
                    // value "Read Only" is blocked.
                    if(App.CurrentUser.UserType != null && App.CurrentUser.UserType.Equals("Read Only"))
                    {
                        var eamDialog = new EAMDialogService();
                              
                        await eamDialog.ShowAlertAsync(new Alert()
                        {
                            PopUpHeader = AppResource.RequestAccessText,
                            PopUpIcon = "AlertTrianglePageIcon",
                            Title = AppResource.RequestAccessText,
                            PrimaryText = AppResource.RequestAccessMsgText,
                            SecodaryText = AppResource.RequestAccessMsgText,
                            OKText = "Ok"
                        });
                        // Leaves before `ActivityView` is set or any report data is requested.
                        return;
                    }
                }
                
				testReportVM.ActivityView = true;
				// The request identifies the user, the product's catalog and serial numbers, and
				// the selected report.
				var request = new PurchaseTransaction
                {
                    Action = "D",
                    TokenType = "Token",
                    UserID = App.CurrentUser.EpicId,
                    CatNum = testReportVM.Product.catalogNumber,
                    SerialNumber = testReportVM.Product.SerialNumber,
                    ReportID = testReportVM.SelectedTestName.ReportId

                };
                var reports = await testReportVM.GetTestReportData(request);
                // Only a non-null, empty `TestResults` shows the warning and greys the buy
                // controls. Null results are treated like results that are present.
                if(reports.TestResults != null)
                {
                    if (reports.TestResults.Count > 0)
                    {
                        testReportVM.ShowNoDataWarning = false;
                        // Only colours change here, and the controls keep accepting taps.
                        TokenBuy.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
                        IAPBuy.TextColor = (Color)Application.Current.Resources["PrimaryColor"];
                        IAPBuy.BorderColor = (Color)Application.Current.Resources["PrimaryColor"];
                    }
                    else
                    {
                        testReportVM.ShowNoDataWarning = true;
                        TokenBuy.BackgroundColor = Color.Gray;
                        IAPBuy.TextColor = Color.Gray;
                        IAPBuy.BorderColor = Color.Gray;
                    }
                }
                else
                {
                    testReportVM.ShowNoDataWarning = false;
                    TokenBuy.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
                    IAPBuy.TextColor = (Color)Application.Current.Resources["PrimaryColor"];
                    IAPBuy.BorderColor = (Color)Application.Current.Resources["PrimaryColor"];
                }

				
				// The sample check comes first. An unpurchased report then needs `IsPurchased` to
				// be exactly "1" to skip the purchase prompt.
				if (testReportVM.SelectedTestName.IsSample)
				{
					//Show the sample view to the user
                    testReportVM.ShowSampleReportEvent();
				}
                else if (testReportVM.SelectedTestName.IsPurchased.Equals("1"))
				{
                    testReportVM.GenerateTestData(testReportVM.SelectedTestName, false);
				}
				else
				{
					// Example text: "Confirm you wish to buy report A for product B with serial
					// number C", with the values taken from `TestReportNameRequest`.
					FormattedString fs = new FormattedString();
					fs.Spans.Add(new Span { Text = "Confirm you wish to buy report " });
                    fs.Spans.Add(new Span { Text = testReportVM.TestReportNameRequest.ProductName});
					fs.Spans.Add(new Span { Text = " for product " });
                    fs.Spans.Add(new Span { Text = testReportVM.TestReportNameRequest.ProductCatalogNum});
					fs.Spans.Add(new Span { Text = " with serial number " });
                    fs.Spans.Add(new Span { Text = testReportVM.TestReportNameRequest.ProductSerialNum});
                    testReportVM.BuyReportText = fs;

                    // Both the in-app and the token cost are set to the same `DisplayPrice`.
                    testReportVM.ReportIAPCost = (testReportVM.SelectedTestName.DisplayPrice);
                    testReportVM.ReportTokenCost = (testReportVM.SelectedTestName.DisplayPrice);
                    testReportVM.ShowTestReportPopUp = true;
				}
				// Not reached on the read-only early return, so the spinner can
				// stay on.
				testReportVM.ActivityView = false;
				}
				catch (Exception exc)
				{
					// Turns the busy indicator off after a failure so the list stays usable.
					testReportVM.ActivityView = false;
					Console.WriteLine(" In Open_Item_Menu method... :  " + exc.Message);
				}
				});
            }
            catch(Exception exc)
            {
                Console.WriteLine(" In Open_Item_Menu method... :  " + exc.Message);
            }
        }

        private void Open_Selling_Policy(System.Object sender, System.EventArgs e)
        {
            // Opens the bundled "GeneralSellingPolicy" PDF through the platform `IPdfViewer`
            // registered with `DependencyService`.
            DependencyService.Get<IPdfViewer>().OpenResourcePDF("GeneralSellingPolicy", "Selling Policy");
        }
    }
}
