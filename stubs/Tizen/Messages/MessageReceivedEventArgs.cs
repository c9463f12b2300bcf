// Stands in for the watch: a message that reached a port, with the port that sent it.
using System;
using Tizen.Applications;

namespace Tizen.Applications.Messages
{
    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(Bundle message, RemotePort remote)
        {
            Message = message;
            Remote = remote;
        }

        public Bundle Message { get; }

        public RemotePort Remote { get; }
    }
}
