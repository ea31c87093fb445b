/*
 * Blocks the calling thread for the given number of milliseconds by waiting on an event that is
 * never set.
 */
using System.Threading;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Platform.Threading.Tasks
{
    public class CurrentTask : ICurrentTask
    {
        public void Delay(int milliseconds)
        {
            var are = new ManualResetEvent(false);
            bool signaled = are.WaitOne(milliseconds);
            are.Dispose();
        }
    }
}
