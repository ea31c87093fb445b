/*
 * Turns an event-driven SLoad protocol into blocking calls. The DataReceived handler appends
 * incoming bytes to a shared buffer and signals an event. Send clears the buffer and transmits,
 * SendAndReceive also waits for that signal, and Read takes one buffered byte; these three
 * serialise on _lock, while the handler runs without it. Sync repeats a fixed message until the
 * byte 0x30 comes back or the timeout elapses.
 */
using System;
using System.Diagnostics;
using GARDEZO.Common.Utils.Buffer;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Transport.SLoad;
using System.Threading;

namespace GARDEZO.Communication.SLoad.Transport
{
	public class SLoadSyncProtocol : ISLoadSyncProtocol
	{
		public const int DefaultTimeout = 8000;

		private readonly object _lock = new object();
		private readonly ISLoadAsyncProtocol _asyncProtocol;
		private readonly ISerialDataLink _dataLink;
		private readonly ICurrentTask _currentTask;
		private readonly ILogger _logger;
		private readonly int _timeout;


		private static readonly byte[] SyncMessage = { 0x55, 0xAA, 0xCC };
		private readonly SyncBuffer<byte> _receivedMessageBuffer;

		private readonly ManualResetEvent _mutex;

		public SLoadSyncProtocol(ISLoadAsyncProtocol asyncProtocol, ISerialDataLink dataLink, ICurrentTask currentTask, ILogger logger, int timeout = 0)
		{
			_asyncProtocol = asyncProtocol;
			_dataLink = dataLink;
			_currentTask = currentTask;
			_logger = logger;
			// With the default of 0, a SendAndReceive call that also passes 0 waits 0 ms.
			_timeout = timeout;

			_receivedMessageBuffer = new SyncBuffer<byte>();
			_mutex = new ManualResetEvent(false);

			_asyncProtocol.DataReceived += _protocol_DataReceived;
		}

		public bool ChangeBaudRate(int baudRate)
		{
			return _dataLink.ChangeBaudRate(baudRate);
		}

		private void _protocol_DataReceived(ISLoadAsyncProtocol sender, byte[] message)
		{
			foreach (byte b in message)
			{
				_receivedMessageBuffer.Add(b);
			}
			_mutex.Set();
		}

		public bool Sync(int timeout = DefaultTimeout)
		{
			var stopwatch = new Stopwatch();
			stopwatch.Start();
			var start = stopwatch.ElapsedMilliseconds;
			do
			{
				Send(SyncMessage);
				// Read runs with no timeout, so only a byte already buffered after this 1 ms delay
				// counts.
				_currentTask.Delay(1);
				var response = Read();
		
				if (response != null)
				{
					var i = (int?) response;
					if (i == 0x30)
					{
						return true;
					}
				}
			} while (stopwatch.ElapsedMilliseconds - start < timeout);

			return false;
		}

		public void Send(byte[] message)
		{
			lock (_lock)
			{
				_receivedMessageBuffer.Clear();
				_asyncProtocol.Transmit(message);
			}
		}

		public byte? SendAndReceive(byte[] message, int timeout = 0)
		{
			lock (_lock)
			{
				if (timeout == 0) timeout = _timeout;
				_receivedMessageBuffer.Clear();
				_mutex.Reset();
				_asyncProtocol.Transmit(message);
				// The buffer, not the wait result, decides the outcome: an empty buffer raises
				// TimeoutException, otherwise the first byte is returned and any others stay for
				// Read.
				_mutex.WaitOne(timeout);

				if (_receivedMessageBuffer.Count == 0)
				{
					throw new TimeoutException("SLoad protocol timeout.");
				}

				return _receivedMessageBuffer.Next();
			}
		}

		public byte? Read(int timeout = 0)
		{
			lock (_lock)
			{
				// Waits only when a timeout is given and nothing is buffered; returns null if the
				// buffer is still empty.
				if (timeout > 0 && _receivedMessageBuffer.Count == 0)
				{
					_mutex.Reset();
					_mutex.WaitOne(timeout);
				}

				return _receivedMessageBuffer.Count > 0 ? _receivedMessageBuffer.Next() : null;
			}
		}
	}
}
