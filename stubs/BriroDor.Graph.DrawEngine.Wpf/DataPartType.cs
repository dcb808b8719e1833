// Stand-in for the host platform's graphs and drawing engine: DataPartType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum DataPartType
    {
        None,
        Y,
        X,
        DPTYP_Y,
        DPTYP_X,
        Limit,
        YData,
    }
}
