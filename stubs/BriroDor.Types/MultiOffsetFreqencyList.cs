// Stand-in for the host platform's data model: MultiOffsetFreqencyList (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MultiOffsetFreqencyList
    {
        LimitedCustom,
        Auto,
        Extended,
        Custom,
        User,
        Specified,
    }
}
