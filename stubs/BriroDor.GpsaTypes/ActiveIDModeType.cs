// Stand-in for the host platform's services: ActiveIDModeType (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public enum ActiveIDModeType
    {
        WRT_MAX_INACTIVE_POWER,
        ABSOLUTE,
        AUTO,
        MANUAL,
        USER_ENTRY,
    }
}
