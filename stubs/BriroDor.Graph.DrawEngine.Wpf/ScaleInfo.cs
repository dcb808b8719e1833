// Stand-in for the host platform's graphs and drawing engine: ScaleInfo (BriroDor.Graph.DrawEngine.Wpf),
// what the graph's scale shows of its data.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class ScaleInfo
    {
        internal DrawEngineCtl Owner;
        private Trace Tr(int trace) { return Owner != null && trace >= 0 && trace < Owner.CData.Count ? Owner.CData[trace] : null; }
        public int AvgCount { get; set; }
        public int CoordOffset { get; set; }
        public int CoordTruncate { get; set; }
        public int Count { get { var t = Tr(0); return t == null ? 0 : t.Count; } }
        public int DataOffset { get; set; }
        public bool IsDualY { get; set; }
        public bool IsMap { get; set; }
        public bool IsYImagWatts { get; set; }
        public bool IsYRealWatts { get; set; }
        public bool IsYWatts { get; set; }
        public int ScanBottom { get; set; }
        public int ScanCount { get; set; }
        public double XAxisMax { get; set; }
        public double XAxisMin { get; set; }
        public string XAxisPeakUnit { get; set; }
        public string XAxisScalarUnit { get; set; }
        public string YPeakUnit { get; set; }
        public string YScalarUnit { get; set; }
        public double AvgAt(int index) { return default; }
        // X and/or Y values of the trace, X first when both are asked for.
        // The parts may also come as an enum of the caller's that numbers X and Y the same way.
        public double[] Data(bool scaled, System.Enum part, int trace) { return Data(scaled, (DataPartType)System.Convert.ToInt32(part), trace); }
        public double[] Data(bool scaled, DataPartType part, int trace)
        {
            var t = Tr(trace);
            if (t == null) return new double[0];
            var conv = Owner.CScale.CConvert;
            var result = new System.Collections.Generic.List<double>();
            if ((part & DataPartType.X) != 0) for (int i = 0; i < t.Count; i++) result.Add(conv.XAtPnt(i, trace));
            if ((part & DataPartType.Y) != 0) for (int i = 0; i < t.Count; i++) result.Add(conv.YAtPnt(i, trace));
            return result.ToArray();
        }
        public double XDelta(int trace) { var t = Tr(trace); return t == null ? 0 : t.XDelta; }
        public double XFirst(int trace) { var t = Tr(trace); return t == null ? 0 : t.XValues != null && t.XValues.Length > 0 ? t.XValues[0] : t.XFirst; }
    }
}
