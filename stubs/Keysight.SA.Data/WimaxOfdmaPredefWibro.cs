// Stand-in for the host platform's data model: WimaxOfdmaPredefWibro (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WimaxOfdmaPredefWibro
    {
        public static object BW10MHz { get; set; }
        public static object BW10Mhz { get; set; }
        public static object BW17_5MHz { get; set; }
        public static object BW1_75Mhz { get; set; }
        public static object BW20MHz { get; set; }
        public static object BW4_375MHz { get; set; }
        public static object BW5MHz { get; set; }
        public static object BW8_75MHz { get; set; }
        public static object BW8_75Mhz { get; set; }
        public static object Bw17_5MHz { get; set; }
        public static object Bw4_375MHz { get; set; }
        public static object Bw8_75MHz { get; set; }
        public static object Custom { get; set; }
        public static object WIBRO9_875_10_75_1024 { get; set; }
        public static object WIBRO9_875_4_878_512 { get; set; }
        public static object WIBRO9_875_8_75_512 { get; set; }
        public static object WiBro8MHzTDD5ms01Ty2 { get; set; }
        public static object WiBro9MHzTDD5ms01Ty2 { get; set; }
        public static object bw17_5MHz { get; set; }
        public static object bw4_375MHz { get; set; }
        public static object bw8_75MHz { get; set; }
    }
}
