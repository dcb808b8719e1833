// Stand-in for the host platform's data model: LteCevmSymTimeAdj (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteCevmSymTimeAdj
    {
        public static int End { get; set; }
        public static int Location { get; set; }
        public static int Max { get; set; }
        public static int Min { get; set; }
        public static int PercentSize { get; set; }
        public static int Start { get; set; }
    }
}
