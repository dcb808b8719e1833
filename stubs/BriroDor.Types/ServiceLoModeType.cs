// Stand-in for the host platform's data model: ServiceLoModeType (BriroDor.Types).
namespace BriroDor.Types
{
    /// <summary>
    /// Values follow declaration order, the first being zero.
    /// </summary>
    public enum ServiceLoModeType
    {
        InBandAndManySpuriousOperation,
        ServiceLoModeAuto,
        Slow,
        Coupled,
        Auto,
        Wide20Mhz,
        Narrow20Mhz,
        Bypass100khz,
        Bypass20Mhz,
        NormalRange,
        Chirp20Mhz,
        Chirp40Mhz,
        Chirp2Mhz,
        ChirpFast20Mhz,
        ChirpFast25Mhz,
        Chirp80Mhz,
    }
}
