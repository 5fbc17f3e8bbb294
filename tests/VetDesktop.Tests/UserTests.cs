/*
 * Exercises the account flow against the shared test server. Most tests start with
 * TestServer.SignIn, which starts the server on first use and leaves the user and session in
 * VetService's static User and Session properties; the tests then check sign-in, registration
 * rules, password restore, profile updates and the session written to the local store. All tests
 * share that static state, which is why TestServer.cs turns off parallel test runs for the
 * assembly.
 */
using System.IO;
using Crate.Core.DataContext;
using VetDesktop.api;
using VetDesktop.constants;
using VetDesktop.data;
using Xunit;

namespace VetDesktop.Tests
{
    public class UserTests
    {
        [Fact]
        public void SignInStoresSessionAndUserUntilSignOut()
        {
            // SignIn registers a fresh random address with the password it always uses, and
            // CloseSession clears the static session, so the sign-ins below start with none.
            var registered = TestServer.SignIn();
            VetService.CloseSession();

            // A wrong password comes back as a session whose Alive is false, not as an exception.
            Assert.False(VetService.Instance.Auth(registered.Email, "wrong-password").Result.Alive);
            // The password goes in the body: a sign-in with it in the URL is not taken.
            var server = System.Environment.GetEnvironmentVariable("VETDESKTOP_SERVER");
            Assert.False(new System.Net.Http.HttpClient().GetAsync(server + "/auth?login=" + registered.Email + "&password=password1").Result.IsSuccessStatusCode);
            var session = VetService.Instance.Auth(registered.Email, "password1").Result;
            Assert.True(session.Alive);
            // These are the same steps SignIn takes: fetch the user by the session's owner id and
            // token, then store both.
            VetService.User = VetService.Instance.GetUserByID(session.Owner, session.Token).Result;
            VetService.Session = session;

            Assert.Equal(session.Token, VetService.Session.Token);
            // The full name is expected as surname, first name, patronymic, built from the names
            // SignIn registers.
            Assert.Equal("Петров Иван Сергеевич", VetService.User.FullFullname);
            // Any address not listed in the server's --roles argument is expected to get DOCTOR.
            Assert.Equal(User.UserRights.DOCTOR, VetService.User.GetRights());
            VetService.CloseSession();
            Assert.Null(VetService.Session);
            Assert.Null(VetService.User);
        }

        [Fact]
        public void RegistrationNeedsTheClinicSecretAndGivesTheConfiguredRole()
        {
            // Reading Db starts the server. Start is what sets the server URL that VetService is
            // expected to use, so it has to run before the direct CreateUser call.
            _ = TestServer.Db;
            var user = new User("Анна", "Смирнова", "", "refused@clinic.test", "password1");
            // A wrong clinic secret gives a dead session, and no account is created.
            Assert.False(VetService.Instance.CreateUser("wrong", user).Result.Alive);

            // This address is mapped to HEAD in the --roles argument. SignIn falls back to Auth if
            // an earlier test already registered it.
            Assert.Equal(User.UserRights.HEAD, TestServer.SignIn("head@clinic.test").GetRights());
            Assert.True(VetService.User.HasRootStorageRights());
        }

        [Fact]
        public void PasswordRestoreSignsInWithTheNewPassword()
        {
            var user = TestServer.SignIn();
            // The restore code is read straight from the server's RestoreSecrets, keyed by email.
            VetService.Instance.RestoreUserSecret(user.Email).Wait();
            string code = TestServer.Db.RestoreSecrets[user.Email];

            // A wrong code gives a dead session.
            Assert.False(VetService.Instance.RestoreUserPassword(user.Email, "newpassword", "000000x").Result.Alive);
            // The right code returns a live session for the same user, and the new password then
            // works with Auth.
            var session = VetService.Instance.RestoreUserPassword(user.Email, "newpassword", code).Result;
            Assert.True(session.Alive);
            Assert.Equal(user.Id, session.Owner);
            Assert.True(VetService.Instance.Auth(user.Email, "newpassword").Result.Alive);
        }

        [Fact]
        public void ProfileUpdateKeepsNamesAndPhone()
        {
            var user = TestServer.SignIn();
            user.Name = "Пётр";
            user.Phone = 9123456789;
            var updated = VetService.Instance.UpdateUser(VetService.Session.Token, user).Result;

            // Fullname is the surname followed by the initials of the new first name and the
            // patronymic.
            Assert.Equal("Петров П. С.", updated.Fullname);
            // The phone is read back through GetUsers, which shows it was stored on the server and
            // not only echoed in the reply.
            Assert.Equal(9123456789, VetService.Instance.GetUsers(VetService.Session.Token).Result.Find(u => u.Id == user.Id).Phone);
        }

        [Fact]
        public void StoreKeepsTheSessionForTheNextRun()
        {
            TestServer.SignIn();
            // On Unix, .NET resolves LocalApplicationData from XDG_DATA_HOME. TestServer.Start
            // points that variable at a fresh temp folder, so this path is the store of this run
            // only.
            string file = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "VetDesktop", "db.json");
            // A second context opened on the same file reads what the app wrote, as the next start
            // of the app would.
            IDataContext nextRun = new FileDataContext(file);

            Assert.Contains(VetService.Session.Token, nextRun.Pairs.Get(DBKeys.Session));
        }
    }
}
