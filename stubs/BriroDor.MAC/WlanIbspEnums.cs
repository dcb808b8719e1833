// Stand-in for the host platform's measurement engines and signal processing: WlanIbspEnums (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum WlanIbspEnums
    {
        AverageTypeNone,
        AverageTypeSelection,
        AverageTypeMin,
        AverageTypeMax,
        AverageTypeAverage,
    }
}
