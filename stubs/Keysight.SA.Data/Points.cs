// Stand-in for the host platform's data model: Points (Keysight.SA.Data), the settings of a VSA
// limit's point list: its domain, value format and how it combines with the trace.
namespace Keysight.SA.Data
{
    public class Points
    {
        public enum Operation { Normal }
        public enum Type { Scalar }
        public enum YForm { ScalarOrImag }
    }
}
