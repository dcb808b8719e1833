// Stand-in for the host platform's graphs and drawing engine: FillBar (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class FillBar
    {
        public FillBar(global::System.Drawing.Color color, int a1, global::Agilent.TMFrameworkInternal.DataVisualization.Line line, bool a3, double a4, int a5, bool a6) { }
        public FillBar() { }
    }
}
