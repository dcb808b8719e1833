// Stand-in for the host platform's graphs and drawing engine: TextBorderType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum TextBorderType
    {
        None,
        Flat,
    }
}
