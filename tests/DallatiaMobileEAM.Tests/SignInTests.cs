using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class SignInTests
    {
        // J1: a seeded user's name and password open the four tabs.
        [Fact]
        public void SeededUserSignsInToTheFourTabs()
        {
            using (var run = new AppRun())
            {
                run.Type("Email / Username", "una.one@example.test");
                run.Type("Password", "Una#Pass1");
                var screen = run.Tap("Sign in");

                Assert.Contains("== Home ==", screen);
                Assert.Contains("My Projects", screen);
                Assert.Empty(run.Phone.Crashes);
            }
        }
    }
}
