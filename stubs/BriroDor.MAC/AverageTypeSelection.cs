// Stand-in for the host platform's measurement engines and signal processing: AverageTypeSelection (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum AverageTypeSelection
    {
        AverageTypeAverage,
        AverageTypeMax,
        AverageTypeMin,
        AverageTypeNone,
        Video,
        Minimum,
        Maximum,
        AverageOff,
        Voltage,
        Scalar,
        Log,
        RMS,
    }
}
