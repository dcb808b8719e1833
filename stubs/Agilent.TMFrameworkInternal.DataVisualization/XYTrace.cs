// Stand-in for the host platform's graphs and drawing engine: XYTrace (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class XYTrace
    {
        public void SetData(global::Agilent.TMFrameworkInternal.Complex[] data) { }
        public bool Visible { get; set; }
        public global::Agilent.TMFrameworkInternal.DataVisualization.FillBar FillBarStyle { get; set; }
        public global::Agilent.TMFrameworkInternal.DataVisualization.Line Line { get; set; }
        public global::System.Collections.Generic.List<object> Markers { get; } = new global::System.Collections.Generic.List<object>();
        public global::Agilent.TMFrameworkInternal.DataVisualization.Shape Points { get; set; }
        public XYTrace(global::Agilent.TMFrameworkInternal.DataVisualization.Line line, global::Agilent.TMFrameworkInternal.DataVisualization.FillBar fillBarStyle, global::Agilent.TMFrameworkInternal.DataVisualization.Shape points, bool visible, string displayName) { }
        public XYTrace() { }
    }
}
