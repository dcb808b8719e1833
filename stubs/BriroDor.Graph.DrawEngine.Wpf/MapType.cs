// Stand-in for the host platform's graphs and drawing engine: MapType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum MapType
    {
        None,
        Spectrum,
    }
}
