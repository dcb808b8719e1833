// Stand-in for the host platform's data model: PkSortType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PkSortType
    {
        AMPLITUDE,
        Amplitude,
        AmplitudeDescending,
        Amptd,
        Delta,
        FREQUENCY,
        Freq,
        NONE,
        XAxis,
        YAxis,
    }
}
