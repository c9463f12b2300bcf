// Stands in for the device side of Xamarin.Essentials: the kinds of network access.
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }
}
