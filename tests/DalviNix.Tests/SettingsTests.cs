/*
 * Changes a setting through its page and checks the row stored in AppConfig.db3. It then starts
 * the app again on the same data folder to see the setting take effect.
 */
using System.Linq;
using System.Reflection;
using DalviNix.Models;
using SQLite;
using Xunit;
using static Solnetra.Tests.WatchRun;

namespace Solnetra.Tests
{
    /// <summary>
    /// The language and vibration settings, stored and used on the next start.
    /// </summary>
    public class SettingsTests
    {
        private static readonly Assembly App = typeof(DalviNix.App).Assembly;

        /// <summary>
        /// Four swipes lead from the main page to the menu.
        /// </summary>
        private static readonly string[] ToMenu = { "swipe", "swipe", "swipe", "swipe" };

        [Fact]
        public void AChosenLanguageIsStoredAndSpokenAfterARestart()
        {
            using var run = new WatchRun();

            string screen = run.Start(App, ToMenu.Append("tap Language").Append("tap Español").ToArray());

            // The toast asks for a restart, and the second Start below is that restart.
            AssertInOrder(screen, "SolnetraLanguagePage\nLanguage\nEnglish (uk.png)\nEspañol (es.png)\nFrançais (fr.png)\nDeutsch (de.png)\n", "Toast: Restart the app to apply the change\n");
            using (var db = new SQLiteConnection(run.DatabasePath))
            {
                Assert.Equal(new[] { "es-ES" }, db.Table<Language>().Where(l => l.Active).ToList().Select(l => l.Value));
            }
            // With no taps past the menu, the restart shows the main page and the menu in Spanish.
            AssertInOrder(run.Start(App, ToMenu), "MainPage\nControl Solnetra\nCerraduras y abrepuertas\n", "SolnetraMenuPage\nMenú\nDispositivo (opener100.png)\nIdioma (es.png)\n");
        }

        [Fact]
        public void SavedVibrationIsStoredFeltAndShownOnTheNextOpening()
        {
            using var run = new WatchRun();

            string screen = run.Start(App, ToMenu.Concat(new[] { "tap Configuration", "set stepSegundos 3", "set chkVibracion on", "tap Save" }).ToArray());

            // The page opens on the default row (1 s and off), and saving vibrates for the new 3
            // s.
            AssertInOrder(screen, "SolnetraConfigurationPage\nConfiguration\nVibration\nstepSegundos: 1\nchkVibracion: off\n[Save]\n", "Toast: OK\nVibration: 3 s\n");
            using (var db = new SQLiteConnection(run.DatabasePath))
            {
                var vibration = db.Table<Configuration>().Single(c => c.Name == "Vibracion");
                Assert.Equal(("3", true), (vibration.Value, vibration.Activo));
            }
            screen = run.Start(App, ToMenu.Concat(new[] { "tap Configuration", "set chkVibracion off", "tap Save" }).ToArray());
            AssertInOrder(screen, "stepSegundos: 3\nchkVibracion: on\n", "Toast: OK\n");
            // The whole second screen is checked, so saving with vibration off gives no vibration.
            Assert.DoesNotContain("Vibration:", screen);
        }
    }
}
