// Stand-in for the host platform's data model: PowerSpectralDensityUnit (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PowerSpectralDensityUnit
    {
        DbmPerMHz,
        dBm,
        MHz,
        dBm_MHz,
        DbmInHz,
        DbmInMHz,
        LogWatts,
        DBM_PER_HZ,
        dBmPerHz,
        dBm_Hz,
        DbmPerHz,
        Hz,
        DbmMHz,
        dBmPerKHz,
    }
}
