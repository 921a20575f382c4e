using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using ObvaTia.Data;
using StandIn;
using Stubs.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObvaTia.Tests
{
    /// <summary>
    /// One backend stand-in on a free port of 127.0.0.1 for the whole run; the app is pointed at it.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly StringWriter _console = new StringWriter();

        public ServerFixture()
        {
            Console.SetOut(TextWriter.Synchronized(_console));
            Server = ServerHost.Start("http://127.0.0.1:0");
            Store = Server.Services.GetRequiredService<Store>();
            AppSetting.BASE_URL = Server.Urls.First();
        }

        public WebApplication Server { get; }

        public Store Store { get; }

        /// <summary>What the server printed, where it "mails" its OTPs.</summary>
        public string ConsoleText => _console.ToString();

        public void Dispose()
        {
            Server.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// A job as a user runs it: the phone stand-in started from MainActivity, against the server.
    /// </summary>
    [Collection("app")]
    public abstract class PhoneTest
    {
        private static int _users;

        protected PhoneTest(ServerFixture fixture)
        {
            Fixture = fixture;
        }

        protected ServerFixture Fixture { get; }

        protected Store Store => Fixture.Store;

        protected string AdminEmail => Fixture.Server.Configuration["Admin:Email"];

        protected string AdminPassword => Fixture.Server.Configuration["Admin:Password"];

        protected static string NewEmail() => "user" + Interlocked.Increment(ref _users) + "." + Guid.NewGuid().ToString("N").Substring(0, 6) + "@test.example";

        /// <summary>Sends each line to the phone and returns the last screen.</summary>
        internal static string Do(DeviceDriver phone, params string[] lines)
        {
            var screen = phone.Screen;
            foreach (var line in lines)
            {
                screen = phone.Send(line);
            }
            return screen;
        }

        protected Stubs.Server.Client ServerClient(string email) => Store.FindByEmail(email);

        /// <summary>A port of 127.0.0.1 that nothing listens on.</summary>
        internal static int ClosedPort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Sends each line with the app pointed at a closed port, as with the network down; returns the last screen.</summary>
        internal static string Offline(DeviceDriver phone, params string[] lines)
        {
            var server = AppSetting.BASE_URL;
            AppSetting.BASE_URL = "http://127.0.0.1:" + ClosedPort();
            try
            {
                return Do(phone, lines);
            }
            finally
            {
                AppSetting.BASE_URL = server;
            }
        }

        protected string LastOtp(string email) => Regex.Matches(Fixture.ConsoleText, "OTP for " + Regex.Escape(email) + ": (\\d{6})").Last().Groups[1].Value;
    }
}
