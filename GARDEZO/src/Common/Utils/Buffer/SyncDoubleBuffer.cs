/*
 * Pairs two SyncBuffers so that one is read while the other is written, and Update swaps their
 * roles. For example, writes to the first buffer become readable after Update, and new writes then
 * go to the second.
 */
namespace GARDEZO.Common.Utils.Buffer
{
    public class SyncDoubleBuffer<T>
    {
        private readonly SyncBuffer<T> _msgBufferOne = new SyncBuffer<T>();
        private readonly SyncBuffer<T> _msgBufferTwo = new SyncBuffer<T>();
        /// <summary>
        /// False at start, so the second buffer is read first and the first is written.
        /// </summary>
        private bool _firstActive;

        public SyncBuffer<T> ActiveReadBuffer
        {
            get
            {
                return _firstActive ? _msgBufferOne : _msgBufferTwo;
            }
        }

        public SyncBuffer<T> ActiveWriteBuffer
        {
            get
            {
                return _firstActive ? _msgBufferTwo : _msgBufferOne;
            }
        }

        public void Update()
        {
            lock (_msgBufferOne)
            {
                lock (_msgBufferTwo)
                {
                    _firstActive = !_firstActive;
                }
            }
        }
    }
}
