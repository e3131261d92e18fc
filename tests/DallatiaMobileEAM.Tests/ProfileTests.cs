using System.Linq;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class ProfileTests
    {
        // The profile page from Home's profile button, personal info edited and saved, then sign out.
        [Fact]
        public void PersonalInfoIsSavedAndSignOutReturnsToLogin()
        {
            using (var run = new AppRun())
            {
                run.SignIn();
                run.Tap("My Profile");
                run.Tap("Personal information");
                Assert.Contains("una.one@example.com", run.Screen);

                run.Tap("Edit");
                run.Type("+1 555 0101", "+1 555 0199");
                var screen = run.Tap("Save");

                Assert.Contains("Your personal information has been updated.", screen);
                Assert.Equal("+1 555 0199", AppRun.Gateway.Users.Single(u => u.EpicId == "E1001").Phone);

                run.Do("answer OK");
                run.Do("back");
                Assert.Contains("== Sign in ==", run.Tap("Sign out"));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // Both switches keep their state when the app starts again on the same data.
        [Fact]
        public void SettingsSwitchesKeepTheirStateAcrossARestart()
        {
            string folder;
            using (var run = new AppRun())
            {
                OpenSettings(run);
                run.Do("tap " + (run.Number("Use front camera") + 1));
                run.Do("tap " + (run.Number("Hide regional notices") + 1));
                folder = run.DataFolder;
            }
            using (var run = new AppRun(folder))
            {
                var screen = OpenSettings(run);

                Assert.Contains(run.Number("Use front camera") + 1 + " switch   on", screen);
                Assert.Contains(run.Number("Hide regional notices") + 1 + " switch   on", screen);
            }
        }

        // Each help topic shows its text.
        [Fact]
        public void EachHelpTopicShowsItsText()
        {
            using (var run = new AppRun())
            {
                run.SignIn();
                run.Tap("My Profile");
                run.Tap("Help");

                Assert.Contains("Quick access menu", run.Tap("button   Home screen"));
                Assert.Contains("The scanner function is a key tool", run.Tap("button   Scanner"));
                Assert.Contains("The My Projects function of the app", run.Tap("button   My Projects"));
                Assert.Contains("The My Library function of the app", run.Tap("button   My Library"));
                Assert.Contains("the My Profile menu item provides access", run.Tap("button   My Profile"));
            }
        }

        private static string OpenSettings(AppRun run)
        {
            run.SignIn();
            run.Tap("My Profile");
            return run.Tap("Settings");
        }
    }
}
