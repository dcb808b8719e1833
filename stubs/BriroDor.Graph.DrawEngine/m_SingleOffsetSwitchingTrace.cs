// Stand-in for the host platform's graphs and drawing engine: m_SingleOffsetSwitchingTrace (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class m_SingleOffsetSwitchingTrace
    {
        public static void Resize(int p0) { }
    }
}
