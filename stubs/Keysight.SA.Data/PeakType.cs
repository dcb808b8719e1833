// Stand-in for the host platform's data model: PeakType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PeakType
    {
        AmpPeak,
        AmpRms,
        Auto,
        MilliRms,
        Pk,
        Rms,
    }
}
