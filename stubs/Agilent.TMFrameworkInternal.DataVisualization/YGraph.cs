// Stand-in for the host platform's graphs and drawing engine: YGraph (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class YGraph : global::System.Windows.Forms.Control
    {
        public void AutoScaleXY() { }
        public void PlotAll() { }
        public void PlotDefaultTrace(double[] a0) { }
        public global::System.Collections.Generic.List<object> DefaultMarkers { get; } = new global::System.Collections.Generic.List<object>();
        public int MarginLeft { get; set; }
        public int MarginTop { get; set; }
        public GraphText MarkerDisplay { get; } = new GraphText();
        public GraphText PlotArea { get; } = new GraphText();
        public global::System.Drawing.Drawing2D.SmoothingMode SmoothingMode { get; set; }
        public GraphText Title { get; } = new GraphText();
        public GraphText TraceLegend { get; } = new GraphText();
        public global::System.Collections.Generic.List<YTrace> Traces { get; } = new global::System.Collections.Generic.List<YTrace>();
        public GraphAxis XAxis { get; } = new GraphAxis();
        public GraphAxis YAxis { get; } = new GraphAxis();
    }
}
