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
    }
}
