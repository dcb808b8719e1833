// Stand-in for the host platform's graphs and drawing engine: Shape (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class Shape
    {
        public Shape(global::System.Drawing.Color color, object style, object size, float a3, bool a4, bool a5, bool a6) { }
        public Shape() { }
    }
}
