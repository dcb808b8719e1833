// Stand-in for the host platform's services: FrequencyParameterNameStrings (BriroDor.Application).
namespace BriroDor.Application
{
    public class FrequencyParameterNameStrings
    {
        public static object ChpIntegrationBw { get; set; }
        public static object ChpSpanAutoMan { get; set; }
        public static object ResBW { get; set; }
        public static object RrcFilterBw { get; set; }
        public static object VideoBW { get; set; }
    }
}
