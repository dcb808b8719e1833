// Stand-in for the host platform's graphs and drawing engine: MeasurementBaseEx (BriroDor.Graph.DrawEngine).
// The stand-in host offers no trace dialog, so it lists no demodulation trace types.
namespace BriroDor.Graph.DrawEngine
{
    public class MeasurementBaseEx
    {
        public static object[] DialogTracesDemType { get; set; } = new object[0];
    }
}
