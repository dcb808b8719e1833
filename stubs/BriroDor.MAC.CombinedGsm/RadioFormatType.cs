// Stand-in for the host platform's measurement engines and signal processing: RadioFormatType (BriroDor.MAC.CombinedGsm).
namespace BriroDor.MAC.CombinedGsm
{
    public enum RadioFormatType
    {
        GSM,
        EDGE,
        Gsm,
        RadioFormatPfer,
        RadioFormatEdge,
    }
}
