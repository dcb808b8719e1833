// Stand-in for the host platform's measurement engines and signal processing: AdcDither (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum AdcDither
    {
        ADCDitherOff,
        ADCDitherOn,
        AdcDitherOn,
        Auto,
        Disable,
        Disabled,
        Enable,
        Enabled,
        Manual,
        Minimize,
        OFF,
        ON,
        Off,
        On,
        ditherOff,
        ditherOn,
        off,
        on,
        SET,
    }
}
