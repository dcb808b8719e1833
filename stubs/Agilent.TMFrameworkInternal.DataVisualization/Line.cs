// Stand-in for the host platform's graphs and drawing engine: Line (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class Line
    {
        public Line(global::System.Drawing.Color a0, float a1, global::System.Drawing.Drawing2D.DashStyle a2, bool a3, bool a4) { }
        public Line() { }
    }
}
