// Stand-in for the host platform's services: IIQCaptureApplication (BriroDor.Application).
namespace BriroDor.Application
{
    public class IIQCaptureApplication
    {
        public void UpdateStatusForCaptureBuffer() { }
        public global::Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public global::System.Collections.Hashtable IQDataTable { get; set; }
    }
}
