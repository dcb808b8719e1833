// Stand-in for the host platform's services: MeasBase (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// Only the nested enum of result keys exists here.
    /// </summary>
    public class MeasBase
    {
        public enum DataDictionaryResultsIndex
        {
            VSA_CHPA_RESULTS_ARRAY_SERIALIZED,
            VSA_CHPA_RESULTS_ARRAY_TRACE_CHAR_SERIALIZED,
            VSA_CHPA_RESULTS_ARRAY_TRACE_SERIALIZED,
            VSA_CHPA_RESULTS_CHAR_SERIALIZED,
            VSA_CHPA_RESULTS_SERIALIZED,
            VSA_CHPA_RESULTS_STRING_SERIALIZED,
            VSA_CHPA_RESULTS_STRING_TRACE_SERIALIZED,
            VSA_CHPA_RESULTS_TRACE_SERIALIZED,
        }
    }
}
