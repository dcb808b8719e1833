// Stand-in for the host platform's physics and hardware layer: IFTypes (Agilent.Physics).
namespace Agilent.Physics
{
    public enum IFTypes
    {
        IF50,
        IF200_12,
        IF140,
        IF800,
        IF12,
        IF300_40_3,
        IF600_100,
        WideBandDIF2,
        WideBandDIF,
        DIFB10M,
        DIFB25M,
        DIFB40M,
        Direct,
        FourResolution,
        WIDEBAND_UNFILTERED,
        FIFTY_MHZ,
        EMXx10,
        EMXx25,
        Wide,
        Wide_50kHz,
        Path40,
        FastWideBand10MHz,
        Wide50M,
        DifB40M,
        IFPathWide,
    }
}
