using System.Linq;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class ManagedProductTests
    {
        // An authenticated product's registration form from the gateway, filled (a choice picked in a multiple-choice
        // field too) and sent.
        [Fact]
        public void ProductIsRegisteredFromItsPage()
        {
            using (var run = new AppRun(device: AppRun.InMilan))
            {
                run.SignIn();
                run.Type("Type a name or serial number", "ABC1000000000001");
                run.Tap("⋮");
                run.Tap("Register");
                run.Type("Security code", "AUTH-1001");
                run.TapLast("Authenticate");
                var screen = run.Tap("Register");
                Assert.Contains("Type Serial Number: ABC1000000000001", screen);

                run.Do("pick " + run.Number("Installed by:") + " Installer");
                run.Do("tap " + (run.Number("Used for*") + 1));
                run.Tap("row      Motors");
                run.Tap("button   OK");
                run.Do("tap " + (run.Number("I agree") - 1));
                screen = run.Tap("Submit");

                Assert.Contains("Details have been submitted", screen);
                var sent = AppRun.Gateway.Registrations.Single().ToJsonString();
                Assert.Contains("\"formId\":\"4975\"", sent);
                Assert.Contains("\"value\":\"ABC1000000000001\"", sent);
                Assert.Contains("\"value\":\"Installer\"", sent);
                Assert.Contains("\"value\":\"motors\"", sent);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // My Library's managed products, one product's purchase access switched off.
        [Fact]
        public void AccessSwitchOfManagedProductReachesGateway()
        {
            using (var run = new AppRun())
            {
                OpenAccessPage(run);
                run.Do("tap " + (run.Number("Purchase access control") + 1));

                var product = AppRun.Gateway.Managed["ABC1000000000001"];
                Assert.Equal("N", product.PurchaseControl);
                Assert.Equal("Y", product.DocControl);
                Assert.Equal("Y", product.BomControl);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // Ben, once in Una's group, is added to a product, found by a search after one with no hits, removed,
        // added again and made its owner.
        [Fact]
        public void ProductUsersAreAddedRemovedAndOwnershipTransferred()
        {
            using (var run = new AppRun())
            {
                AppRun.Gateway.Groups.Single(g => g.Id == "G-1").Members["E1002"] = "Technician";
                OpenAccessPage(run);
                run.Tap("Product users");

                Assert.Contains("Ben Two | ben.two@example.com | Read Only", AddBen(run));
                Assert.Contains(AppRun.Gateway.Managed["ABC1000000000001"].Users, u => u["userId"] == "E1002");
                Assert.DoesNotContain("Ben Two", run.Type("Search product users", "nobody"));
                var found = run.Type("Search product users", "ben");
                Assert.Contains("Ben Two", found);
                Assert.DoesNotContain("Una One", found);

                run.Tap("Ben Two");
                run.Tap("Remove product user");
                run.Tap("OK");
                run.TapLast("OK");
                run.Do("back");
                Assert.DoesNotContain("Ben Two", run.Tap("Product users"));

                AddBen(run);
                run.Tap("Ben Two");
                run.Tap("Make product owner");
                run.Tap("OK");
                run.TapLast("OK");
                run.Do("back");
                var screen = run.Tap("Product users");

                Assert.Contains("Ben Two | ben.two@example.com | Admin", screen);
                Assert.Contains("Una One | una.one@example.com | Read Only", screen);
                Assert.Equal("E1002", AppRun.Gateway.Managed["ABC1000000000001"].Master);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        static string AddBen(AppRun run)
        {
            run.Tap("⋮");
            run.Tap("Add product users");
            run.Tap("Ben Two");
            run.Tap("button   Add");
            return run.Tap("OK");
        }

        static void OpenAccessPage(AppRun run)
        {
            run.SignIn();
            run.Do("tab 3");
            run.Tap("Managed products");
            run.Tap("ABC1000000000001");
            run.Tap("⋮");
            run.Tap("Manage product access");
        }
    }
}
