// Stand-in for the host platform's graphs and drawing engine: XYGraph (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class XYGraph : global::System.Windows.Forms.Control
    {
        public void PlotDefaultTrace(double[] xValues, double[] yValues) { }
        public global::System.Collections.Generic.List<object> DefaultMarkers { get; } = new global::System.Collections.Generic.List<object>();
        public int MarginBottom { get; set; }
        public int MarginLeft { get; set; }
        public int MarginTop { get; set; }
        public GraphText MarkerDisplay { get; } = new GraphText();
        public GraphText PlotArea { get; } = new GraphText();
        public GraphText Title { get; } = new GraphText();
        public GraphText TraceLegend { get; } = new GraphText();
        public global::System.Collections.Generic.List<XYTrace> Traces { get; } = new global::System.Collections.Generic.List<XYTrace>();
        public GraphAxis XAxis { get; } = new GraphAxis();
        public GraphAxis YAxis { get; } = new GraphAxis();
    }
}
