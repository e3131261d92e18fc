using System.Linq;
using System.Text.RegularExpressions;
using Dallatia.Mobile.EAM.Core;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class AccountTests
    {
        // J4: forgot password from the login page: an empty e-mail warns, a known one is confirmed and mailed.
        [Fact]
        public void ForgotPasswordSendsTheRecoveryMail()
        {
            // A new process starts with no user; an earlier run in this one may have left one signed in.
            App.CurrentUser = null;
            using (var run = new AppRun())
            {
                run.Tap("Forgot your password?");
                Assert.Contains("button   Missing information", TapLast(run, "Submit"));

                run.Type("Email:", "una.one@example.com");
                var screen = TapLast(run, "Submit");

                Assert.Contains("An email has been sent to your account email address", screen);
                Assert.Contains(AppRun.Gateway.Mails, m => (string)m["emailtoid"] == "una.one@example.com");
            }
        }

        // J4: change password from the profile page: the new password then signs in, the old one doesn't.
        [Fact]
        public void ChangedPasswordReplacesTheOldOne()
        {
            using (var run = new AppRun())
            {
                SignIn(run, "una.one@example.com", "Una#Pass1");
                run.Tap("My Profile");
                run.Tap("Change password");
                run.Type("current password", "Una#Pass1");
                run.Type("New password:", "New@Pass22");
                var screen = run.Type("Confirm new password:", "New@Pass22");
                Assert.Contains("Your password has been updated.", screen);
                run.Do("answer OK");
                Assert.Contains("== Sign in ==", run.Tap("Sign out"));

                Assert.Contains("Incorrect username or password.", SignIn(run, "una.one@example.com", "Una#Pass1"));
                run.Do("answer Ok");
                Assert.Contains("== Home ==", SignIn(run, "una.one@example.com", "New@Pass22"));
            }
        }

        // J5: self-registration from the login page; the new user signs in with the mailed password, and the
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

                Assert.Contains("== Home ==", SignIn(run, "cal.three@example.com", password));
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

        static string SignIn(AppRun run, string user, string password)
        {
            run.Type("Email / Username", user);
            run.Type("Password", password);
            return run.Tap("Sign in");
        }

        /// <summary>
        /// Taps the last numbered element whose line holds the text (the forgot-password form lies over the
        /// change-password one, and both have a Submit button).
        /// </summary>
        static string TapLast(AppRun run, string text)
        {
            var number = Regex.Matches(run.Screen, @"^\s*(\d+) +(.*)$", RegexOptions.Multiline)
                .Where(m => m.Groups[2].Value.Contains(text)).Last().Groups[1].Value;
            return run.Do("tap " + number);
        }
    }
}
