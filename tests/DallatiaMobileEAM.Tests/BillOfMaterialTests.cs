using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class BillOfMaterialTests
    {
        // The seeded parent shows its two children; the library's scanner goes on after a plain number and reads a
        // serial (its authentication is closed); a library product with no serial, given one at the serial prompt, is
        // added as a component: held by the gateway's hierarchy and shown when the bill of materials comes back.
        [Fact]
        public void AddedComponentJoinsTheHierarchy()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                var screen = OpenBillOfMaterial(run);
                Assert.Contains("ABC2000000000021", screen);
                Assert.Contains("ABC2000000000022", screen);

                StartAction(run, "Add component");
                run.Tap("button   Scan");
                run.Do("scan " + run.QrPicture("12345"));
                Assert.Contains("Serial number: ABC2000000000023", run.Do("scan " + run.QrPicture("ABC2000000000023")));
                run.Tap("GreyCloseIcon");
                run.Tap("row      CAT-200");
                run.TypeLast("Serial number:", "ABC2000000000023");
                run.TapLast("Submit");
                run.Type("Security code", "AUTH-2023");
                run.Tap("button   Authenticate");
                run.Tap("button   OK");
                Assert.Contains("The component has been added to the bill of material.", run.Tap("Continue"));
                screen = run.Tap("button   OK");

                Assert.Equal("ABC2000000000002", AppRun.Gateway.Serial("ABC2000000000023").Parent);
                Assert.Contains("== Bill of material ==", screen);
                Assert.Contains("ABC2000000000023", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A child replaced by a library product: the bill of materials shows the new one instead; a remove
        // started afterwards is a remove again, not another replace.
        [Fact]
        public void ReplacedComponentShowsInTheBillOfMaterial()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                OpenReplacement(run);
                Assert.Contains("The bill of material has been updated.", run.Tap("Confirm"));
                var screen = run.Tap("button   OK");

                Assert.Contains("== Bill of material ==", screen);
                Assert.Contains("ABC1000000000001", screen);
                Assert.DoesNotContain("ABC2000000000021", screen);
                run.Tap("⋮");
                run.Tap("Remove component");
                Assert.Contains("Are you sure you want to remove this component?", run.Tap("ABC2000000000022"));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // On the replace form, a scanned serial that no product matches is not validated as the product scanned before it.
        [Fact]
        public void ReplacementScannedWithAnUnknownSerialIsNotValidated()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                OpenReplacement(run);
                run.Tap("Edit");
                run.TapLast("ScanGreyIcon");
                run.Do("scan " + run.QrPicture("ABC1000000000001"));
                run.TapLast("ScanGreyIcon");
                run.Do("scan " + run.QrPicture("ABC9999999999999"));
                run.Do("answer Ok");

                Assert.DoesNotContain("Enter the security code", run.Tap("Confirm"));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A child removed by scanning its code (a closed scanner goes back to the form): the gateway clears its
        // parent and the bill of materials no longer lists it.
        [Fact]
        public void RemovedComponentLeavesTheBillOfMaterial()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                OpenBillOfMaterial(run);
                StartAction(run, "Remove component");
                run.Tap("ScanGreyIcon");
                Assert.Contains("ScanGreyIcon", run.Tap("WhiteCloseIcon"));
                run.Tap("ScanGreyIcon");
                run.Do("scan " + run.QrPicture("ABC2000000000021"));
                Assert.Contains("The bill of material has been updated.", run.Tap("Confirm"));
                var screen = run.Tap("button   OK");

                Assert.Null(AppRun.Gateway.Serial("ABC2000000000021").Parent);
                Assert.Contains("== Bill of material ==", screen);
                Assert.DoesNotContain("ABC2000000000021", screen);
                Assert.Contains("ABC2000000000022", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // Signed in with a known position, the seeded assembly looked up on Home, its component hierarchy opened.
        static string OpenBillOfMaterial(AppRun run)
        {
            run.SignIn();
            run.Type("Type a name or serial number", "ABC2000000000002");
            return run.Tap("Component hierarchy");
        }

        // An action of the menu, after the parent's security code.
        static void StartAction(AppRun run, string action)
        {
            run.Tap("⋮");
            run.Tap(action);
            run.Type("Security code", "AUTH-2002");
            run.Tap("button   OK");
        }

        // The replace form, with the child ABC2000000000021 to be replaced by the library's CAT-100 unit.
        static void OpenReplacement(AppRun run)
        {
            OpenBillOfMaterial(run);
            StartAction(run, "Replace component");
            run.Tap("ABC2000000000021");
            PickFromLibrary(run);
            run.Tap("Continue");
        }

        // The library's CAT-100 unit, authenticated with its code.
        static void PickFromLibrary(AppRun run)
        {
            run.Tap("CAT-100 | ABC1000000000001");
            run.Type("Security code", "AUTH-1001");
            run.Tap("button   Authenticate");
            run.Tap("button   OK");
        }
    }
}
