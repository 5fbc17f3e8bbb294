using System;
using System.IO;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VetDesktop.api;
using VetDesktop.data;
using VetServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VetDesktop.Tests
{
    /// <summary>
    /// The stand-in server on a free loopback port, started once; the app's local store goes to a
    /// folder of its own.
    /// </summary>
    static class TestServer
    {
        public const string Secret = "test-secret";
        static readonly Lazy<Db> db = new Lazy<Db>(Start);

        public static Db Db => db.Value;

        static Db Start()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "vetdesktop-tests-" + Guid.NewGuid()));
            var app = Program.Create(new[] { "--port=0", "--secret=" + Secret, "--roles=head@clinic.test=HEAD;admin@clinic.test=ADMINISTRATOR" });
            app.StartAsync().Wait();
            Environment.SetEnvironmentVariable("VETDESKTOP_SERVER", app.Urls.First() + "/api");
            Environment.SetEnvironmentVariable("VETDESKTOP_FILES", app.Urls.First() + "/");
            return app.Services.GetRequiredService<Db>();
        }

        /// <summary>
        /// Registers a new account (or signs in to one registered before) as the sign-in page does.
        /// </summary>
        public static User SignIn(string email = null)
        {
            _ = Db;
            email ??= Guid.NewGuid().ToString("N") + "@clinic.test";
            var session = VetService.Instance.CreateUser(Secret, new User("Иван", "Петров", "Сергеевич", email, "password1")).Result;
            if (!session.Alive) session = VetService.Instance.Auth(email, "password1").Result;
            VetService.User = VetService.Instance.GetUserByID(session.Owner, session.Token).Result;
            VetService.Session = session;
            return VetService.User;
        }
    }
}
