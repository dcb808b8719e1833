// Stand-in for the host platform's graphs and drawing engine: XYTrace (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class XYTrace
    {
        public global::Agilent.TMFrameworkInternal.DataVisualization.FillBar FillBarStyle { get; set; }
        public global::Agilent.TMFrameworkInternal.DataVisualization.Line Line { get; set; }
        public object Markers { get; set; }
        public global::Agilent.TMFrameworkInternal.DataVisualization.Shape Points { get; set; }
        public XYTrace(global::Agilent.TMFrameworkInternal.DataVisualization.Line a0, global::Agilent.TMFrameworkInternal.DataVisualization.FillBar a1, global::Agilent.TMFrameworkInternal.DataVisualization.Shape a2, bool a3, string a4) { }
        public XYTrace() { }
    }
}
