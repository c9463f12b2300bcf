/*
 * Drives the widget assembly through scripted taps in a WatchRun over a stored home set-up, then
 * checks the screen text it logs and the device states the service reports. SetUpHome writes the
 * settings before each start, Send and StateOf set and read device states, and AssertInOrder
 * checks that expected screen fragments appear in sequence.
 */
using System.Linq;
using System.Reflection;
using DalviNix.Models;
using Xunit;
using static Solnetra.Tests.SolnetraService;
using static Solnetra.Tests.WatchRun;

namespace Solnetra.Tests
{
    /// <summary>
    /// The widget's status and its lock and opener pages, with the home account (a lock and an
    /// opener) set up in the app.
    /// </summary>
    public class PageTests
    {
        private static readonly Assembly Widget = typeof(SolnetraLANRANO.App).Assembly;

        /// <summary>
        /// Expected main page with its lock and opener buttons, which the expectations look for
        /// first and again after each return from an action page.
        /// </summary>
        private const string MainPage = "MainPage\n[bottomLockerLock]\n[bottomOpenerUnlock]\n";

        /// <summary>
        /// The home account's lock and opener, chosen, then any more devices.
        /// </summary>
        private static WatchRun SetUpHome(params Config[] more)
        {
            var run = new WatchRun();
            // Both home devices come first, so StoredSettings makes them the chosen lock and
            // opener; the opener's hex ID drops its first digit, so a hex ID of 1A2B would be
            // stored as A2B.
            StoredSettings.Write(run, HomeToken, "en-US", new[] { new Config { Tipo = "0", Name = "Front door", Value = HomeLock.ToString("X") },
                new Config { Tipo = "2", Name = "Intercom", Value = HomeOpener.ToString("X").Substring(1) } }.Concat(more).ToArray());
            return run;
        }

        [Fact]
        public void TheStatusShowsTheLockAndOpenerStatesAndFollowsAChange()
        {
            using var run = SetUpHome();
            Send(HomeToken, HomeLock, "unlock");
            Send(HomeToken, HomeOpener, "2");

            // Sends a lock command 17000 ms after the start, so the screen should move from
            // Unlocked to Locked; waiting on it afterwards keeps the send from outliving the test.
            var locking = System.Threading.Tasks.Task.Delay(17000).ContinueWith(_ => Send(HomeToken, HomeLock, "lock"));
            string screen = run.Start(Widget, Wait(31));
            locking.Wait();

            AssertInOrder(screen, MainPage, "Unlocked / Online\n", "Locked / Online\n");
        }

        [Fact]
        public void TheLockPageLocksAndUnlocksAndGoesBackToTheMainPage()
        {
            using var run = SetUpHome();

            string screen = run.Start(Widget, "tap bottomLockerLock", "back", "tap bottomLockerLock", "tap Lock");
            // The first run ends after Lock, so the service state is read before the second run
            // taps Unlock.
            Assert.Equal("1", StateOf(HomeToken, HomeLock));
            screen += run.Start(Widget, "tap lock100.png", "tap Unlock");

            Assert.Equal("3", StateOf(HomeToken, HomeLock));
            // With one lock the expected page shows no arrow, unlike the tests with two locks.
            string lockPage = "WGSolnetraLockPage\n[Lock]\n[lock100.png]\nFront door\n[Unlock]\n";
            AssertInOrder(screen, MainPage, lockPage, MainPage, lockPage, "Toast: OK\n" + MainPage, lockPage, "Toast: OK\n" + MainPage);
        }

        [Fact]
        public void TheLockPageActsOnTheLockThatTheArrowsChooseAndShowsItAgain()
        {
            using var run = SetUpHome(new Config { Tipo = "0", Name = "Office door", Value = OfficeLock.ToString("X") });

            string screen = run.Start(Widget, "tap bottomLockerLock", "tap flechaDerecha", "tap Lock", "tap bottomLockerLock");

            // The right arrow moves to the office lock and its action fails, yet reopening the
            // page shows it again, so the choice outlasts the failed action.
            AssertInOrder(screen, "[flechaIzquierda]\nFront door\n", "[flechaIzquierda]\nOffice door\n", "Toast: Unknown device, check the set-up\n" + MainPage,
                "WGSolnetraLockPage\n[Lock]\n[lock100.png]\n[flechaIzquierda]\nOffice door\n");
        }

        [Fact]
        public void TheOpenerPageOpensAndGoesBackToTheMainPage()
        {
            using var run = SetUpHome();

            string screen = run.Start(Widget, "tap bottomOpenerUnlock", "tap Open");

            Assert.Equal("5", StateOf(HomeToken, HomeOpener));
            AssertInOrder(screen, MainPage, "WGSolnetraOpenerPage\n[opener100.png]\nIntercom\n[Open]\n", "Toast: OK\n" + MainPage);
        }

        [Fact]
        public void TheOpenerPageActsOnTheOpenerThatTheArrowsChooseAndShowsItAgain()
        {
            using var run = SetUpHome(new Config { Tipo = "2", Name = "Street door", Value = OfficeOpener.ToString("X").Substring(1) });

            string screen = run.Start(Widget, "tap bottomOpenerUnlock", "tap flechaDerecha", "tap Open", "tap bottomOpenerUnlock");

            AssertInOrder(screen, "[flechaIzquierda]\nIntercom\n", "[flechaIzquierda]\nStreet door\n", "Toast: Unknown device, check the set-up\n" + MainPage,
                "WGSolnetraOpenerPage\n[opener100.png]\n[flechaIzquierda]\nStreet door\n");
        }
    }
}
