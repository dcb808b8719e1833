// Stand-in for the host platform's data model: DeltaToLimitLine (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DeltaToLimitLine
    {
        LimLine1,
    }
}
