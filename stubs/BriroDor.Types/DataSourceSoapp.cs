// Stand-in for the host platform's data model: DataSourceSoapp (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DataSourceSoapp
    {
        None,
        Raw,
        IQCaptureBuffer,
        PhysicsAcq,
        CaptureBuffer,
        Physics,
        AnalysisWaveForm,
        Live,
        UseCurrentCapture,
        Acquire,
        InstIF,
        LocalSource,
        Inputs,
        Capture,
        IQData,
        Memory,
        Acquisition,
        Frontpanel,
        Internal,
        Signal,
        Replay,
        Synthetic,
        SourceHw,
        ExternalIQ,
        BBLVAInput,
        FreeRun,
        FromCurrentSignalSource,
        BasebandIQInput,
        Waveform,
        Input,
    }
}
