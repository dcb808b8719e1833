// Stand-in for the host platform's data model: E_ActiveCodeFlagSetupMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum E_ActiveCodeFlagSetupMode
    {
        AUTO,
        USER,
        USER_POWER_THRESHOLD,
    }
}
