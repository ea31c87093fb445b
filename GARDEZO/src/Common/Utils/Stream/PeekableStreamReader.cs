/*
 * Wraps a StreamReader with one-line lookahead. PeekLine caches the next line so that the
 * following ReadLine returns it instead of reading again, and repeated peeks return the same line.
 * Dispose also disposes the wrapped reader.
 */
using System;
using System.IO;

namespace GARDEZO.Common.Utils.Stream
{
	public class PeekableStreamReader : IDisposable
	{
		private readonly StreamReader _baseStreamReader;
		private string _peekedLine;

		public PeekableStreamReader(StreamReader baseStreamReader)
		{
			_baseStreamReader = baseStreamReader;
		}

		public string PeekLine()
		{
			if (_peekedLine != null)
			{
				return _peekedLine;
			}
			var line = _baseStreamReader.ReadLine();
			// At end of stream nothing is cached, so later calls read from the underlying reader
			// again.
			if (line == null)
			{
				return null;
			}
			_peekedLine = line;
			return line;
		}

		public string ReadLine()
		{
			if (_peekedLine == null)
			{
				return _baseStreamReader.ReadLine();
			}
			var line = _peekedLine;
			_peekedLine = null;
			return line;
		}

		public void Dispose()
		{
			_baseStreamReader.Dispose();
		}
	}
}
