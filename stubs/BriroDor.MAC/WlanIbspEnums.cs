// Stand-in for the host platform's measurement engines and signal processing: WlanIbspEnums (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanIbspEnums
    {
        public enum AverageTypeSelection
        {
            AverageTypeNone,
            AverageTypeMin,
            AverageTypeMax,
            AverageTypeAverage,
        }
    }
}
