// Stand-in for the host platform's services: ImageProtectMode (Keysight.Physics).
namespace Keysight.Physics
{
    public enum ImageProtectMode
    {
        CompatibilityMode,
        MicrowaveMixerRange,
        RfInputAmplifierFilterSwitching,
        Off,
        PreselectNone,
        AutoSegment,
    }
}
