// Stand-in for the host platform's graphs and drawing engine: _display (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class _display
    {
        public const string Visible = "Visible";
    }
}
