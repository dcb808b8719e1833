// Stand-in for the host platform's services: CCHar (T2EVMMeasurement).
namespace T2EVMMeasurement
{
    /// <summary>
    /// Settable static doubles named by carrier bandwidth; each reads zero until some code assigns
    /// it.
    /// </summary>
    public class CCHar
    {
        public static double carrier_bw_1_54MHz { get; set; }
        public static double carrier_bw_1_56MHz { get; set; }
        public static double carrier_bw_1_57MHz { get; set; }
        public static double carrier_bw_4_75MHz { get; set; }
        public static double carrier_bw_4_82MHz { get; set; }
        public static double carrier_bw_4_85MHz { get; set; }
        public static double carrier_bw_5_71MHz { get; set; }
        public static double carrier_bw_5_79MHz { get; set; }
        public static double carrier_bw_5_83MHz { get; set; }
        public static double carrier_bw_6_66MHz { get; set; }
        public static double carrier_bw_6_75MHz { get; set; }
        public static double carrier_bw_6_8MHz { get; set; }
        public static double carrier_bw_7_61MHz { get; set; }
        public static double carrier_bw_7_71MHz { get; set; }
        public static double carrier_bw_7_77MHz { get; set; }
        public static double carrier_bw_9_51MHz { get; set; }
        public static double carrier_bw_9_64MHz { get; set; }
        public static double carrier_bw_9_71MHz { get; set; }
    }
}
