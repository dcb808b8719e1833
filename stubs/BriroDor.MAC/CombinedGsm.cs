// Stand-in for the host platform's measurement engines and signal processing: the CombinedGsm engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public class CombinedGsm
    {
        public class ModAvgTypeLog
        {
        }
        public class OrfsFilterType
        {
        }
        public enum RadioFormatType
        {
            GSM,
            EDGE,
            RadioFormatPfer,
            RadioFormatEdge,
            Gsm,
        }
    }
}
