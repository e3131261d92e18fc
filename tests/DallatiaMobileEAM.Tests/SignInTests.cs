using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class SignInTests
    {
        // A seeded user's name and password open the four tabs.
        [Fact]
        public void SeededUserSignsInToTheFourTabs()
        {
            using (var run = new AppRun())
            {
                var screen = run.SignIn("una.one@example.com", "Una#Pass1");

                Assert.Contains("== Home ==", screen);
                Assert.Contains("My Projects", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // An empty field and a wrong password are answered by the app's alerts, and the login page stays.
        [Fact]
        public void EmptyFieldOrWrongPasswordIsRefused()
        {
            using (var run = new AppRun())
            {
                run.Type("Email / Username", "una.one@example.com");
                var screen = run.Tap("Sign in");
                Assert.Contains("Please enter valid credentials", screen);
                run.Do("answer Ok");

                run.Type("Password", "Una#Pass2");
                screen = run.Tap("Sign in");
                Assert.Contains("-- alert: Error --", screen);
                Assert.Contains("Incorrect username or password.", screen);
                Assert.Contains("== Sign in ==", run.Do("answer Ok"));
            }
        }

        // A guest gets the four tabs, and the Projects tab asks to register.
        [Fact]
        public void GuestGetsTheTabsAndIsAskedToRegisterForProjects()
        {
            using (var run = new AppRun())
            {
                Assert.Contains("== Home ==", run.Tap("Continue as guest"));

                var screen = run.Tap("My Projects");

                Assert.Contains("Kindly register to use this functionality.", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }

        // With "Remember me" ticked (its default), the next start shows the name and password filled in.
        [Fact]
        public void RememberedCredentialsAreFilledInOnTheNextStart()
        {
            string folder;
            using (var run = new AppRun())
            {
                folder = run.DataFolder;
                run.SignIn("una.one@example.com", "Una#Pass1");
            }

            using (var run = new AppRun(folder))
            {
                Assert.Contains("Email / Username: una.one@example.com", run.Screen);
                Assert.Contains("Password: *********", run.Screen);
                Assert.Contains("== Home ==", run.Tap("Sign in"));
            }
        }
    }
}
