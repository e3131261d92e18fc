using System.IO;
using System.Linq;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class ProductTests
    {
        // A product sold only in the US, looked up from Germany: the regional notice, then its page with its
        // specifications; the star puts it in the gateway's library and in My Library.
        [Fact]
        public void RegionalProductShowsNoticeSpecificationsAndBecomesFavourite()
        {
            using (var run = new AppRun(device: "location 50.11 8.68\nplace DE|Darmstadt|Frankfurt\n"))
            {
                run.SignIn();
                var screen = run.Type("Type a name or serial number", "CAT-400");
                Assert.Contains("This product may not be marketed in your region.", screen);

                screen = run.Tap("Continue");
                Assert.Contains("Energy metering module for the US market.", screen);
                run.Tap("Specification");
                Assert.Contains("Product Name | Metering module", run.Tap("General Specifications"));
                run.Do("back");
                // Each group of several rows is shown under its own label.
                screen = run.Tap("Product specification");
                Assert.Contains("Measured values | Voltage", screen);
                Assert.Contains("Communication | Modbus RTU", screen);
                run.Do("back");

                Assert.Contains("The product has been added to your library.", run.Tap("NotFavouriteIcon"));
                Assert.Contains(AppRun.Gateway.Library, i => i["owner"] == "E1001" && i["catalogNumber"] == "CAT-400");
                run.Tap("OK");
                run.Do("tab 3");
                Assert.Contains("row      CAT-400", run.Tap("Products"));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // Two scans are listed; one opens its product again; deleting it leaves the other.
        [Fact]
        public void ScanHistoryListsOpensAndDeletesScans()
        {
            using (var run = new AppRun(device: "location 41.88 -87.63\nplace US|Cook|Chicago\n"))
            {
                run.SignIn();
                run.Do("tab 4");
                foreach (var code in new[] { "s=ABC1000000000001&c=CAT-100", "s=ABC2000000000021&c=CAT-200" })
                {
                    run.Tap("Scan");
                    run.Do("scan " + run.QrPicture(code));
                    run.Do("back");
                }
                Assert.Contains("s=ABC1000000000001&c=CAT-100", run.Screen);

                Assert.Contains("Auxiliary contact block for circuit breakers.", run.Tap("s=ABC2000000000021&c=CAT-200"));
                run.Do("back");
                run.Do("tap " + (run.Number("s=ABC2000000000021&c=CAT-200") + 1));
                run.Tap("Delete");
                var screen = run.Do("answer Ok");

                Assert.DoesNotContain("CAT-200", screen);
                Assert.Contains("s=ABC1000000000001&c=CAT-100", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A product's data sheet: opened in the browser, then downloaded from the gateway into My documents.
        [Fact]
        public void ResourceIsOpenedAndDownloadedIntoMyDocuments()
        {
            using (var run = new AppRun())
            {
                run.SignIn();
                run.Type("Type a name or serial number", "CAT-100");
                run.Tap("Resources");
                run.Tap("Data sheets");

                run.Tap("CAT-100 data sheet");
                Assert.Contains("[Open] [Download]", run.Screen);
                run.Do("answer Open");
                run.Tap("CAT-100 data sheet");
                var screen = run.Do("answer Download");
                Assert.Contains("CAT-100 data sheet | en_US,en_GB | 100%", screen);
                Assert.Contains("Resource will be available in My Library", screen);
                run.Do("answer Ok");

                run.Do("tab 3");
                Assert.Contains("row      CAT-100 data sheet", run.Tap("My documents"));
                Assert.True(File.Exists(Path.Combine(run.DataFolder, "sdcard", "Dallatia", "CAT-100 data sheet.pdf")));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // Home's recent list keeps the five products viewed last; viewing one of them again moves it first.
        [Fact]
        public void RecentProductsKeepTheFiveViewedLast()
        {
            using (var run = new AppRun(device: AppRun.InSpringfield))
            {
                var screen = run.SignIn();
                foreach (var product in new[] { "CAT-100", "CAT-200", "CAT-300", "CAT-400", "ABC2000000000002", "CAT-300" })
                {
                    run.Type("Type a name or serial number", product);
                    screen = run.Do("back");
                }

                var recent = screen.Substring(screen.IndexOf("Recent"));
                var order = new[] { "CAT-300 (tap)", "PF-500 (tap)", "CAT-400 (tap)", "CAT-200 (tap)", "CAT-100 (tap)" }.Select(text => recent.IndexOf(text)).ToArray();
                Assert.DoesNotContain(-1, order);
                Assert.Equal(order.OrderBy(i => i), order);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A "what's new" card opens its page in the in-app web view.
        [Fact]
        public void WhatsNewCardOpensItsPage()
        {
            using (var run = new AppRun())
            {
                run.SignIn();
                var screen = run.Tap("Smart breaker");

                Assert.Contains("== Smart breaker ==", screen);
                Assert.Contains("(web page https://www.example.com/new/1)", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }
    }
}
