/*
 * Tests licensing, update checks, registry reads and usage reports against a LicenseServiceStub
 * that runs in this process on a free local port. The static field starts one stub, publishing
 * version 99.0, before the first test. Because xUnit creates a new instance for each test, the
 * constructor points both the service address and the analytics address back at that stub every
 * time. The stub's users, the environment, AlravioStartCommand's statics, the stored user file,
 * the registry and Console all outlive a single test, so parallel runs are turned off. Tests that
 * need a failure swap in an address from FreePort, where nothing listens.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Alravio.Revit.Analytics;
using Alravio.Revit.Licensing;
using Alravio.Revit.UI.ViewModels.Helpers;
using Alravio.Stubs;
using Microsoft.Win32;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alravio.Tests
{
    /// <summary>
    /// Runs under Mono, which has no WPF: only paths free of WPF types are reached. Every address
    /// points at a licence service stand-in started here, on this machine.
    /// </summary>
    public class AlravioTests
    {
        private static readonly string Service = StartService("99.0");

        /// <summary>
        /// This runs before every test, which undoes any address that an earlier test redirected.
        /// </summary>
        public AlravioTests()
        {
            Environment.SetEnvironmentVariable("ALRAVIO_SERVICE_URL", Service);
            Environment.SetEnvironmentVariable("ALRAVIO_ANALYTICS_URL", Service);
        }

        /// <summary>
        /// Port 0 lets the system pick a free port. Once the listener stops, nothing listens on
        /// that port, so the number serves either as a port for a new stub or as an address that
        /// refuses connections.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string StartService(string latestVersion)
        {
            var port = FreePort();
            new LicenseServiceStub(port, latestVersion).Start();
            return "http://127.0.0.1:" + port + "/";
        }

        /// <summary>
        /// Returns the message passed to the failure callback, or null when that callback never
        /// runs. The cast gives the conditional operator a delegate type, because two method groups
        /// have none.
        /// </summary>
        private static async Task<string> Authenticate(bool signUp, string email, string password)
        {
            string failure = null;
            var authenticate = signUp ? (Func<string, string, Action<string>, Action<string>, Task>)License.SignUp : License.SignIn;
            await authenticate(email, password, message => { }, message => failure = message);
            return failure;
        }

        [Fact]
        public async Task StoredUserIsReadBackProtectedOrPlain()
        {
            var file = Path.Combine(AlravioApp.DirectoryPathUser, "alravio.user");
            // File.Delete does nothing when the file is missing, so the test starts without a
            // stored user.
            File.Delete(file);
            Assert.Null(License.GetUserCredentialsStored());

            await License.SaveUserFile("ann@example.com", "secret1");
            Assert.DoesNotContain("ann@example.com", File.ReadAllText(file));
            var user = License.GetUserCredentialsStored();
            Assert.Equal("ann@example.com", user.Email);
            Assert.Equal("secret1", user.Password);

            File.WriteAllText(file, "{\"Email\":\"bob@example.com\",\"Password\":\"plain12\"}");
            Assert.Equal("bob@example.com", License.GetUserCredentialsStored().Email);
        }

        [Fact]
        public async Task RefusedSignInAndSignUpReportTheServiceMessage()
        {
            await Authenticate(true, "cat@example.com", "secret1");
            // Clears any token left by the sign-up, so the final assert sees only what the two
            // refused attempts did.
            AlravioStartCommand.UserIdToken = null;

            Assert.Equal("Wrong password", await Authenticate(false, "cat@example.com", "wrong12"));
            // The stub still holds the user signed up above, so a second sign-up is refused.
            Assert.Equal("Email already registered", await Authenticate(true, "cat@example.com", "secret1"));
            Assert.Null(AlravioStartCommand.UserIdToken);
        }

        [Fact]
        public async Task SignInWithTheServiceDownFailsWithoutThrowing()
        {
            Environment.SetEnvironmentVariable("ALRAVIO_SERVICE_URL", "http://127.0.0.1:" + FreePort() + "/");
            Assert.NotEmpty(await Authenticate(false, "cat@example.com", "secret1"));
            Assert.Null(AlravioStartCommand.UserIdToken);
        }

        [Fact]
        public void NewVersionIsAvailableOnlyWhenTheServicePublishesANewerOne()
        {
            // Version 99.0 is newer than the assembly's version. A stub that publishes exactly
            // CurrentVersion gives equal versions, which are not greater, and an unreachable
            // address falls into the catch; both give false.
            Assert.True(AlravioStartCommand.NewVersionAvailable());

            Environment.SetEnvironmentVariable("ALRAVIO_SERVICE_URL", StartService(AlravioApp.CurrentVersion));
            Assert.False(AlravioStartCommand.NewVersionAvailable());

            Environment.SetEnvironmentVariable("ALRAVIO_SERVICE_URL", "http://127.0.0.1:" + FreePort() + "/");
            Assert.False(AlravioStartCommand.NewVersionAvailable());
        }

        [Fact]
        public void TrialRendersUsedAreReadFromTheRegistry()
        {
            // Passing false lets the delete go ahead without throwing when the key is missing.
            // With no key, the usage read gets null and falls back to 0.
            Registry.CurrentUser.DeleteSubKey(@"Software\Alravio", false);
            Assert.Equal(0, AlravioStartCommand.GetRegistryKeyValueUsage(AlravioStartCommand.UsageRegistryKey));

            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Alravio"))
            {
                key.SetValue(AlravioStartCommand.UsageRegistryKey, 3);
            }
            Assert.Equal(3, AlravioStartCommand.GetRegistryKeyValueUsage(AlravioStartCommand.UsageRegistryKey));
        }

        [Fact]
        public async Task UsageReportReachesTheAnalyticsEndpointWithTheMessageWrapped()
        {
            var message = new string('a', 38) + new string('b', 38) + "cccc";
            var printed = new StringWriter();
            var console = Console.Out;
            // The stub prints each analytics body to Console in this same process, so the report
            // can be caught from the redirected output.
            Console.SetOut(printed);
            try
            {
                Assert.Equal(HttpStatusCode.OK, await GoogleAnalytics.SendReport("sign_in", false, message));
            }
            finally
            {
                Console.SetOut(console);
            }

            // The stand-in prints every report it receives; late ones from other tests may be among them.
            var report = JsonConvert.DeserializeObject<AlravioEvent>(printed.ToString().Split('\n').Single(line => line.Contains("\"sign_in\"")));
            Assert.Equal("sign_in", report.events[0].name);
            var wrapped = new string('a', 38) + Environment.NewLine + new string('b', 38) + Environment.NewLine + "cccc";
            Assert.Equal("False:" + AlravioApp.CurrentVersion + ":" + wrapped, report.events[0]._params.success);
        }

        [Fact]
        public void CategoryIsTheNamesPartBeforeTheSlash()
        {
            // Category is the part of the name before the slash, or the whole name when there is
            // no slash.
            Assert.Equal("Architecture", new CategoryItem("Architecture/Gothic", "").Category);
            Assert.Equal("Nature", new CategoryItem("Nature", "").Category);
        }
    }
}
