/*
 * Wraps one Tizen MessagePort for the whole life of the object. The constructor creates the port,
 * Open subscribes and starts listening, Close unsubscribes and stops, and Dispose closes the port
 * and releases it. Messages that arrive are raised again through MessageReceived with the original
 * sender and arguments. Outgoing Bundles go out through the same port. Open and Close check
 * Listening first, so repeated calls neither add a second handler nor stop twice.
 */
using System;
using Tizen.Applications;
using Tizen.Applications.Messages;

namespace SolnetraLANRANO.Services
{
    public class MessagePortService : IDisposable
    {
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
        private MessagePort _localPort = null;
        private bool _disposed = false;

        public MessagePortService(string localPort, bool trusted)
        {
            _localPort = new MessagePort(localPort, trusted);
        }

        ~MessagePortService()
        {
            Dispose(false);
        }

        public void Open()
        {
            if (!_localPort.Listening)
            {
                _localPort.MessageReceived += OnMessageReceived;
                _localPort.Listen();
            }
        }

        public void Send(Bundle message, RemotePort remotePort)
        {
            if (remotePort == null)
            {
                throw new ArgumentNullException(nameof(remotePort));
            }

            Send(message, remotePort.AppId, remotePort.PortName);
        }

        public void Send(Bundle message, string remoteAppId, string remotePort)
        {
            // The trusted flag given to the constructor is reused for every send, so callers
            // cannot choose it per message.
            _localPort.Send(message, remoteAppId, remotePort, _localPort.Trusted);
        }

        public void Close()
        {
            if (_localPort.Listening)
            {
                _localPort.MessageReceived -= OnMessageReceived;
                _localPort.StopListening();
            }
        }

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);

            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes this run at most once. Only the explicit Dispose path
        /// (disposing true) closes and disposes the port. The finalizer path just sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (_localPort != null)
                {
                    Close();
                    _localPort.Dispose();
                }
            }

            // Note disposing has been done.
            _disposed = true;
        }

        /// <summary>
        /// Passes the port's event on with the same sender and arguments. The null-conditional call
        /// skips it when nothing has subscribed.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            MessageReceived?.Invoke(sender, e);
        }
    }
}
