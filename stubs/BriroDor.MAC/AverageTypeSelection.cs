// Stand-in for the host platform's measurement engines and signal processing: AverageTypeSelection (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum AverageTypeSelection
    {
        AverageOff,
        Maximum,
        Minimum,
        Video,
        Normal,
        Average,
        RMS,
        MaxHold,
        NoAvg,
        RmsAvg,
        VideoAvg,
        Log,
        Scalar,
        Voltage,
        AverageTypeNone,
        AverageTypeMin,
        AverageTypeMax,
        AverageTypeAverage,
        None,
        MinHold,
        Power,
    }
}
