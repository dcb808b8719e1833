// Stand-in for the host platform's graphs and drawing engine: MapType (BriroDor.Graph.DrawEngine), the Windows Forms graph control's part.
using BriroDor.Graph.DrawEngine.Wpf;

namespace BriroDor.Graph.DrawEngine
{
    public enum MapType
    {
        None,
        Spectrum,
    }
}
