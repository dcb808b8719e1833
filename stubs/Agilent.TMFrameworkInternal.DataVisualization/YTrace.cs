// Stand-in for the host platform's graphs and drawing engine: YTrace (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class YTrace
    {
        public void SetData(double[] a0) { }
        public bool Visible { get; set; }
        public string DisplayName { get; set; }
        public global::Agilent.TMFrameworkInternal.DataVisualization.FillBar FillBarStyle { get; set; }
        public global::Agilent.TMFrameworkInternal.DataVisualization.Line Line { get; set; }
        public global::System.Collections.Generic.List<object> Markers { get; } = new global::System.Collections.Generic.List<object>();
        public global::Agilent.TMFrameworkInternal.DataVisualization.Shape Points { get; set; }
        public YTrace(global::Agilent.TMFrameworkInternal.DataVisualization.Line a0, global::Agilent.TMFrameworkInternal.DataVisualization.FillBar a1, global::Agilent.TMFrameworkInternal.DataVisualization.Shape a2, bool a3, string a4) { Line = a0; FillBarStyle = a1; Points = a2; Visible = a3; DisplayName = a4; }
        public YTrace() { }
    }
}
