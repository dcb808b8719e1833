// Stand-in for the host platform's graphs and drawing engine: YTrace (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class YTrace
    {
        public void SetData(double[] data) { }
        public bool Visible { get; set; }
        public string DisplayName { get; set; }
        public global::Agilent.TMFrameworkInternal.DataVisualization.FillBar FillBarStyle { get; set; }
        public global::Agilent.TMFrameworkInternal.DataVisualization.Line Line { get; set; }
        public global::System.Collections.Generic.List<object> Markers { get; } = new global::System.Collections.Generic.List<object>();
        public global::Agilent.TMFrameworkInternal.DataVisualization.Shape Points { get; set; }
        public YTrace(global::Agilent.TMFrameworkInternal.DataVisualization.Line line, global::Agilent.TMFrameworkInternal.DataVisualization.FillBar fillBarStyle, global::Agilent.TMFrameworkInternal.DataVisualization.Shape points, bool visible, string displayName) { Line = line; FillBarStyle = fillBarStyle; Points = points; Visible = visible; DisplayName = displayName; }
        public YTrace() { }
    }
}
