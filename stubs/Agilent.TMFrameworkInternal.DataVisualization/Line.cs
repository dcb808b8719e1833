// Stand-in for the host platform's graphs and drawing engine: Line (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class Line
    {
        public Line(global::System.Drawing.Color color, float width, global::System.Drawing.Drawing2D.DashStyle style, bool a3, bool a4) { Color = color; Width = width; Style = style; }
        public global::System.Drawing.Color Color { get; set; }
        public float Width { get; set; }
        public global::System.Drawing.Drawing2D.DashStyle Style { get; set; }
        public Line() { }
    }
}
