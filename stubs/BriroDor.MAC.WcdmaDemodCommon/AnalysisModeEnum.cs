// Stand-in for the host platform's measurement engines and signal processing: AnalysisModeEnum (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum AnalysisModeEnum
    {
    }
}
