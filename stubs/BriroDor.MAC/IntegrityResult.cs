// Stand-in for the host platform's measurement engines and signal processing: IntegrityResult (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum IntegrityResult
    {
        // Flags of what spoiled a result; none (0) is a valid, complete result.
        AutorangeNotDone = 0x1,
        NoValidMeasurement = 0x2,
        ProbeOverDriven = 0x4,
        Valid = 0,
        RFOverlpod = 0x8,
        SweepNotAvailableYet = 0x10,
        TimeInterleavedGlitch = 0x20,
        Complete = 0,
        ListSequence_Fine = 0,
    }
}
