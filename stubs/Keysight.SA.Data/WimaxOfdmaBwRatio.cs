// Stand-in for the host platform's data model: WimaxOfdmaBwRatio (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WimaxOfdmaBwRatio
    {
        public static object Fraction2825 { get; set; }
        public static object Fraction87 { get; set; }
    }
}
