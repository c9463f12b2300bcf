// Stands in for the watch: Xamarin.Forms' Tizen platform set-up.
using Tizen.Applications;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Tizen;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Xamarin.Forms needs its platform services and a system resources provider before an
        /// Application exists; both are headless here.
        /// </summary>
        public static void Init(CoreApplication application)
        {
            Screen.Reset();
            Device.PlatformServices = new HeadlessPlatformServices();
            DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResourcesProvider>();
        }
    }
}
