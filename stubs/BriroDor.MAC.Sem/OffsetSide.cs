// Stand-in for the host platform's measurement engines and signal processing: OffsetSide (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public enum OffsetSide
    {
        Neg,
        Upper,
        Lower,
        Both,
        Positive,
        Negative,
        Duplex,
        Pos,
        Right,
        Down,
        Up,
    }
}
