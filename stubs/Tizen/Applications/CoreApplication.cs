// Stands in for the watch: the Tizen application life cycle.
using Xamarin.Forms.Platform.Tizen;

namespace Tizen.Applications
{
    /// <summary>
    /// Run makes this the current application, calls OnCreate, then shows the screen and runs the
    /// main loop until standard input ends.
    /// </summary>
    public abstract class CoreApplication : Application
    {
        protected virtual void OnCreate()
        {
        }

        public virtual void Run(string[] args)
        {
            Current = this;
            OnCreate();
            Screen.Run();
        }
    }
}
