// Stand-in for the host platform's graphs and drawing engine: Trace (BriroDor.Graph.DrawEngine.Wpf),
// one trace of a graph. It keeps the points it is given (y, and x when the trace is XY).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    /// <summary>
    /// Keeps a trace's points as doubles. The Array overload copies count values from offset (twice
    /// that for complex, real and imaginary interleaved), leaving zeros where the source runs out.
    /// The pointer overload reads floats, capped by the byte size. DataXYSet also stores X values,
    /// which switch point lookups from XFirst and XDelta to the nearest X.
    /// </summary>
    public class Trace
    {
        public short AltLimitTraceLower { get; set; }
        public short AltLimitTraceUpper { get; set; }
        public int[] AltRegions { get; set; }
        public bool CanBeAutoScaled { get; set; }
        public int CordMask { get; set; }
        public int[] DispRegions { get; set; }
        public bool IsComplex { get; set; }
        public bool IsMinMax { get; set; }
        public bool IsX { get; set; }
        public bool IsXScaled { get; set; }
        public int[] MgnRegions { get; set; }
        public short MgnTraceLower { get; set; }
        public short MgnTraceUpper { get; set; }
        public int NumTimeSegs { get; set; }
        public int PeakOffset { get; set; }
        public int SegCount { get; set; }
        public double TimeSegXDelta { get; set; }
        public double XDelta { get; set; }
        public double XFirst { get; set; }
        // Y values as given: for a complex trace, real and imaginary parts interleaved.
        public double[] Values { get; private set; } = new double[0];
        public double[] XValues { get; private set; }
        public int Count { get; private set; }
        public void Clear() { Values = new double[0]; XValues = null; Count = 0; }
        public void DataSet(System.Array data, bool isComplex, bool isX, int count, int offset)
        {
            int per = isComplex ? 2 : 1;
            var v = new double[count * per];
            for (int i = 0; i < v.Length && offset + i < data.Length; i++) v[i] = System.Convert.ToDouble(data.GetValue(offset + i));
            Values = v; IsComplex = isComplex; IsX = isX; XValues = null; Count = count;
        }
        // The pointer holds count points of floats from offset on.
        public void DataSet(System.IntPtr data, int bytes, bool isComplex, bool isX, int count, int offset)
        {
            int n = System.Math.Min(count * (isComplex ? 2 : 1), bytes / sizeof(float) - offset);
            var f = new float[System.Math.Max(n, 0)];
            if (f.Length > 0) System.Runtime.InteropServices.Marshal.Copy(data + offset * sizeof(float), f, 0, f.Length);
            DataSet(f, isComplex, isX, f.Length / (isComplex ? 2 : 1), 0);
        }
        public void DataXYSet(double[] x, System.Array yReal, System.Array yImag, int count, int offset)
        {
            bool complex = yImag != null;
            var v = new double[count * (complex ? 2 : 1)];
            var xs = new double[count];
            for (int i = 0; i < count; i++)
            {
                xs[i] = x[offset + i];
                if (complex) { v[2 * i] = System.Convert.ToDouble(yReal.GetValue(offset + i)); v[2 * i + 1] = System.Convert.ToDouble(yImag.GetValue(offset + i)); }
                else v[i] = System.Convert.ToDouble(yReal.GetValue(offset + i));
            }
            Values = v; XValues = xs; IsComplex = complex; IsX = true; Count = count;
        }
    }
}
