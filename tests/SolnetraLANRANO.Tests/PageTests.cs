using System.Reflection;
using DalviNix.Models;
using Xunit;
using static Solnetra.Tests.WatchRun;

namespace Solnetra.Tests
{
    /// <summary>
    /// Jobs 12 and 13: the widget's lock and opener pages, opened from its main page.
    /// </summary>
    public class PageTests
    {
        private static readonly Assembly Widget = typeof(SolnetraLANRANO.App).Assembly;

        [Fact]
        public void TheImagesOpenTheLockAndOpenerPagesWithTheChosenDevices()
        {
            using var run = new WatchRun();
            StoredSettings.Write(run, "my-token", "en-US", new Config { Tipo = "0", Name = "Front door", Value = "1A2B" }, new Config { Tipo = "2", Name = "Intercom", Value = "3C4D" });

            string screen = run.Start(Widget, "tap bottomLockerLock", "back", "tap bottomOpenerUnlock", "back");

            AssertInOrder(screen, "MainPage\n", "WGSolnetraLockPage\n[Lock]\n[lock100.png]\nFront door\n[Unlock]\n", "MainPage\n",
                "WGSolnetraOpenerPage\n[opener100.png]\nIntercom\n[Open]\n", "MainPage\n");
        }
    }
}
