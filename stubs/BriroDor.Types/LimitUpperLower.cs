// Stand-in for the host platform's data model: LimitUpperLower (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LimitUpperLower
    {
        Upper,
        Lower,
        UpperLimit,
        LowerLimit,
        upper,
        lower,
        LOWER,
        UPPER,
    }
}
