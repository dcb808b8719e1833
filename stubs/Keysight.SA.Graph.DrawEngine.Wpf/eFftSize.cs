// Stand-in for the host platform's services: eFftSize (Keysight.SA.Graph.DrawEngine.Wpf).
namespace Keysight.SA.Graph.DrawEngine.Wpf
{
    public class eFftSize
    {
    }
}
