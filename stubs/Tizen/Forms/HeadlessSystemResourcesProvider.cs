// Stands in for the watch: the platform's system styles, of which the headless screen has none.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Tizen
{
    internal class HeadlessSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
