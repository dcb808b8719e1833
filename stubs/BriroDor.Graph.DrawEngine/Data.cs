// Stand-in for the host platform's graphs and drawing engine: Data (BriroDor.Graph.DrawEngine), the Windows Forms graph control's part,
// the graph's data section. It keeps one Trace per trace count; the data calls go to trace 0.
using BriroDor.Graph.DrawEngine.Wpf;

namespace BriroDor.Graph.DrawEngine
{
    public class Data
    {
        public short BarBase { get; set; }
        public int BarCount { get; set; }
        public short[] Bars { get; set; }
        public TallalorTrace.TrcCodeOrder CodeOrder { get; set; }
        public int DataCount { get; set; }
        public bool IsComplex { get; set; }
        public bool IsDrawOnDataSet { get; set; }
        public bool IsMinMax { get; set; }
        public bool IsNewScan { get; set; }
        public bool IsPower { get; set; }
        public bool IsX { get; set; }
        public bool IsXBlank { get; set; }
        public bool IsZoom { get; set; }
        public int NumTimeSegs { get; set; }
        public short PointsPerSymbol { get; set; }
        public int SegCount { get; set; }
        public double SegDelta { get; set; }
        public double SegFirst { get; set; }
        public string SegUnit { get; set; }
        public short[] Segs { get; set; }
        public float[] SymPilots { get; set; }
        public float[] SymStates { get; set; }
        public double TimeSegXDelta { get; set; }
        public double XBlankMax { get; set; }
        public double XBlankMin { get; set; }
        public double XDelta { get; set; }
        public double XFirst { get; set; }
        public double XGapStart { get; set; }
        public double XGapWidth { get; set; }
        public double XOffset { get; set; }
        public short XPointsPerSymbol { get; set; }
        public string XUnit { get; set; }
        public string YImagUnit { get; set; }
        public string YRealUnit { get; set; }
        public string YUnit { get; set; }
        private readonly System.Collections.Generic.List<Trace> _traces = new System.Collections.Generic.List<Trace> { new Trace() };
        public int Count
        {
            get { return _traces.Count; }
            set
            {
                while (_traces.Count < value) _traces.Add(new Trace());
                if (_traces.Count > value) _traces.RemoveRange(value, _traces.Count - value);
            }
        }
        public Trace this[int index] { get { return _traces[index]; } }
        public void Clear() { foreach (var t in _traces) t.Clear(); }
        public void DataSet(System.Array data, bool isComplex, bool isX, int count, int offset) { _traces[0].DataSet(data, isComplex, isX, count, offset); }
        public void DataXYSet(double[] x, System.Array yReal, System.Array yImag, int count, int offset) { _traces[0].DataXYSet(x, yReal, yImag, count, offset); }
        public short BarAt(int index) { return Bars != null && index >= 0 && index < Bars.Length ? Bars[index] : (short)0; }
        public short SegAt(int index) { return Segs != null && index >= 0 && index < Segs.Length ? Segs[index] : (short)0; }
        public void SegsSet(int count) { Segs = new short[count]; SegCount = count; }
        public void SegsSet(System.IntPtr segs) { SegsSet(segs, SegCount); }
        public void SegsSet(System.IntPtr segs, int count)
        {
            var v = new short[count];
            if (segs != System.IntPtr.Zero && count > 0) System.Runtime.InteropServices.Marshal.Copy(segs, v, 0, count);
            Segs = v;
            SegCount = count;
        }
    }
}
