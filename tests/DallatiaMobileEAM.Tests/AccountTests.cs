using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class AccountTests
    {
        // Forgot password from the login page: an empty e-mail warns, a known one is confirmed and mailed.
        [Fact]
        public void ForgotPasswordSendsTheRecoveryMail()
        {
            using (var run = new AppRun())
            {
                run.Tap("Forgot your password?");
                Assert.Contains("button   Missing information", run.TapLast("Submit"));

                run.Type("Email:", "una.one@example.com");
                var screen = run.TapLast("Submit");

                Assert.Contains("An email has been sent to your account email address", screen);
                Assert.Contains(AppRun.Gateway.Mails, m => (string)m["emailtoid"] == "una.one@example.com");
            }
        }

        // Change password from the profile page: the new password then signs in, the old one doesn't.
        [Fact]
        public void ChangedPasswordReplacesTheOldOne()
        {
            using (var run = new AppRun())
            {
                run.SignIn("una.one@example.com", "Una#Pass1");
                run.Tap("My Profile");
                run.Tap("Change password");
                run.Type("current password", "Una#Pass1");
                run.Type("New password:", "New@Pass22");
                var screen = run.Type("Confirm new password:", "New@Pass22");
                Assert.Contains("Your password has been updated.", screen);
                run.Do("answer OK");
                Assert.Contains("== Sign in ==", run.Tap("Sign out"));

                Assert.Contains("Incorrect username or password.", run.SignIn("una.one@example.com", "Una#Pass1"));
                run.Do("answer Ok");
                Assert.Contains("== Home ==", run.SignIn("una.one@example.com", "New@Pass22"));
            }
        }

        // Self-registration from the login page; the new user signs in with the mailed password, and the
        // same e-mail can't register again.
        [Fact]
        public void RegisteredUserSignsInAndCannotRegisterTwice()
        {
            using (var run = new AppRun())
            {
                Assert.Contains("We have sent you an email.", Register(run, "cal.three@example.com"));
                run.Do("answer Ok");
                var mail = AppRun.Gateway.Mails.Last(m => (string)m["emailtoid"] == "cal.three@example.com");
                var password = Regex.Match((string)mail["emailbody"], @"password is (\S+)").Groups[1].Value;

                Assert.Contains("This user is already registered.", Register(run, "cal.three@example.com"));
                run.Do("answer Ok");

                Assert.Contains("== Home ==", run.SignIn("cal.three@example.com", password));
                Assert.Empty(run.Phone.Crashes);
            }
        }

        static string Register(AppRun run, string email)
        {
            run.Tap("Register now");
            run.Type("First name", "Cal");
            run.Type("Last name", "Three");
            run.Type("Email", email);
            run.Type("company name", "Acme");
            run.Type("First line of address", "1 Main St");
            run.Type("Town / City", "Milan");
            run.Type("Country / State / Region", "Lombardy");
            run.Type("Postal / ZIP code", "20100");
            run.Do("pick " + run.Number("picker") + " Italy");
            return run.Tap("Register");
        }
    }
}
