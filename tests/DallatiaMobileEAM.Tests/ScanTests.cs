using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;
using ZXing;
using ZXing.Common;

namespace DallatiaMobileEAM.Tests
{
    public class ScanTests
    {
        // J6: the camera sees a seeded serial's QR code → its product page; an unknown serial → the not-found panel.
        [Fact]
        public void ScannedQrCodeOpensItsProduct()
        {
            using (var run = new AppRun())
            {
                SignIn(run);
                run.Do("tab 4");
                run.Tap("Scan");
                var screen = run.Do("scan " + QrPicture(run, "https://example.test/p?s=ABC1000000000001&c=CAT-100"));

                Assert.Contains("== CAT-100 ==", screen);
                Assert.Contains("Serial number: ABC1000000000001", screen);

                run.Do("back");
                run.Tap("Scan");
                screen = run.Do("scan " + QrPicture(run, "ABC9999999999999"));

                Assert.Contains("No product information was found for this code.", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // J6: on Home a typed serial or catalogue number opens the product, text lists the matches, an unknown
        // serial says so.
        [Fact]
        public void HomeSearchFindsSerialCatalogueAndText()
        {
            using (var run = new AppRun())
            {
                SignIn(run);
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
                screen = run.Type("Type a name or serial number", "ABC9999999999999");
                Assert.Contains("Product not found.", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // J7: a product found by its catalogue number asks for a serial: a wrong one fails with the gateway's
        // message, the right one is validated and the product carries it into authentication.
        [Fact]
        public void SerialPromptValidatesTheRightSerial()
        {
            using (var run = new AppRun())
            {
                SignIn(run);
                run.Type("Type a name or serial number", "CAT-100");
                run.Tap("Authenticate");
                TypeLast(run, "Serial number:", "ABC9999999999999");
                var screen = TapLast(run, "Submit");

                Assert.Contains("Invalid serial number.", screen);
                Assert.Contains("The serial number you entered was not found", screen);

                TapLast(run, "Try again");
                TypeLast(run, "Serial number:", "ABC1000000000001");
                screen = TapLast(run, "Submit");

                Assert.Contains("-- popup ProductAuthenticationPage --", screen);
                Assert.Contains("Serial number: ABC1000000000001", screen.Substring(0, screen.IndexOf("-- popup")));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // J8: a wrong authentication code → the failure panel; the product's code → the success panel.
        [Fact]
        public void AuthenticationCodeDecidesThePanel()
        {
            using (var run = new AppRun())
            {
                SignIn(run);
                run.Type("Type a name or serial number", "ABC1000000000001");
                run.Tap("Authenticate");
                TypeLast(run, "Security code", "AUTH-9999");
                var screen = TapLast(run, "Authenticate");

                Assert.Contains("Authentication failed. Please try again.", screen);
                Assert.Contains("Authentication code does not match.", screen);

                TapLast(run, "Try again");
                TypeLast(run, "Security code", "AUTH-1001");
                screen = TapLast(run, "Authenticate");

                Assert.Contains("Genuine product", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // J8b: a scanned known suspect → report it; the gateway holds the report and the e-mail.
        [Fact]
        public void SuspectProductIsReported()
        {
            using (var run = new AppRun())
            {
                SignIn(run);
                run.Do("tab 4");
                run.Tap("Scan");
                var screen = run.Do("scan " + QrPicture(run, "ABC3000000000003"));
                Assert.Contains("This product is a known suspect.", screen);

                run.Tap("Report an issue");
                // The app's e-mail rule takes top-level domains of two or three letters.
                run.Type("Type your email", "una.one@example.org");
                run.Type("Comments", "Label looks printed over");
                screen = run.Tap("Send report");

                Assert.Contains("Your issue has been reported.", screen);
                Assert.Contains(AppRun.Gateway.Reports, r => (string)r["serialNumber"] == "ABC3000000000003"
                    && (string)r["comments"] == "Label looks printed over");
                Assert.Contains(AppRun.Gateway.Mails, m => (string)m["emailcc"] == "una.one@example.org"
                    && ((string)m["emailbody"]).Contains("ABC3000000000003"));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // J13: a serial the gateway answers with alternates lists them; picking one opens its product.
        [Fact]
        public void AlternateSerialsLeadToTheirProducts()
        {
            using (var run = new AppRun())
            {
                SignIn(run);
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

        // Signs in the seeded user on a device that knows where it is (scans and look-ups need a place).
        private static void SignIn(AppRun run)
        {
            File.WriteAllText(Path.Combine(run.DataFolder, "device.txt"), "location 45.4642 9.1900\nplace IT|Milano|Milan\n");
            run.Type("Email / Username", "una.one@example.com");
            run.Type("Password", "Una#Pass1");
            run.Tap("Sign in");
        }

        // A PNG of the text's QR code, as a camera would see it.
        private static string QrPicture(AppRun run, string text)
        {
            var writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 300, Height = 300 } };
            var pixels = writer.Write(text);
            var path = Path.Combine(run.DataFolder, "qr-" + text.GetHashCode().ToString("x") + ".png");
            using (var image = Image.LoadPixelData<Bgra32>(pixels.Pixels, pixels.Width, pixels.Height))
            {
                image.SaveAsPng(path);
            }
            return path;
        }

        // A popup lies over the page: its elements are the last ones with the text.
        private static int Last(AppRun run, string text)
        {
            var match = Regex.Matches(run.Screen, @"^\s*(\d+) +(.*)$", RegexOptions.Multiline).Last(m => m.Groups[2].Value.Contains(text));
            return int.Parse(match.Groups[1].Value);
        }

        private static string TapLast(AppRun run, string text) => run.Do("tap " + Last(run, text));

        private static string TypeLast(AppRun run, string text, string value) => run.Do("type " + Last(run, text) + " " + value);
    }
}
