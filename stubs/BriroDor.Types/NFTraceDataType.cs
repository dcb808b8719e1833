// Stand-in for the host platform's data model: NFTraceDataType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum NFTraceDataType
    {
        NoiseFigure,
        NoiseFactor,
        Gain,
        Yfactor,
        Teffective,
        Phot,
        Pcold,
        YFactor,
        TEffective,
        PHot,
        PCold,
        NoiseRfOnOff,
        NF,
        ENR,
        NFNU,
        Th,
        Tef,
        NOISEFIGURE,
        ABSOLUTE_TEMP,
        GAIN,
        EFFECTIVE_TEMP,
        YFACTOR,
        NFPHOT,
        NFPCOL,
        NoiseFigureDB,
        NFAC,
        PHOT,
        PCOL,
        TEFF,
    }
}
