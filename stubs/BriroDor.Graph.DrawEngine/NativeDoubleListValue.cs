// Stand-in for the host platform's graphs and drawing engine: NativeDoubleListValue (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class NativeDoubleListValue
    {
        public NativeDoubleListValue() { }
        public NativeDoubleListValue(double[] p0) { }
    }
}
