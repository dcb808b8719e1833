// Stand-in for the host platform's data model: XFamilyMarket (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class XFamilyMarket
    {
        public static object Pf { get; set; }
        public static object UpconvertSA { get; set; }
        public static object WLAN { get; set; }
    }
}
