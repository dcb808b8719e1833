// Stand-in for the host platform's graphs and drawing engine: ShapeSize (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class ShapeSize
    {
        public static object Large { get; set; }
        public static object Small { get; set; }
    }
}
