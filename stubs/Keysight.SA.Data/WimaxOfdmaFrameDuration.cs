// Stand-in for the host platform's data model: WimaxOfdmaFrameDuration (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WimaxOfdmaFrameDuration
    {
        public static object FiveMS { get; set; }
        public static object FourMS { get; set; }
    }
}
