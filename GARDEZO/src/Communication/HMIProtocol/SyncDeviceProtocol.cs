/*
 * Turns the event-based IAsyncDeviceProtocol into blocking calls. SendRead and
 * SendWriteWithResponse send a request and then wait on a ManualResetEvent until the async side
 * raises DataReceived with a message whose Object matches, throwing TimeoutException if none
 * arrives in time. One lock serializes all calls, so at most one reply is pending and
 * _lastSendMessage identifies it.
 */
using System;
using System.Threading;
using GARDEZO.Core.Transport.HMI;

namespace GARDEZO.Communication.HMIProtocol
{
    public class SyncDeviceProtocol : ISyncDeviceProtocol
    {
        private readonly IAsyncDeviceProtocol _asyncDeviceProtocol;
        private readonly int _messageTimeoutInMs;
        private IDeviceProtocolMessage _lastReceivedMessage;
        private IDeviceProtocolMessage _lastSendMessage;
        private readonly ManualResetEvent _mutex;

        private readonly object _lock = new object();

        public SyncDeviceProtocol(IAsyncDeviceProtocol asyncDeviceProtocol, int messageTimeoutInMs)
        {
            _asyncDeviceProtocol = asyncDeviceProtocol;
            _asyncDeviceProtocol.DataReceived += _asyncDeviceProtocol_DataReceived;
            _messageTimeoutInMs = messageTimeoutInMs;
            _mutex = new ManualResetEvent(false);
        }

        /// <summary>
        /// Runs on the thread that raises the async DataReceived event (for Hmi, its receiver
        /// task). Replies whose Object differs, or that arrive with no request pending, are
        /// ignored, and clearing _lastSendMessage keeps a second matching reply from overwriting
        /// the first.
        /// </summary>
        private void _asyncDeviceProtocol_DataReceived(IAsyncDeviceProtocol sender, IDeviceProtocolMessage inMessage)
        {
            if (_lastSendMessage != null && _lastSendMessage.Object == inMessage.Object)
            {
                _lastReceivedMessage = inMessage;
                _lastSendMessage = null;
                _mutex.Set();
            }
        }

        public void Connect()
        {
            _asyncDeviceProtocol.Connect();
        }

        public Core.Communication.Media.ProtocolState State
        {
            get { return _asyncDeviceProtocol.State; }
        }

        /// <summary>
        /// A timeout of 0 means the constructor's default. A reply is detected by
        /// _lastReceivedMessage being set, which the handler does before signalling. The finally
        /// block clears the pending request so that a reply arriving after the timeout is dropped,
        /// and exceptions from the async send, such as Hmi rejecting an offline link, propagate
        /// after this cleanup.
        /// </summary>
        public void SendRead(IDeviceProtocolMessage outMessage, out IDeviceProtocolMessage inMessage, int timeout = 0)
        {
            lock (_lock)
            {
                try
                {
                    if (timeout == 0)
                        timeout = _messageTimeoutInMs;

                    _lastReceivedMessage = null;
                    _mutex.Reset();
                    // Assigned before sending, so an early reply finds the pending request.
                    _lastSendMessage = outMessage;
                    _asyncDeviceProtocol.SendRead(outMessage);
                    _mutex.WaitOne(timeout);

                    if (_lastReceivedMessage == null)
                        throw new TimeoutException("Synchronous protocol SendRead timeout.");

                    inMessage = _lastReceivedMessage;
                }
                finally
                {
                    _lastSendMessage = null;
                    _mutex.Reset();
                }
            }
        }

        /// <summary>
        /// Same wait, timeout and cleanup as SendRead, sending through SendWriteWithResponse
        /// instead.
        /// </summary>
        public void SendWriteWithResponse(IDeviceProtocolMessage outMessage, out IDeviceProtocolMessage inMessage, int timeout = 0)
        {
            lock (_lock)
            {
                try
                {
                    if (timeout == 0)
                        timeout = _messageTimeoutInMs;

                    _lastReceivedMessage = null;
                    _mutex.Reset();
                    _lastSendMessage = outMessage;
                    _asyncDeviceProtocol.SendWriteWithResponse(outMessage);
                    _mutex.WaitOne(timeout);

                    if (_lastReceivedMessage == null)
                        throw new TimeoutException("Synchronous protocol SendWriteWithResponse timeout.");

                    inMessage = _lastReceivedMessage;
                }
                finally
                {
                    _lastSendMessage = null;
                    _mutex.Reset();
                }
            }
        }

        /// <summary>
        /// Takes the same lock, so it is held back while another call waits for its reply, and it
        /// returns without waiting for any answer.
        /// </summary>
        public void SendWrite(IDeviceProtocolMessage outMessage)
        {
            lock (_lock)
            {
                _asyncDeviceProtocol.SendWrite(outMessage);
            }
        }

        /// <summary>
        /// Disposes the wrapped protocol, which stops its tasks and timer when it is an Hmi.
        /// </summary>
        public void Dispose()
        {
            _asyncDeviceProtocol.Dispose();
        }
    }
}
