/*
 * Runs the two licence calls against a local HTTP server that refuses them, and checks that the
 * refusal comes back as message data and leaves no key stored. xUnit builds a new instance for
 * each test, so the constructor starts a server and points the static Globals.PostAddr at it for
 * that test alone. Dispose puts the old address back and stops the server.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrasaToCommon;
using ConfigFileUtils;
using Xunit;

namespace PeldeFen.Tests
{
    // The licence jobs against the licence service stand-in, started here on a free loopback port; it always refuses
    public class LicenceServiceTests : IDisposable
    {
        readonly HttpListener Server;
        /// <summary>
        /// Captured at construction so that Dispose can restore the shared static address.
        /// </summary>
        readonly string OldPostAddr = Globals.PostAddr;

        public LicenceServiceTests()
        {
            // Port 0 lets the OS pick a free port, which is read and then released so the HTTP
            // server can bind to it.
            TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
            Free.Start();
            int Port = ((IPEndPoint)Free.LocalEndpoint).Port;
            Free.Stop();
            Server = LicenceServerStandIn.Program.Start(Port);
            Globals.PostAddr = "http://127.0.0.1:" + Port + "/";
        }

        public void Dispose()
        {
            Globals.PostAddr = OldPostAddr;
            Server.Stop();
        }

        static string StoredLicenceKey()
        {
            // LoadAppSetting fills the static ConfigAppSettings, so the key is read only after it
            // runs.
            new MyConfig(Globals.ConfigNames.BrasaTo).LoadAppSetting();
            return ConfigAppSettings.LicenceKey;
        }

        [Fact]
        public async Task ActivationCodeIsRefusedAndNoKeyIsStored()
        {
            // The key before the attempt is the baseline: a refused activation must leave it
            // unchanged.
            string KeyBefore = StoredLicenceKey();

            LicenceMessageData Result = await new LicenceCheck().Activatelic("ABCD-EFGH-IJKL-MNOP");

            // success is compared as the string "false", not as a bool.
            Assert.Equal("false", Result.success);
            Assert.Contains("refused", Result.error.message);
            Assert.Equal(KeyBefore, StoredLicenceKey());
            Assert.False(LicenceCheck.CheckLicAndSubscription().ValidLicKey);
        }

        [Fact]
        public async Task NewLicenceIsRefused()
        {
            LicenceMessageData Result = await new LicDataServices().GetNextLicence("user", "password");

            Assert.Equal("false", Result.success);
            Assert.Contains("refused", Result.error.message);
        }
    }
}
