// Stand-in for the host platform's graphs and drawing engine: PerimeterUnit (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum PerimeterUnit
    {
        Pixel,
        TenPoint,
    }
}
