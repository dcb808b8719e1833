// Stand-in for the host platform's services: the application of a mode that keeps an I/Q capture buffer
// (IIQCaptureApplication), which its measurements share: the buffer, its table of capture settings, and
// the status of the buffer (no display here).
namespace BriroDor.Application
{
    public class IQCaptureApplication : ApplicationBase, IIQCaptureApplication
    {
        public global::Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public global::System.Collections.Hashtable IQDataTable { get; set; } = new global::System.Collections.Hashtable();
        public void UpdateStatusForCaptureBuffer() { }
    }
}
