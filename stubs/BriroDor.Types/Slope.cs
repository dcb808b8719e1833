// Stand-in for the host platform's data model: Slope (BriroDor.Types).
namespace BriroDor.Types
{
    public enum Slope
    {
        Positive,
        Negative,
        Pos,
        Rising,
        NegativeEdge,
        PositiveEdge,
        FALLING,
        RISING,
        NEGative,
        POSitive,
        NEGATIVE,
        POSITIVE,
    }
}
