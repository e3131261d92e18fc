using System.Linq;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class GroupTests
    {
        // Una ends her seeded group, makes a new one and invites ben; ben accepts; una changes his role.
        [Fact]
        public void GroupIsMadeAndTheInvitedUserJoinsIt()
        {
            using (var run = new AppRun())
            {
                run.SignIn("una.one@example.com", "Una#Pass1");
                run.Tap("My Profile");
                run.Tap("My Group");
                run.Tap("⋮");
                run.Tap("End group");
                Assert.Contains("The group has been ended.", run.Tap("button   OK"));
                run.Tap("Close");

                run.Tap("⋮");
                run.Tap("Make new group");
                run.Type("Type the group name", "Crew B");
                run.Type("Type a short description", "Night shift crew");
                Assert.Contains("The new group has been created.", run.Tap("Save"));
                run.Tap("Close");

                run.Tap("⋮");
                run.Tap("Add member");
                run.Type("Type the email of the member", "ben.two@example.com");
                run.Tap("Technician");
                Assert.Contains("The member has been added to your group.", run.Tap("button   Add"));
                run.Do("answer OK");
                run.Do("back");
                run.Tap("Sign out");

                run.SignIn("ben.two@example.com", "Ben#Pass2");
                run.Tap("My Profile");
                run.Tap("Group invitations");
                run.Tap("Crew B");
                run.Tap("Join group");
                run.Tap("button   Accept");
                var group = AppRun.Gateway.Groups.Single();
                Assert.Equal("Crew B", group.Name);
                Assert.Equal("Technician", group.Members["E1002"]);
                run.Tap("Sign out");

                run.SignIn("una.one@example.com", "Una#Pass1");
                run.Tap("My Profile");
                run.Tap("My Group");
                run.Do("tap " + (run.Number("Ben Two") + 1));
                run.Tap("Change access");
                run.Tap("Contractor");
                run.Tap("Apply");
                Assert.Contains("The user's access level has been changed.", run.Tap("button   OK"));
                Assert.Equal("Contractor", group.Members["E1002"]);
                Assert.Empty(run.Phone.Crashes);
            }
        }
    }
}
