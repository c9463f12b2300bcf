// Stands in for the device side of Xamarin.Essentials: network access follows the stand-in connection.
using Tizen.Network.Connection;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            ConnectionManager.CurrentConnection.Type == ConnectionType.Disconnected ? NetworkAccess.None : NetworkAccess.Internet;
    }
}
