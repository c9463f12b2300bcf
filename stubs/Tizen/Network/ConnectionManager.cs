// Stands in for the watch: the network connection manager, set from the environment.
using System;

namespace Tizen.Network.Connection
{
    /// <summary>
    /// The connection type is the ConnectionType named by TIZEN_CONNECTION, WiFi when unset; the
    /// proxy is TIZEN_PROXY.
    /// </summary>
    public static class ConnectionManager
    {
        public static ConnectionItem CurrentConnection
        {
            get
            {
                string name = Environment.GetEnvironmentVariable("TIZEN_CONNECTION");
                var type = string.IsNullOrEmpty(name) ? ConnectionType.WiFi : Enum.Parse<ConnectionType>(name, true);
                return new ConnectionItem { Type = type };
            }
        }

        public static string GetProxy(AddressFamily family)
        {
            return Environment.GetEnvironmentVariable("TIZEN_PROXY") ?? "";
        }
    }
}
