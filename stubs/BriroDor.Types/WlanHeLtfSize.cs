// Stand-in for the host platform's data model: WlanHeLtfSize (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WlanHeLtfSize
    {
        Ltf4xWith0DotEightGi,
        X4,
        HeLtfSize1Dot6xSize,
        HeLtfSize2xSize,
        TB,
        Ltf4x,
        Ltf1x,
    }
}
