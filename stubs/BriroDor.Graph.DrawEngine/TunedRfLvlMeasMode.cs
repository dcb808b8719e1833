// Stand-in for the host platform's graphs and drawing engine: TunedRfLvlMeasMode (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum TunedRfLvlMeasMode
    {
    }
}
