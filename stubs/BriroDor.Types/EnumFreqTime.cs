// Stand-in for the host platform's data model: EnumFreqTime (BriroDor.Types).
namespace BriroDor.Types
{
    public enum EnumFreqTime
    {
        Time,
        TIME,
        Frequency,
    }
}
