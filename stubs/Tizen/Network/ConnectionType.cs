// Stands in for the watch: the kinds of network connection.
namespace Tizen.Network.Connection
{
    public enum ConnectionType
    {
        Disconnected,
        WiFi,
        Cellular,
        Ethernet,
        Bluetooth,
        Proxy
    }
}
