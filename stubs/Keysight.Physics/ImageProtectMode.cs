// Stand-in for the host platform's services: ImageProtectMode (Keysight.Physics).
namespace Keysight.Physics
{
    public enum ImageProtectMode
    {
        AutoSegment,
        RfInputAmplifierFilterSwitching,
        MicrowaveMixerRange,
        CompatibilityMode,
        Off,
        PreselectNone,
    }
}
