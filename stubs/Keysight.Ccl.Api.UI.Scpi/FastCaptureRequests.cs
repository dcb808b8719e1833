// Stand-in for the host platform's command (SCPI) and UI layer: FastCaptureRequests (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum FastCaptureRequests
    {
        kFastCaptureDataFormat,
        kFastCaptureDataSize,
        kFastCaptureDataStart,
        kFastCaptureLength,
        kFastCaptureOperation,
    }
}
