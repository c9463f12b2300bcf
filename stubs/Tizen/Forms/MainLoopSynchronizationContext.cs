// Stands in for the watch: the main thread's synchronization context, so that awaited work and
// Xamarin.Forms' own continuations come back to the main loop.
using System.Threading;

namespace Xamarin.Forms.Platform.Tizen
{
    internal class MainLoopSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback callback, object state)
        {
            Screen.Post(() => callback(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}
