// Stand-in for the host platform's graphs and drawing engine: DataPartType (BriroDor.Graph.DrawEngine), the parts
// of a trace's points that the Windows Forms graph control hands back.
namespace BriroDor.Graph.DrawEngine
{
    [System.Flags]
    public enum DataPartType
    {
        DPTYP_X = 1,
        DPTYP_Y = 2,
        Limit = 4,
    }
}
