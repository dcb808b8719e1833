// Stand-in for the host platform's graphs and drawing engine: ComplexGraph (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class ComplexGraph : global::System.Windows.Forms.Control
    {
        public void AutoScaleXY(global::System.Diagnostics.Trace a0) { }
        public void PlotAll() { }
        public object DefaultMarkers { get; set; }
        public global::System.Windows.Forms.DockStyle Dock { get; set; }
        public global::System.Drawing.Point Location { get; set; }
        public int MarginLeft { get; set; }
        public int MarginTop { get; set; }
        public object MarkerDisplay { get; set; }
        public string Name { get; set; }
        public object PlotArea { get; set; }
        public global::System.Drawing.Size Size { get; set; }
        public int TabIndex { get; set; }
        public object Title { get; set; }
        public object TraceLegend { get; set; }
        public object Traces { get; set; }
        public object XAxis { get; set; }
        public object YAxis { get; set; }
    }
}
