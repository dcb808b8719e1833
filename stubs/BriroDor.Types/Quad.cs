// Stand-in for the host platform's data model: Quad (BriroDor.Types).
namespace BriroDor.Types
{
    public enum Quad
    {
        Quad1,
        Quad4,
    }
}
