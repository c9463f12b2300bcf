// Stands in for the watch: the address family asked of the proxy setting.
namespace Tizen.Network.Connection
{
    public enum AddressFamily
    {
        IPv4,
        IPv6
    }
}
