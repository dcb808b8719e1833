// Stand-in for the host platform's graphs and drawing engine: DataPartType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum DataPartType
    {
        None = 0,
        Y = 1,
        X = 2,
        DPTYP_Y = 1,
        DPTYP_X = 2,
        Limit = 4,
        YData = 8,
    }
}
