// Stand-in for the host platform's measurement engines and signal processing: Trace (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    /// <summary>
    /// Only Values carries data, and ToArray returns a copy of it. Clear and the DataSet calls do
    /// nothing, so data set through them never reaches ToArray.
    /// </summary>
    public class Trace
    {
        // The points an engine filled, in their unit.
        internal double[] Values = new double[0];
        public System.Array ToArray() { return (double[])Values.Clone(); }
        public void Clear() { }
        public void DataSet(object p0, bool p1, bool p2, int p3, int p4) { }
        public void DataSet(System.IntPtr p0, int p1, bool p2, bool p3, int p4, int p5) { }
        public void DataXYSet(double[] p0, object p1, object p2, int p3, int p4) { }
        public object AltLimitTraceLower { get; set; }
        public object AltLimitTraceUpper { get; set; }
        public int[] AltRegions { get; set; }
        public bool CanBeAutoScaled { get; set; }
        public int CordMask { get; set; }
        public int Count { get; set; }
        public int[] DispRegions { get; set; }
        public bool IsComplex { get; set; }
        public bool IsMinMax { get; set; }
        public bool IsX { get; set; }
        public bool IsXScaled { get; set; }
        public int[] MgnRegions { get; set; }
        public object MgnTraceLower { get; set; }
        public object MgnTraceUpper { get; set; }
        public int NumTimeSegs { get; set; }
        public int PeakOffset { get; set; }
        public int SegCount { get; set; }
        public double TimeSegXDelta { get; set; }
        public double XDelta { get; set; }
        public double XFirst { get; set; }
    }
}
