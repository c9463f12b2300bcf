/*
 * Starts the widget against three stored states, which are no database, a blank token and a token
 * without devices, and checks that the main page is followed by the matching prompt.
 */
using System.Reflection;
using Xunit;

namespace Solnetra.Tests
{
    /// <summary>
    /// The widget's start says what the settings that the app stored call for, in the stored
    /// language.
    /// </summary>
    public class StartTests
    {
        private static readonly Assembly Widget = typeof(SolnetraLANRANO.App).Assembly;

        private const string MainPage = "MainPage\n[bottomLockerLock]\n[bottomOpenerUnlock]\n";

        [Fact]
        public void WithoutTheDatabaseTheWidgetAsksToConfigureTheAppFirst()
        {
            using var run = new WatchRun();

            Assert.Equal(MainPage + "Open the app to configure it first\n", run.Start(Widget));
        }

        [Fact]
        public void WithAnEmptyTokenTheWidgetAsksForTheTokenInTheStoredLanguage()
        {
            using var run = new WatchRun();
            // A token of a single space counts as missing, like the empty one below, and the
            // prompt follows the stored language, en-US or es-ES.
            StoredSettings.Write(run, " ", "en-US");
            Assert.Equal(MainPage + "Define the token in the app\n", run.Start(Widget));

            using var spanish = new WatchRun();
            StoredSettings.Write(spanish, "", "es-ES");
            Assert.Equal(MainPage + "Define el token en la aplicación\n", spanish.Start(Widget));
        }

        [Fact]
        public void WithATokenAndNoDeviceTheWidgetAsksForADevice()
        {
            using var run = new WatchRun();
            // Only the token row and the two empty chosen-device rows are written, so no device is
            // chosen.
            StoredSettings.Write(run, "my-token", "en-US");

            Assert.Equal(MainPage + "Choose a lock or opener in the app\n", run.Start(Widget));
        }
    }
}
