using System.Reflection;
using DalviNix.Models;
using SQLite;
using Xunit;

namespace Solnetra.Tests
{
    /// <summary>
    /// Job 11: the widget's start says what the settings that the app stored call for.
    /// </summary>
    public class StartTests
    {
        private static readonly Assembly Widget = typeof(SolnetraLANRANO.App).Assembly;

        private const string MainPage = "MainPage\n[bottomLockerLock]\n[bottomOpenerUnlock]\n";

        /// <summary>
        /// AppConfig.db3 as the app leaves it, with the given token and chosen lock and opener.
        /// </summary>
        private static void Configure(WatchRun run, string token, string lockerId, string openerId)
        {
            using var db = new SQLiteConnection(run.DatabasePath);
            db.CreateTable<Config>();
            db.CreateTable<Seleccionado>();
            db.CreateTable<Language>();
            db.CreateTable<Configuration>();
            db.Insert(new Config { Id = 0, Tipo = "1", Name = "Token", Value = token });
            db.Insert(new Seleccionado { Id = 1, Tipo = "0", Name = "LockerID", Value = lockerId });
            db.Insert(new Seleccionado { Id = 2, Tipo = "2", Name = "OpenerID", Value = openerId });
            db.Insert(new Language { Id = 1, Name = "English", Value = "en-US", Flag = "uk.png", Active = true });
            db.Insert(new Configuration { Id = 1, Tipo = "0", Name = "Vibracion", Value = "1", Activo = false });
        }

        [Fact]
        public void WithoutTheDatabaseTheWidgetAsksToConfigureTheAppFirst()
        {
            using var run = new WatchRun();

            string screen = run.Start(Widget);

            Assert.Equal(MainPage + "Open the app to configure it first\n", screen);
        }

        [Fact]
        public void WithAnEmptyTokenTheWidgetAsksForTheToken()
        {
            using var run = new WatchRun();
            Configure(run, " ", "", "");

            Assert.Equal(MainPage + "Define the token in the app\n", run.Start(Widget));
        }

        [Fact]
        public void WithATokenAndNoDeviceTheWidgetAsksForADevice()
        {
            using var run = new WatchRun();
            Configure(run, "my-token", " ", "");

            Assert.Equal(MainPage + "Choose a lock or opener in the app\n", run.Start(Widget));
        }
    }
}
