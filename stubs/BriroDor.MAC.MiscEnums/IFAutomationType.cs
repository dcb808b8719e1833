// Stand-in for the host platform's measurement engines and signal processing: IFAutomationType (BriroDor.MAC.MiscEnums).
namespace BriroDor.MAC.MiscEnums
{
    public enum IFAutomationType
    {
        Auto,
        IFAutomationOff,
        AnalogOptimized,
        TYPE_LOCK,
        Automatic,
        ManualControl,
        modes_ifauto_off,
        autoBest,
        Manual,
        IFdependent,
        StandardIFmeas,
        MinimizeLatency,
        MIN_NOISE,
        IFTypeAutoOff,
        Arbitrary_Filter,
        FlatTopType,
        FlatResponseType,
        NoFilterControled,
        None,
        DirectIFBWSetting,
        Fast,
        IFBW,
        manual,
        Off,
        Optimal,
    }
}
