// Stand-in for the host platform's data model: XYPair (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class XYPair
    {
        public class SortByX
        {
        }
        public class SortByY
        {
        }
        public XYPair(double p0, double p1) { }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
