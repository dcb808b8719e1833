// Stand-in for the host platform's graphs and drawing engine: MeasurementBaseEx (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class MeasurementBaseEx
    {
        public static object DialogTracesDemType { get; set; }
    }
}
