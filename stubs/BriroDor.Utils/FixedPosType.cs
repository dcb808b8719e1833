// Stand-in for the host platform's services: FixedPosType (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum FixedPosType
    {
        Left,
        Xpos,
        Ypos,
    }
}
