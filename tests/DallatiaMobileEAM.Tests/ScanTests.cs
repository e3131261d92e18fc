using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class ScanTests
    {
        // The camera sees a seeded serial's QR code → its product page; an unknown serial → the not-found panel.
        [Fact]
        public void ScannedQrCodeOpensItsProduct()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                run.SignIn();
                run.Do("tab 4");
                run.Tap("Scan");
                var screen = run.Do("scan " + run.QrPicture("https://example.test/p?s=ABC1000000000001&c=CAT-100"));

                Assert.Contains("== CAT-100 ==", screen);
                Assert.Contains("Serial number: ABC1000000000001", screen);

                run.Do("back");
                run.Tap("Scan");
                screen = run.Do("scan " + run.QrPicture("ABC9999999999999"));

                Assert.Contains("No product information was found for this code.", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // On Home a typed serial or catalogue number opens the product, text lists the matches (also text with
        // "&", which the search form must encode), an unknown serial says so.
        [Fact]
        public void HomeSearchFindsSerialCatalogueAndText()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                run.SignIn();
                var screen = run.Type("Type a name or serial number", "ABC1000000000001");
                Assert.Contains("== CAT-100 ==", screen);
                Assert.Contains("Serial number: ABC1000000000001", screen);

                run.Do("back");
                screen = run.Type("Type a name or serial number", "CAT-100");
                Assert.Contains("== CAT-100 ==", screen);

                run.Do("back");
                screen = run.Type("Type a name or serial number", "breaker");
                Assert.Contains("== Products ==", screen);
                Assert.Contains("CAT-100 |", screen);
                Assert.Contains("CAT-200 |", screen);

                run.Do("back");
                Assert.Contains("Shunt trip release", run.Type("Type a name or serial number", "AC & DC"));

                run.Do("back");
                screen = run.Type("Type a name or serial number", "ABC9999999999999");
                Assert.Contains("Product not found.", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A product found by its catalogue number asks for a serial: a wrong one, or one of another product, fails
        // with the gateway's message; the right one is validated and the product carries it into authentication.
        [Fact]
        public void SerialPromptValidatesTheRightSerial()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                run.SignIn();
                run.Type("Type a name or serial number", "CAT-100");
                run.Tap("Authenticate");
                run.TypeLast("Serial number:", "ABC9999999999999");
                var screen = run.TapLast("Submit");

                Assert.Contains("Invalid serial number.", screen);
                Assert.Contains("The serial number you entered was not found", screen);

                run.TapLast("Try again");
                run.TypeLast("Serial number:", "ABC2000000000021");
                Assert.Contains("does not match the product", run.TapLast("Submit"));
                run.TapLast("Try again");
                run.TypeLast("Serial number:", "ABC1000000000001");
                screen = run.TapLast("Submit");

                Assert.Contains("-- popup ProductAuthenticationPage --", screen);
                Assert.Contains("Serial number: ABC1000000000001", screen.Substring(0, screen.IndexOf("-- popup")));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A wrong authentication code → the failure panel; the product's code → the success panel.
        [Fact]
        public void AuthenticationCodeDecidesThePanel()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                run.SignIn();
                run.Type("Type a name or serial number", "ABC1000000000001");
                run.Tap("Authenticate");
                run.TypeLast("Security code", "AUTH-9999");
                var screen = run.TapLast("Authenticate");

                Assert.Contains("Authentication failed. Please try again.", screen);
                Assert.Contains("Authentication code does not match.", screen);

                run.TapLast("Try again");
                run.TypeLast("Security code", "AUTH-1001");
                screen = run.TapLast("Authenticate");

                Assert.Contains("Genuine product", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // J8b: a scanned known suspect → report it; the gateway holds the report and the e-mail.
        [Fact]
        public void SuspectProductIsReported()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                run.SignIn();
                run.Do("tab 4");
                run.Tap("Scan");
                var screen = run.Do("scan " + run.QrPicture("ABC3000000000003"));
                Assert.Contains("This product is a known suspect.", screen);

                run.Tap("Report an issue");
                run.Type("Comments", "Label looks printed over");
                screen = run.Tap("Send report");

                Assert.Contains("Your issue has been reported.", screen);
                Assert.Contains(AppRun.Gateway.Reports, r => (string)r["serialNumber"] == "ABC3000000000003"
                    && (string)r["comments"] == "Label looks printed over");
                Assert.Contains(AppRun.Gateway.Mails, m => (string)m["emailcc"] == "una.one@example.com"
                    && ((string)m["emailbody"]).Contains("ABC3000000000003"));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A serial the gateway answers with alternates lists them; picking one opens its product.
        [Fact]
        public void AlternateSerialsLeadToTheirProducts()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                run.SignIn();
                var screen = run.Type("Type a name or serial number", "ABC4000000000004");
                Assert.Contains("== Serial number ==", screen);
                Assert.Contains("| CAT-100 | ABC1000000000001", screen);
                Assert.Contains("| PF-500 | ABC2000000000002", screen);

                screen = run.Tap("| PF-500 |");

                Assert.Contains("== PF-500 ==", screen);
                Assert.Contains("Serial number: ABC2000000000002", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }
    }
}
