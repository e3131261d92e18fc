using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Dallatia.Mobile.EAM.Core;
using Xamarin.Forms;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class ProjectLibraryTests
    {
        // A project is created, edited, given library products and a note, then deleted; the list shows what
        // the gateway holds after each step.
        [Fact]
        public void ProjectIsCreatedEditedFilledNotedAndDeleted()
        {
            using (var run = new AppRun())
            {
                run.SignIn();
                run.Do("tab 2");
                run.Tap("⋮");
                run.Tap("Create new project");
                run.Do("type " + (run.Number("Project name") + 1) + " Roof solar");
                run.Do("type " + (run.Number("Town / City") + 1) + " Dayton");
                var screen = run.Tap("Save");
                Assert.Contains("Roof solar | Dayton", screen);
                Assert.Equal("Dayton", Project("Roof solar").Fields["city"]);
                Assert.Equal(AppRun.Gateway.Projects.Count(p => p.Owner == "E1001"), Rows(screen));

                run.Do("tap " + (run.Number("Roof solar") + 1));
                run.Tap("Edit");
                run.Do("type " + (run.Number("Town / City") + 1) + " Columbus");
                Assert.Contains("Roof solar | Columbus", screen = run.Tap("Save"));
                Assert.Equal("Columbus", Project("Roof solar").Fields["city"]);
                Assert.Equal(AppRun.Gateway.Projects.Count(p => p.Owner == "E1001"), Rows(screen));

                run.Tap("Roof solar");
                run.Tap("⋮");
                run.Tap("Add products");
                run.Do("tap " + (run.Number("CAT-200") + 2));
                Assert.Contains("Product Successfully Updated To Project.", run.Tap("button   Add"));
                Assert.Contains("Roof solar | Columbus", screen = run.Do("answer Ok"));
                Assert.Contains("Products: 1", screen.Split('\n').Single(l => l.Contains("Roof solar")));
                Assert.Equal("CAT-200", Project("Roof solar").Products.Single()["catalogNumber"]);

                run.Tap("Roof solar");
                run.Tap("Notes");
                run.Tap("Edit");
                run.Do("type " + run.Number("editor") + " Order the inverter first.");
                Assert.Contains("The project has been saved.", run.Tap("Save"));
                Assert.Equal("Order the inverter first.", Project("Roof solar").Fields["notes"]);

                run.Do("answer OK");
                run.Do("back");
                run.Do("back");
                run.Do("tap " + (run.Number("Roof solar") + 1));
                run.Tap("Delete");
                screen = run.Do("answer Ok");
                Assert.Contains("The project has been deleted.", screen);
                Assert.DoesNotContain("Roof solar", screen);
                Assert.Null(Project("Roof solar"));
                Assert.Equal(AppRun.Gateway.Projects.Count(p => p.Owner == "E1001"), Rows(screen));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // My Library lists the products and the documents saved on the phone; a product is removed.
        [Fact]
        public void LibraryListsProductsAndDocumentsAndRemovesOne()
        {
            using (var run = new AppRun(device: AppRun.InSpringfield))
            {
                run.SignIn();
                run.Do("tab 3");
                var screen = run.Tap("Products");
                Assert.Contains("PF-500 | ABC2000000000002", screen);
                Assert.Contains("CAT-100 | ABC1000000000001", screen);

                // A sample report saves a document to the library.
                run.Tap("CAT-100");
                run.Tap("⋮");
                run.Tap("Test reports");
                run.Type("Security code", "AUTH-1001");
                // The popup's button lies over the page's.
                run.TapLast("button   Authenticate");
                run.Tap("Buy data");
                run.Tap("Sample Test Report");
                run.Do("back");
                run.Do("back");
                run.Do("back");
                Assert.Contains("Test Report Sample-ABC1000000000001-CAT-100", run.Tap("My documents"));

                run.Do("back");
                run.Tap("Products");
                run.Do("tap " + (run.Number("CAT-200") + 1));
                run.Tap("Delete");
                screen = run.Do("answer Ok");
                Assert.DoesNotContain("CAT-200", screen);
                Assert.Equal(2, Rows(screen));
                Assert.DoesNotContain(AppRun.Gateway.Library, i => i["owner"] == "E1001" && i["catalogNumber"] == "CAT-200");
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // A product removed while the device is offline is queued, and sent once the device is back online.
        [Fact]
        public void LibraryChangeMadeOfflineIsSentWhenBackOnline()
        {
            using (var run = new AppRun())
            {
                run.SignIn();
                run.Do("tab 3");
                run.Tap("Products");
                var device = Path.Combine(run.DataFolder, "device.txt");
                File.WriteAllText(device, "offline\n");
                run.Do("tap " + (run.Number("CAT-200") + 1));
                run.Tap("Delete");
                Assert.Contains("No internet connection. Data will be updated automatically", run.Do("answer Ok"));
                run.Tap("OK");
                Thread.Sleep(2000);
                Assert.Contains(AppRun.Gateway.Library, i => i["owner"] == "E1001" && i["catalogNumber"] == "CAT-200");

                File.Delete(device);
                var clock = Stopwatch.StartNew();
                while (AppRun.Gateway.Library.Any(i => i["owner"] == "E1001" && i["catalogNumber"] == "CAT-200") && clock.ElapsedMilliseconds < 10000)
                {
                    Thread.Sleep(200);
                }
                Assert.DoesNotContain(AppRun.Gateway.Library, i => i["owner"] == "E1001" && i["catalogNumber"] == "CAT-200");
                Assert.DoesNotContain("CAT-200", run.Screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        static int Rows(string screen)
        {
            return screen.Split('\n').Count(l => l.Contains(" row "));
        }

        static Gateway.ProjectRecord Project(string name)
        {
            return AppRun.Gateway.Projects.SingleOrDefault(p => p.Owner == "E1001" && p.Fields["projectName"] == name);
        }
    }
}
