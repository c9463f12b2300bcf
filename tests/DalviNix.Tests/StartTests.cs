/*
 * Runs the app with no gestures, so its input closes at once, then reads AppConfig.db3. It checks
 * the rows created on a first start and that a second start keeps them as changed.
 */
using System.Linq;
using System.Reflection;
using DalviNix.Models;
using SQLite;
using Xunit;

namespace Solnetra.Tests
{
    /// <summary>
    /// The app's start creates AppConfig.db3 with its default rows, applies the stored language
    /// and shows the main page.
    /// </summary>
    public class StartTests
    {
        private static readonly Assembly App = typeof(DalviNix.App).Assembly;

        [Fact]
        public void FirstStartCreatesTheDefaultRowsAndShowsTheMainPage()
        {
            using var run = new WatchRun();

            string screen = run.Start(App);

            Assert.StartsWith("MainPage\nSolnetra Control\nSmart locks and door openers\n", screen);
            using var db = new SQLiteConnection(run.DatabasePath);
            // Single also proves that a first start creates exactly one Config row: the empty
            // token with Id 0.
            var token = db.Table<Config>().Single();
            Assert.Equal((0, "Token", ""), (token.Id, token.Name, token.Value));
            // The trailing space in each expected string is the empty Value.
            Assert.Equal(new[] { "1 LockerID 0 ", "2 OpenerID 2 " }, db.Table<Seleccionado>().OrderBy(s => s.Id).ToList().Select(s => $"{s.Id} {s.Name} {s.Tipo} {s.Value}"));
            Assert.Equal(new[] { "en-US True", "es-ES False", "fr-FR False", "de-DE False" }, db.Table<Language>().OrderBy(l => l.Id).ToList().Select(l => $"{l.Value} {l.Active}"));
            var vibration = db.Table<Configuration>().Single();
            Assert.Equal((1, "Vibracion", "1", false), (vibration.Id, vibration.Name, vibration.Value, vibration.Activo));
        }

        [Fact]
        public void SecondStartKeepsTheRowsThatTheUserChanged()
        {
            using var run = new WatchRun();
            run.Start(App);
            using (var db = new SQLiteConnection(run.DatabasePath))
            {
                // These values are changed between starts, outside the app, and the second start
                // must not reset them.
                db.Execute("update Config set Value = ? where Id = 0", "my-token");
                db.Execute("update Configuration set Value = ?, Activo = ? where Id = 1", "3", true);
            }

            run.Start(App);

            using var reopened = new SQLiteConnection(run.DatabasePath);
            // Single again proves that the second start added no second token.
            Assert.Equal("my-token", reopened.Table<Config>().Single().Value);
            var vibration = reopened.Table<Configuration>().Single();
            Assert.Equal(("3", true), (vibration.Value, vibration.Activo));
            // These are the counts of a first start, so no default row was inserted twice.
            Assert.Equal(2, reopened.Table<Seleccionado>().Count());
            Assert.Equal(4, reopened.Table<Language>().Count());
        }
    }
}
