// Stands in for the watch: a local message port. A message sent to a port that listens in this
// process reaches it; ports of other applications are not reached.
using System;
using System.Collections.Generic;
using Tizen.Applications;

namespace Tizen.Applications.Messages
{
    public class MessagePort : IDisposable
    {
        /// <summary>
        /// The table is keyed by port name alone, so Send finds a port of this process whatever
        /// remoteAppId says, while on Tizen the app id picks the receiving application.
        /// </summary>
        private static readonly Dictionary<string, MessagePort> listeners = new Dictionary<string, MessagePort>();

        public MessagePort(string portName, bool trusted)
        {
            PortName = portName;
            Trusted = trusted;
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public string PortName { get; }

        public bool Trusted { get; }

        public bool Listening { get; private set; }

        public void Listen()
        {
            lock (listeners)
            {
                listeners[PortName] = this;
            }
            Listening = true;
        }

        public void StopListening()
        {
            lock (listeners)
            {
                listeners.Remove(PortName);
            }
            Listening = false;
        }

        public void Send(Bundle message, string remoteAppId, string remotePortName, bool trusted)
        {
            MessagePort target;
            lock (listeners)
            {
                listeners.TryGetValue(remotePortName, out target);
            }
            if (target == null || target.Trusted != trusted)
            {
                throw new InvalidOperationException("No port " + remotePortName + " listens for " + remoteAppId);
            }
            target.MessageReceived?.Invoke(target, new MessageReceivedEventArgs(message, new RemotePort(remoteAppId, PortName, Trusted)));
        }

        public void Dispose()
        {
            if (Listening)
            {
                StopListening();
            }
        }
    }
}
