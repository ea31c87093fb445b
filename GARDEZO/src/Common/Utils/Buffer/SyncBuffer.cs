/*
 * A first-in, first-out queue in which every operation locks the same private list, so several
 * threads can add and take items without their calls overlapping.
 */
using System.Collections.Generic;

namespace GARDEZO.Common.Utils.Buffer
{
    public class SyncBuffer<T>
    {
        private readonly LinkedList<T> _msgBuffer = new LinkedList<T>();

        public void Add(T message)
        {
            lock (_msgBuffer)
            {
                _msgBuffer.AddLast(message);
            }
        }

        /// <summary>
        /// Returns default(T) when the queue is empty, so a caller cannot tell an empty queue from
        /// a queued null or zero.
        /// </summary>
        public T Next()
        {
            lock (_msgBuffer)
            {
                if (_msgBuffer.Count > 0)
                {
                    T message = _msgBuffer.First.Value;
                    _msgBuffer.RemoveFirst();
                    return message;
                }
            }

            return default(T);
        }

        /// <summary>
        /// The lock is released once this returns, so the count can change before a following Next
        /// runs.
        /// </summary>
        public int Count
        {
            get
            {
                lock (_msgBuffer)
                {
                    return _msgBuffer.Count;
                }
            }
        }

        public void Clear()
        {
            lock (_msgBuffer)
            {
                _msgBuffer.Clear();
            }
        }
    }
}
