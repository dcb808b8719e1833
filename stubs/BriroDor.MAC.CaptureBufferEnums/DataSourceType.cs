// Stand-in for the host platform's measurement engines and signal processing: DataSourceType (BriroDor.MAC.CaptureBufferEnums).
namespace BriroDor.MAC.CaptureBufferEnums
{
    public enum DataSourceType
    {
        Physics,
        CaptureBuffer,
        Live,
        Acquisition,
        CurrentCapture,
        Hardware,
        Playback,
        Synthetic,
        DataSourceHardware,
        DataSourceMemoryOrFile,
        Memory,
        IQCaptureBuffer,
        Inputs,
        Capture,
        IqPairs,
        Spectral,
        InternalReal,
        External,
        Air,
        File,
        None,
        StreamedCapture,
        HardwareSource,
        DataSource_BasebandIQInput,
        DataSource_CaptureBuffer,
        Input,
        Waveform,
    }
}
