// Stand-in for the host platform's measurement engines and signal processing: IFAutomationType (BriroDor.MAC.MiscEnums).
namespace BriroDor.MAC.MiscEnums
{
    public enum IFAutomationType
    {
        IFTypeAutoOff,
        Auto,
        Manual,
        ManualControl,
        modes_ifauto_off,
        AnalogOptimized,
        TYPE_LOCK,
        StandardIFmeas,
        MinimizeLatency,
        Automatic,
        IFAutomationOff,
        autoBest,
        Arbitrary_Filter,
        IFdependent,
        MIN_NOISE,
    }
}
