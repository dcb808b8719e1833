// Stand-in for the host platform's services: TrcDemodType (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public enum TrcDemodType
    {
        TrcDemodTypeFrameSummaryLte,
    }
}
