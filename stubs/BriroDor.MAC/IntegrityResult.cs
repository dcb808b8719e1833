// Stand-in for the host platform's measurement engines and signal processing: IntegrityResult (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum IntegrityResult
    {
        AutorangeNotDone,
        NoValidMeasurement,
        ProbeOverDriven,
        Valid,
        RFOverlpod,
        SweepNotAvailableYet,
        TimeInterleavedGlitch,
        Complete,
        ListSequence_Fine,
    }
}
