/*
 * Starts the app on a fresh, empty data folder for each test and checks the order of its pages
 * under swipes, menu taps and back gestures. It also checks that a failed lock does not end the
 * app.
 */
using System.Reflection;
using Xunit;
using static Solnetra.Tests.WatchRun;

namespace Solnetra.Tests
{
    /// <summary>
    /// The app's pages, its menu and the about page, driven by gestures.
    /// </summary>
    public class PageTests
    {
        private static readonly Assembly App = typeof(DalviNix.App).Assembly;

        /// <summary>
        /// The menu as printed, with each option's image, used as the expected part wherever the
        /// menu should appear.
        /// </summary>
        private const string Menu = "SolnetraMenuPage\nMenu\nDevice (opener100.png)\nLanguage (uk.png)\nConfiguration (configuration.png)\nAbout (Information.png)\n";

        [Fact]
        public void SwipesGoThroughTheFivePagesAndWrap()
        {
            using var run = new WatchRun();

            string screen = run.Start(App, "swipe", "swipe", "swipe", "swipe", "swipe");

            // Four swipes pass the lock, opener and RTO pages to the menu, and the fifth wraps
            // back to the main page.
            AssertInOrder(screen, "MainPage\n", "SolnetraLockPage\n[Lock]\n[lock100.png]\nLockerID\n[Unlock]\n", "SolnetraOpenerPage\n[opener100.png]\nOpenerID\n[Open]\n",
                "SolnetraRTOPage\n[RTO]\n", "[CTN]\n", Menu, "MainPage\nSolnetra Control\n");
        }

        [Fact]
        public void EachMenuOptionOpensItsPageAndBackReturnsToTheMenu()
        {
            using var run = new WatchRun();

            string screen = run.Start(App, "swipe", "swipe", "swipe", "swipe",
                "tap Device", "back", "tap Language", "back", "tap Configuration", "back", "tap About", "back", "tap About", "back", "back");

            // Each back from an option returns to the menu. After the last About, the extra back
            // leaves the menu on screen, so the menu is printed twice.
            AssertInOrder(screen, Menu, "SolnetraConfigPage\n[Get ID]\nToken: \n[Save]\n", Menu, "SolnetraLanguagePage\n", Menu, "SolnetraConfigurationPage\n", Menu,
                "AboutPage\n", Menu, "AboutPage\n", Menu, Menu);
        }

        [Fact]
        public void TheAboutPageShowsTitleVersionAndCopyright()
        {
            using var run = new WatchRun();

            string screen = run.Start(App, "swipe", "swipe", "swipe", "swipe", "tap About");

            AssertInOrder(screen, "AboutPage\nSolnetra Control\nSmart locks and door openers\nv. 4.1.3\nSolnetra is a trademark of Solnetra Home Solutions\n© 2020 Solnetra Home Solutions\n");
        }

        [Fact]
        public void LockWithoutADeviceSaysSoAndTheAppGoesOn()
        {
            using var run = new WatchRun();

            string screen = run.Start(App, "swipe", "tap Lock", "swipe");

            // With nothing set up, the lock page names the LockerID row. The swipe after the toast
            // still reaches the opener page.
            AssertInOrder(screen, "SolnetraLockPage\n", "Toast: Unknown device, check the set-up\n", "SolnetraOpenerPage\n");
        }
    }
}
