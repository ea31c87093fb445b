/*
 * A COM-visible class holding only a settable cancellation-requested flag.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Threading.Tasks
{
    [ComVisible(true)]
    public class CancellationToken
    {
        public bool IsCancellationRequested { get; set; }
    }
}
