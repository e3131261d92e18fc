using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class ReportTests
    {
        // A seeded product's reports with their credits; the sample opens as a PDF; a report bought with the
        // group's credits opens as a PDF and the gateway takes the credits.
        [Fact]
        public void ReportsAreListedSampleOpensAndGroupCreditsBuyOne()
        {
            using (var run = new AppRun(device: AppRun.InSpringfield))
            {
                var screen = OpenReports(run, "una.one@example.com", "Una#Pass1");
                Assert.Contains("Trip test | Overcurrent trip timing. | 5 Credit(s)", screen);
                Assert.Contains("Insulation test | Insulation resistance at 500 V. | 20 Credit(s)", screen);

                Assert.Contains("[intent] android.intent.action.VIEW", Watch(() => run.Tap("Sample Test Report")));
                Assert.True(IsPdf(run, "20 A circuit breakerTest Report Sample-ABC1000000000001-CAT-100.pdf"));

                run.Tap("Trip test");
                Assert.Contains("Test Report-ABC1000000000001-CAT-100.pdf", Watch(() => run.TapLast("5 Credit(s)")));
                Assert.True(IsPdf(run, "Test Report-ABC1000000000001-CAT-100.pdf"));
                Assert.Equal(95, AppRun.Gateway.Groups.Single(g => g.Id == "G-1").Tokens);
                Assert.Contains(AppRun.Gateway.Purchases, p => p["userId"] == "E1001" && p["reportId"] == "R1" && p["tokentype"] == "Token");
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A user without group credits buys through the app store, which answers unpaid: the purchase fails.
        [Fact]
        public void StorePurchaseOfAReportFails()
        {
            using (var run = new AppRun(device: AppRun.InSpringfield))
            {
                Assert.Contains("Trip test | Overcurrent trip timing. | 50", OpenReports(run, "ben.two@example.com", "Ben#Pass2"));

                run.Tap("Trip test");
                Assert.Contains("The report purchase failed.", run.TapLast("50"));
                Assert.DoesNotContain(AppRun.Gateway.Purchases, p => p["userId"] == "E1002");
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // The order's manufacturing document is listed, downloaded and opened.
        [Fact]
        public void EnoviaDocumentIsDownloadedAndOpened()
        {
            using (var run = new AppRun(device: AppRun.InSpringfield))
            {
                run.SignIn("una.one@example.com", "Una#Pass1");
                run.Type("Type a name or serial number", "ABC2000000000002");
                run.Tap("Manufacturing documents");
                Authenticate(run, "AUTH-2002");
                var screen = run.Tap("GreyCloseIcon");
                Assert.Contains("Factory test certificate | Test certificate", screen);

                run.Tap("Factory test certificate");
                Assert.Contains("cert.pdf has been downloaded.", run.Tap("OK"));
                Assert.Contains("[intent] android.intent.action.VIEW", Watch(() => run.Tap("Open file")));
                Assert.True(IsPdf(run, "cert.pdf"));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        static string OpenReports(AppRun run, string user, string password)
        {
            run.SignIn(user, password);
            run.Type("Type a name or serial number", "ABC1000000000001");
            run.Tap("⋮");
            run.Tap("Test reports");
            Authenticate(run, "AUTH-1001");
            return run.Tap("Buy data");
        }

        static void Authenticate(AppRun run, string code)
        {
            run.Type("Security code", code);
            run.TapLast("Authenticate");
        }

        /// <summary>
        /// What the app printed outside the page (the "[intent] ..." lines) while the action ran.
        /// </summary>
        static string Watch(Action action)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        static bool IsPdf(AppRun run, string name)
        {
            var path = Path.Combine(run.DataFolder, "sdcard", "Dallatia", name);
            return File.Exists(path) && File.ReadAllText(path).StartsWith("%PDF");
        }
    }
}
