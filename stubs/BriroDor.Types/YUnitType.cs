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
        LogDBM,
        LinearVolt,
        LinearAmpere,
        LogDBG,
        LogDBUA,
        LogDBUAM,
        LogDBUV,
        LogDBUVM,
        LogDBMV,
        LogDBMA,
        LinearWatt,
        LogDBPW,
        LogDBPT,
        LogDBUWM2,
        PowerW,
    }
}
