// Stand-in for the host platform's measurement engines and signal processing: PreFilterEnable (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum PreFilterEnable
    {
        Auto,
        AutoBySetting,
        DISABLED,
        Disable,
        Enable,
        FilterBypass,
        Force,
        Invalid,
        Normal,
        OFF,
        ON,
        Off,
        OffBypass,
        PreFilterDisable,
        Unspecified,
        autoOff,
        modeDisable,
        modes_gtoe_AutoSelect,
        On,
        userControlled,
        preFilterEnabled,
        PreFilterOff,
    }
}
