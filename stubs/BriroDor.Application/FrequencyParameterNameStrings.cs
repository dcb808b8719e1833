// Stand-in for the host platform's services: FrequencyParameterNameStrings (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// Each property returns its own name.
    /// </summary>
    public class FrequencyParameterNameStrings
    {
        public static string ChpIntegrationBw => nameof(ChpIntegrationBw);
        public static string ChpSpanAutoMan => nameof(ChpSpanAutoMan);
        public static string ResBW => nameof(ResBW);
        public static string RrcFilterBw => nameof(RrcFilterBw);
        public static string VideoBW => nameof(VideoBW);
    }
}
