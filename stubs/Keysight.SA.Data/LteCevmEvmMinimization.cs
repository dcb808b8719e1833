// Stand-in for the host platform's data model: LteCevmEvmMinimization (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteCevmEvmMinimization
    {
        public static int GppMinimization { get; set; }
        public static int None { get; set; }
        public static int TrackingMinimization { get; set; }
    }
}
