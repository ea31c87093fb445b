/*
 * Wraps a TCP connection with Nagle's algorithm disabled and separate read and write streams.
 * Connect must succeed before either stream is used. Reads go straight to the network stream.
 * Writes pass through a buffer of bufferSize bytes (1024 by default) and reach the socket only
 * when the buffer fills or is flushed.
 */
using System;
using System.IO;
using System.Net.Sockets;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Platform.Sockets
{
    public class TcpClient : ITcpClient
    {
        private System.Net.Sockets.TcpClient _nativeClient;
        private Stream _writeStream;
        private readonly int _bufferSize;
        private readonly ICurrentTask _currentTask;

        public TcpClient(ICurrentTask currentTask, int bufferSize = 1024)
        {
            _bufferSize = bufferSize;
            _currentTask = currentTask;
            _nativeClient = new System.Net.Sockets.TcpClient { NoDelay = true };
        }

        public void Connect(string address, int port, int timeout)
        {
            var connectResult = _nativeClient.BeginConnect(address, port, null, null);
            // Waits up to timeout milliseconds. On expiry the native client is closed, so this
            // instance cannot connect again.
            if (!connectResult.AsyncWaitHandle.WaitOne(timeout, true))
            {
                _nativeClient.Close();
                throw new TimeoutException(string.Format("Connection timeout {0} exceeded", timeout));
            }

            // EndConnect rethrows any failure from the connect attempt, such as a refused
            // connection.
            _nativeClient.EndConnect(connectResult);

            _nativeClient.Client.NoDelay = true;
            _writeStream = new BufferedStream(_nativeClient.GetStream(), _bufferSize);
            
            
            // Blocks the caller for 10 ms after connecting, through the injected delay helper.
            _currentTask.Delay(10);
        }

        public Stream ReadStream
        {
            get { return _nativeClient.GetStream(); }
        }

        public Stream WriteStream
        {
            // Null until Connect succeeds.
            get { return _writeStream; }
        }

        public void Dispose()
        {
            // Errors from closing the streams are swallowed so that the native client is still
            // closed below.
            try
            {
                if (_nativeClient != null)
                {
                    _nativeClient.GetStream().Close();
                }

                if (_writeStream != null)
                {
                    _writeStream.Dispose();
                }
            }
            catch
            {
                // ignored
            }

            if (_nativeClient == null) return;
            _nativeClient.Close();
            _nativeClient = null;
        }
    }
}
