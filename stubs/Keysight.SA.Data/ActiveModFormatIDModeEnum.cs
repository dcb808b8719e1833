// Stand-in for the host platform's data model: ActiveModFormatIDModeEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ActiveModFormatIDModeEnum
    {
        OFF,
        THRESHOLD,
        USER_ENTRY,
    }
}
