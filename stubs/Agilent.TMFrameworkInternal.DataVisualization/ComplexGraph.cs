// Stand-in for the host platform's graphs and drawing engine: ComplexGraph (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    /// <summary>
    /// Only keeps settings and traces; AutoScaleXY and PlotAll do nothing, so nothing is scaled or
    /// drawn.
    /// </summary>
    public class ComplexGraph : global::System.Windows.Forms.Control
    {
        public void AutoScaleXY(XYTrace trace) { }
        public void PlotAll() { }
        public global::System.Collections.Generic.List<object> DefaultMarkers { get; } = new global::System.Collections.Generic.List<object>();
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
