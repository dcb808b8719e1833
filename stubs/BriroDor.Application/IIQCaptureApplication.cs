// Stand-in for the host platform's services: IIQCaptureApplication (BriroDor.Application),
// an application that keeps a capture buffer of I/Q data.
namespace BriroDor.Application
{
    public interface IIQCaptureApplication
    {
        global::Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        global::System.Collections.Hashtable IQDataTable { get; set; }
        void UpdateStatusForCaptureBuffer();
    }
}
