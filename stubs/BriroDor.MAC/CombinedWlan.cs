// Stand-in for the host platform's measurement engines and signal processing: CombinedWlan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CombinedWlan
    {
        public enum BurstTypeMode
        {
        }
        public class MeasOpt
        {
        }
        public enum RadioStandType
        {
        }
    }
}
