// Stand-in for the host platform's physics and hardware layer: DetectorSelection (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum DetectorSelection
    {
        AVG,
        MaxPeak,
        Average,
        Negative,
        None,
        Normal,
        Peak,
        Sample,
    }
}
