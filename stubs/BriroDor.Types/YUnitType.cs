// Stand-in for the host platform's data model: YUnitType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum YUnitType
    {
        Watt,
        Volt,
        Amp,
        LogmV_m,
        LogmicroV_m,
        Dbm,
        EmiVolt,
        ToDBuV,
        ToRef,
    }
}
