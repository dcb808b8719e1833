// Stand-in for the host platform's data model: PAvTEngine (BriroDor.Types).
namespace BriroDor.Types
{
    public class PAvTEngine
    {
        public static double EstimateFrequencyOffset(object p0, double p1) { return default; }
    }
}
