// Stand-in for the host platform's data model: XRefPositionIQ (BriroDor.Types).
namespace BriroDor.Types
{
    public enum XRefPositionIQ
    {
        Left,
        Center,
        Right,
        MIDDLE,
        CenterOfAcquisition,
        RightOfAcquistion,
        LeftOfAcquisition,
        Maximum,
        LEFT,
        Middle,
    }
}
