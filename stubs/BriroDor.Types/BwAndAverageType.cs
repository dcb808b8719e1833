// Stand-in for the host platform's data model: BwAndAverageType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BwAndAverageType
    {
        EmiCispr,
        Both,
        Standard,
        Normal,
    }
}
