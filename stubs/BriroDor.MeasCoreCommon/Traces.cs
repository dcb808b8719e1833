// Stand-in for the host platform's services: Traces (BriroDor.MeasCoreCommon).
namespace BriroDor.MeasCoreCommon
{
    public class Traces
    {
        public static int Evm { get; set; }
        public static int MagError { get; set; }
        public static int Symbol { get; set; }
    }
}
