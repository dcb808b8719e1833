// Stand-in for the host platform's data model: XYPair (Keysight.SA.Data), a point of a trace, with
// comparers that order points by X or by Y.
using System.Collections.Generic;

namespace Keysight.SA.Data
{
    public class XYPair
    {
        public class SortByX : IComparer<XYPair>
        {
            public int Compare(XYPair a, XYPair b) { return a.X.CompareTo(b.X); }
        }
        public class SortByY : IComparer<XYPair>
        {
            public int Compare(XYPair a, XYPair b) { return a.Y.CompareTo(b.Y); }
        }
        public XYPair() { }
        public XYPair(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
