// Stand-in for the host platform's measurement engines and signal processing: DataSourceType (BriroDor.MAC.CaptureBufferEnums).
namespace BriroDor.MAC.CaptureBufferEnums
{
    public enum DataSourceType
    {
        CaptureBuffer,
        Synthetic,
        Memory,
        Acquisition,
        Live,
        Hardware,
        CurrentCapture,
        Playback,
        DataSourceMemoryOrFile,
        DataSourceHardware,
        Physics,
    }
}
