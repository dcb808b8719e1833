// Stand-in for the host platform's data model: GpsaMeasResultType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GpsaMeasResultType
    {
        PeakTable,
        MarkerTable,
        Spectrogram,
        Density,
        SpectroShot,
        Spectrum,
        Powergram,
        Marker,
        Peaks,
    }
}
