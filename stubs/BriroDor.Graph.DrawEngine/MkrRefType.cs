// Stand-in for the host platform's graphs and drawing engine: MkrRefType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum MkrRefType
    {
        BASE,
        M1,
        Absolute,
    }
}
