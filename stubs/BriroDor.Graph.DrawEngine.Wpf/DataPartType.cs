// Stand-in for the host platform's graphs and drawing engine: DataPartType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    [System.Flags]
    public enum DataPartType
    {
        None = 0,
        X = 1,
        Y = 2,
        DPTYP_X = 1,
        DPTYP_Y = 2,
        Limit = 4,
        YData = 8,
    }
}
