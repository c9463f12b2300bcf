using System.Linq;
using System.Reflection;
using DalviNix.Models;
using SQLite;
using Xunit;
using static Solnetra.Tests.SolnetraService;
using static Solnetra.Tests.WatchRun;

namespace Solnetra.Tests
{
    /// <summary>
    /// Jobs 4, 8, 9 and 10: the device set-up, the lock, opener and RTO pages, against the
    /// service stand-in with the office account (two locks and an opener).
    /// </summary>
    public class DeviceTests
    {
        private static readonly Assembly App = typeof(DalviNix.App).Assembly;

        private static string[] SetUp(string token, params string[] more)
        {
            return new[] { "swipe", "swipe", "swipe", "swipe", "tap Device", "type Token " + token, "tap Get ID" }.Concat(more).ToArray();
        }

        /// <summary>
        /// The set-up as a user makes it, then a restart, as the app asks.
        /// </summary>
        private static WatchRun SetUpOffice()
        {
            var run = new WatchRun();
            run.Start(App, SetUp(OfficeToken, "tap Save"));
            return run;
        }

        [Fact]
        public void SetUpListsTheAccountsDevicesAndSavesTokenDevicesAndChoice()
        {
            using var run = new WatchRun();

            string screen = run.Start(App, SetUp(OfficeToken, "pull", "tap Save"));

            string rows = "Token: office-8d41b6e0\nOffice door: 1C2D3E4F\nStreet door: D3E4F50\nGarage door: E5F6071\n[Save]\n";
            AssertInOrder(screen, "Toast: OK\nSolnetraConfigPage\n[Get ID]\n" + rows, "Toast: OK\nSolnetraConfigPage\n[Get ID]\n" + rows, "Toast: OK\n");
            using var db = new SQLiteConnection(run.DatabasePath);
            Assert.Equal(new[] { "1 Token office-8d41b6e0", "0 Office door 1C2D3E4F", "2 Street door D3E4F50", "4 Garage door E5F6071" },
                db.Table<Config>().OrderBy(c => c.Id).ToList().Select(c => $"{c.Tipo} {c.Name} {c.Value}"));
            Assert.Equal(new[] { "0 Office door 1C2D3E4F", "2 Street door D3E4F50" }, db.Table<Seleccionado>().OrderBy(s => s.Id).ToList().Select(s => $"{s.Tipo} {s.Name} {s.Value}"));
        }

        [Theory]
        [InlineData("", "WiFi", "Enter the token first")]
        [InlineData("not-a-token", "WiFi", "Unauthorized, check the token")]
        [InlineData(OfficeToken, "Disconnected", "No Internet connection")]
        public void SetUpSaysWhatStopsIt(string token, string connection, string toast)
        {
            using var run = new WatchRun();
            run.Settings["TIZEN_CONNECTION"] = connection;

            string screen = run.Start(App, SetUp(token));

            AssertInOrder(screen, "SolnetraConfigPage\n", "Toast: " + toast + "\nSolnetraConfigPage\n[Get ID]\nToken: " + token + "\n[Save]\n");
        }

        [Fact]
        public void TheLockPageLocksUnlocksAndStepsThroughTheLocks()
        {
            using var run = SetUpOffice();
            using (var db = new SQLiteConnection(run.DatabasePath))
            {
                db.Execute("update Configuration set Value = ?, Activo = ? where Name = ?", "2", true, "Vibracion");
            }

            string screen = run.Start(App, "swipe", "tap Lock");
            Assert.Equal("1", StateOf(OfficeToken, OfficeLock));
            screen += run.Start(App, "swipe", "tap Unlock", "tap flechaDerecha", "tap flechaDerecha");

            Assert.Equal("3", StateOf(OfficeToken, OfficeLock));
            string page = "SolnetraLockPage\n[Lock]\n[lock100.png]\n[flechaIzquierda]\n{0}\n[flechaDerecha]\n[Unlock]\n";
            AssertInOrder(screen, string.Format(page, "Office door"), "Toast: OK\nVibration: 2 s\n", "Toast: OK\nVibration: 2 s\n", string.Format(page, "Garage door"));
        }

        [Fact]
        public void ALockThatTheAccountDoesNotHoldGivesTheDeviceError()
        {
            using var run = SetUpOffice();
            using (var db = new SQLiteConnection(run.DatabasePath))
            {
                db.Execute("update Config set Value = ? where Name = ?", HomeLock.ToString("X"), "Office door");
            }

            AssertInOrder(run.Start(App, "swipe", "tap Unlock"), "Toast: Unknown device, check the set-up\n");
        }

        [Fact]
        public void TheOpenerPageOpensTheDoor()
        {
            using var run = SetUpOffice();

            string screen = run.Start(App, "swipe", "swipe", "tap Open");

            AssertInOrder(screen, "SolnetraOpenerPage\n[opener100.png]\nStreet door\n[Open]\n", "Toast: OK\n");
            Assert.Equal("5", StateOf(OfficeToken, OfficeOpener));
        }

        [Fact]
        public void TheRTOPageShowsAndSwitchesRingToOpenAndContinuousMode()
        {
            using var run = SetUpOffice();
            Send(OfficeToken, OfficeOpener, "2");
            Send(OfficeToken, OfficeOpener, "7");

            string screen = run.Start(App, "swipe", "swipe", "swipe", Wait(5), "tap RTO OFF", "tap bottomRTO", "tap bottomCTN", "tap bottomCTN");

            AssertInOrder(screen, "SolnetraRTOPage\n[RTO]\n", "[RTO OFF]\n", "[CTN OFF]\n", "Toast: OK\nSolnetraRTOPage\n[RTO ON - 19]\n", "Toast: OK\nSolnetraRTOPage\n[RTO OFF]\n",
                "Toast: OK\nSolnetraRTOPage\n[RTO OFF]\n[opener100.png]\nStreet door\n[CTN ON]\n", "Toast: OK\nSolnetraRTOPage\n[RTO OFF]\n[opener100.png]\nStreet door\n[CTN OFF]\n");
        }
    }
}
