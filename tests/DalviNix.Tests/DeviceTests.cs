/*
 * Drives the app through gestures, each Start in a process of its own, and checks what it prints,
 * while SolnetraService reads and sets the same devices at the service with the office token. Most
 * tests begin with SetUpOffice, whose run keeps its data folder, so each later Start of that run
 * is a restart over the saved set-up. Helpers write that database directly between starts, and the
 * app sees the change on its next start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using DalviNix.Models;
using SQLite;
using Xunit;
using static Solnetra.Tests.SolnetraService;
using static Solnetra.Tests.WatchRun;

namespace Solnetra.Tests
{
    /// <summary>
    /// The device set-up, the lock, opener and RTO pages, against the service stand-in with the
    /// office account (two locks and an opener).
    /// </summary>
    public class DeviceTests
    {
        private static readonly Assembly App = typeof(DalviNix.App).Assembly;

        /// <summary>
        /// Four swipes go from the main page to the menu, tap Device opens the set-up page, and Get
        /// ID asks the service for the token's devices; the extra gestures, such as tap Save,
        /// follow.
        /// </summary>
        private static string[] SetUp(string token, params string[] more)
        {
            return new[] { "swipe", "swipe", "swipe", "swipe", "tap Device", "type Token " + token, "tap Get ID" }.Concat(more).ToArray();
        }

        /// <summary>
        /// The set-up as a user makes it, then a restart, as the app asks.
        /// </summary>
        private static WatchRun SetUpOffice()
        {
            // The run is returned undisposed, so the caller's using keeps its data folder, with
            // the saved set-up, for the starts that follow and deletes it at the end.
            var run = new WatchRun();
            run.Start(App, SetUp(OfficeToken, "tap Save"));
            return run;
        }

        /// <summary>
        /// Spanish, whose decimal mark is a comma, and a vibration of half a second, stored with a
        /// dot.
        /// </summary>
        private static void SpeakSpanishAndVibrateHalfASecond(WatchRun run)
        {
            using var db = new SQLiteConnection(run.DatabasePath);
            db.Execute("update Configuration set Value = ?, Activo = ? where Name = ?", "0.5", true, "Vibracion");
            // The comparison is evaluated for each row, so es-ES gets true and every other
            // language false, which leaves one active language.
            db.Execute("update Language set Active = (Value = ?)", "es-ES");
        }

        /// <summary>
        /// A second opener in the set-up, one that the office account does not hold.
        /// </summary>
        private static void AddTheHomeIntercom(WatchRun run)
        {
            using var db = new SQLiteConnection(run.DatabasePath);
            // Openers are stored without their first hex digit, as the Street door is: 0x2B3C4D5E
            // gives 2B3C4D5E, then B3C4D5E. Tipo 2 is the Street door row's too.
            db.Insert(new Config { Id = 4, Tipo = "2", Name = "Intercom", Value = HomeOpener.ToString("X").Substring(1) });
        }

        [Fact]
        public void SetUpListsTheAccountsDevicesAndSavesTokenDevicesAndChoice()
        {
            using var run = new WatchRun();

            string screen = run.Start(App, SetUp(OfficeToken, "pull", "tap Save"));

            // The office door keeps all its hex digits, and the other two lose the first:
            // 0x2D3E4F50 is listed as D3E4F50 and 0x4E5F6071 as E5F6071.
            string rows = "Token: office-8d41b6e0\nOffice door: 1C2D3E4F\nStreet door: D3E4F50\nGarage door: E5F6071\n[Save]\n";
            // One list after Get ID, one after the pull, then the toast of Save.
            AssertInOrder(screen, "Toast: OK\nSolnetraConfigPage\n[Get ID]\n" + rows, "Toast: OK\nSolnetraConfigPage\n[Get ID]\n" + rows, "Toast: OK\n");
            using var db = new SQLiteConnection(run.DatabasePath);
            Assert.Equal(new[] { "1 Token office-8d41b6e0", "0 Office door 1C2D3E4F", "2 Street door D3E4F50", "4 Garage door E5F6071" },
                db.Table<Config>().OrderBy(c => c.Id).ToList().Select(c => $"{c.Tipo} {c.Name} {c.Value}"));
            // Only the office and street doors are chosen, taking the places of the LockerID and
            // OpenerID rows of a first start, whose Tipo is 0 and 2.
            Assert.Equal(new[] { "0 Office door 1C2D3E4F", "2 Street door D3E4F50" }, db.Table<Seleccionado>().OrderBy(s => s.Id).ToList().Select(s => $"{s.Tipo} {s.Name} {s.Value}"));
        }

        [Theory]
        [InlineData("", "WiFi", "Enter the token first")]
        [InlineData("not-a-token", "WiFi", "Unauthorized, check the token")]
        [InlineData(OfficeToken, "Disconnected", "No Internet connection")]
        public void SetUpSaysWhatStopsIt(string token, string connection, string toast)
        {
            using var run = new WatchRun();
            // ConnectionManager reads this as a ConnectionType name, ignoring case.
            run.Settings["TIZEN_CONNECTION"] = connection;

            string screen = run.Start(App, SetUp(token));

            // Token and Save follow Get ID directly, so no device rows were listed, and the typed
            // token stays in the field.
            AssertInOrder(screen, "SolnetraConfigPage\n", "Toast: " + toast + "\nSolnetraConfigPage\n[Get ID]\nToken: " + token + "\n[Save]\n");
        }

        [Fact]
        public void SavingWithoutATokenKeepsTheStoredSetUp()
        {
            using var run = SetUpOffice();

            // The space after Token leaves the field empty.
            string screen = run.Start(App, "swipe", "swipe", "swipe", "swipe", "tap Device", "type Token ", "tap Save");

            AssertInOrder(screen, "Token: \n", "Toast: Enter the token first\n");
            using var db = new SQLiteConnection(run.DatabasePath);
            Assert.Equal(new[] { OfficeToken, "1C2D3E4F", "D3E4F50", "E5F6071" }, db.Table<Config>().OrderBy(c => c.Id).ToList().Select(c => c.Value));
        }

        [Fact]
        public void TheLockPageLocksUnlocksAndStepsThroughTheLocks()
        {
            using var run = SetUpOffice();
            SpeakSpanishAndVibrateHalfASecond(run);
            // The garage is locked at the service before the app starts, so the unlock further
            // down starts from a known state.
            Send(OfficeToken, OfficeGarage, "lock");

            string screen = run.Start(App, "swipe", "tap bottomLockerLock");
            Assert.Equal("1", StateOf(OfficeToken, OfficeLock));
            // The screens of both runs are joined, so that one AssertInOrder follows the whole
            // sequence.
            screen += run.Start(App, "swipe", "tap bottomLockerUnlock", "tap flechaDerecha", "tap bottomLockerUnlock", "tap flechaDerecha", "tap flechaIzquierda");

            Assert.Equal("3", StateOf(OfficeToken, OfficeLock));
            Assert.Equal("3", StateOf(OfficeToken, OfficeGarage));
            string page = "[lock100.png]\n[flechaIzquierda]\n{0}\n[flechaDerecha]\n";
            // Trace: lock the office door, restart on it, unlock it, go right to the garage,
            // unlock it, go right (wrapping to the office door), then go left back to the garage.
            // The last start, with one swipe, opens on the garage, the lock chosen last. In
            // Spanish the half second shows as 0,5.
            AssertInOrder(screen + run.Start(App, "swipe"), string.Format(page, "Office door"), "Toast: Correcto\nVibration: 0,5 s\n", string.Format(page, "Office door"),
                "Toast: Correcto\nVibration: 0,5 s\n", string.Format(page, "Garage door"), "Toast: Correcto\n", string.Format(page, "Office door"), string.Format(page, "Garage door"),
                string.Format(page, "Garage door"));
        }

        [Fact]
        public void ALockThatTheAccountDoesNotHoldGivesTheDeviceError()
        {
            using var run = SetUpOffice();
            using (var db = new SQLiteConnection(run.DatabasePath))
            {
                // This is a full hex id, as locks are stored, but of the home account's lock,
                // which the office token does not hold.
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
        public void TheOpenerPageVibratesAsStoredAndOpensTheOpenerThatTheArrowsChoose()
        {
            using var run = SetUpOffice();
            SpeakSpanishAndVibrateHalfASecond(run);
            AddTheHomeIntercom(run);

            // Open the street door, step right to the intercom and open it. The intercom belongs
            // to the home account, hence the device error in Spanish.
            string screen = run.Start(App, "swipe", "swipe", "tap bottomOpenerUnlock", "tap flechaDerecha", "tap bottomOpenerUnlock");

            AssertInOrder(screen, "[flechaIzquierda]\nStreet door\n", "Toast: Correcto\nVibration: 0,5 s\n", "[flechaIzquierda]\nIntercom\n", "Toast: Dispositivo desconocido");
        }

        [Fact]
        public void TheRTOPageShowsAndSwitchesRingToOpenAndContinuousMode()
        {
            using var run = SetUpOffice();
            Send(OfficeToken, OfficeOpener, "2");
            Send(OfficeToken, OfficeOpener, "7");

            // Wait(5) lets the page read the service before any tap, so RTO OFF and CTN OFF appear
            // first. RTO is then tapped once by the label shown and once by bottomRTO.
            string screen = run.Start(App, "swipe", "swipe", "swipe", Wait(5), "tap RTO OFF", "tap bottomRTO", "tap bottomCTN", "tap bottomCTN");

            AssertInOrder(screen, "SolnetraRTOPage\n[RTO]\n", "[RTO OFF]\n", "[CTN OFF]\n", "Toast: OK\nSolnetraRTOPage\n[RTO ON - 19]\n", "Toast: OK\nSolnetraRTOPage\n[RTO OFF]\n",
                "Toast: OK\nSolnetraRTOPage\n[RTO OFF]\n[opener100.png]\nStreet door\n[CTN ON]\n", "Toast: OK\nSolnetraRTOPage\n[RTO OFF]\n[opener100.png]\nStreet door\n[CTN OFF]\n");
            AddTheHomeIntercom(run);
            // The intercom was added after the first run, so this start lists it. Going right
            // reaches it, and Wait(4) leaves the page time before the tap.
            screen = run.Start(App, "swipe", "swipe", "swipe", "tap flechaDerecha", Wait(4), "tap bottomRTO");
            AssertInOrder(screen, "[flechaIzquierda]\nIntercom\n", "Toast: Unknown device, check the set-up\n");
        }

        [Fact]
        public void TheRTOPageAsksAServiceThatDoesNotAnswerOnceAtATime()
        {
            using var run = SetUpOffice();
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            var polls = new List<TcpClient>();
            // Each connection is accepted and kept without reading or answering, so nothing sent
            // through it gets a reply. Stop ends the loop by making the pending accept throw.
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    var poll = await proxy.AcceptTcpClientAsync();
                    lock (polls)
                    {
                        polls.Add(poll);
                    }
                }
            });
            run.Settings["TIZEN_CONNECTION"] = "Ethernet";
            run.Settings["TIZEN_PROXY"] = "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port;

            run.Start(App, "swipe", "swipe", "swipe", Wait(11));

            proxy.Stop();
            lock (polls)
            {
                // One poll every 2 s would ask five times; one at a time, each held 5 s, twice.
                Assert.InRange(polls.Count, 1, 2);
            }
        }
    }
}
