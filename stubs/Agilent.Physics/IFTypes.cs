// Stand-in for the host platform's physics and hardware layer: IFTypes (Agilent.Physics).
namespace Agilent.Physics
{
    public enum IFTypes
    {
        FourResolution,
        Direct,
        DIFB40M,
        DIFB25M,
        DIFB10M,
        WideBandDIF,
        WideBandDIF2,
        IF600_100,
        IF300_40_3,
        IF12,
        IF800,
        IF140,
        IF200_12,
        IF50,
    }
}
