// Stands in for the watch: the current network connection.
namespace Tizen.Network.Connection
{
    public class ConnectionItem
    {
        public ConnectionType Type { get; internal set; }
    }
}
