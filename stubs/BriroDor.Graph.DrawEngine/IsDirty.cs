// Stand-in for the host platform's graphs and drawing engine: IsDirty (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class IsDirty
    {
        public static bool Value { get; set; }
    }
}
