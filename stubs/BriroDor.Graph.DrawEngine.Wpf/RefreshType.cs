// Stand-in for the host platform's graphs and drawing engine: RefreshType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum RefreshType
    {
        PlotureAndSpectrogram,
        PlotureOnly,
        FULL,
        Graph,
        Data,
        Background,
        Scale,
        AllTotal,
        RefreshTraceCount,
        RefreshAllData,
    }
}
