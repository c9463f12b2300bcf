// Stands in for the watch: the address of another application's message port.
namespace Tizen.Applications.Messages
{
    public class RemotePort
    {
        public RemotePort(string appId, string portName, bool trusted)
        {
            AppId = appId;
            PortName = portName;
            Trusted = trusted;
        }

        public string AppId { get; }

        public string PortName { get; }

        public bool Trusted { get; }
    }
}
