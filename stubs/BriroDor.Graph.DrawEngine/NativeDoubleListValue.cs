// Stand-in for the host platform's graphs and drawing engine: NativeDoubleListValue (BriroDor.Graph.DrawEngine),
// a list reply of doubles.
using Keysight.Ccl.Api.UI;

namespace BriroDor.Graph.DrawEngine
{
    public class NativeDoubleListValue : ListValue
    {
        public NativeDoubleListValue() : base(new double[0]) { }
        public NativeDoubleListValue(double[] values) : base(values) { }
    }
}
