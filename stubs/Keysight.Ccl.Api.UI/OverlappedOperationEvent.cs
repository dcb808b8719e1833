// Stand-in for the host platform's command (SCPI) and UI layer: OverlappedOperationEvent (Keysight.Ccl.Api.UI).
using System.Threading;

namespace Keysight.Ccl.Api.UI
{
    // Signals that an overlapped operation has finished.
    public class OverlappedOperationEvent
    {
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        public void Set() { _done.Set(); }
    }
}
