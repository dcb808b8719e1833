// Stand-in for the host platform's measurement engines and signal processing: FreqScan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class FreqScan
    {
        public class RangeParameters
        {
        }
        public enum ScanType
        {
        }
    }
}
