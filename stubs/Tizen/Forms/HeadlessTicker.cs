// Stands in for the watch: the animation clock, ticking on the main loop.
using System.Threading;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Tizen
{
    internal class HeadlessTicker : Ticker
    {
        private Timer timer;

        protected override void EnableTimer()
        {
            timer = new Timer(_ => Screen.Post(() => SendSignals()), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
