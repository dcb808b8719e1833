// Stand-in for the host platform's measurement engines and signal processing: OccupiedBWCalcEngine (BriroDor.MAC).
// Execute finds, in a trace of dBm values spread from its start to its stop frequency, the band that holds the
// OBWPercentagePwr percent of its power in its middle, and gives its width and centre.
namespace BriroDor.MAC
{
    public class OccupiedBWCalcEngine
    {
        public void AddParentArrayManagerObserver(object observer) { }
        public void Dispose() { }
        public void Execute()
        {
            int n = TraceDataLength > 0 && TraceData != null ? System.Math.Min(TraceDataLength, TraceData.Length) : TraceData?.Length ?? 0;
            if (n < 2) return;
            double total = 0, sum = 0, lower = double.NaN, upper = double.NaN;
            for (int i = 0; i < n; i++) total += System.Math.Pow(10, TraceData[i] / 10);
            double outside = total * (1 - OBWPercentagePwr / 100) / 2, step = (TraceStopFrequency - TraceStartFrequency) / (n - 1);
            for (int i = 0; i < n; i++)
            {
                sum += System.Math.Pow(10, TraceData[i] / 10);
                if (double.IsNaN(lower) && sum >= outside) lower = TraceStartFrequency + step * i;
                if (double.IsNaN(upper) && sum >= total - outside) upper = TraceStartFrequency + step * i;
            }
            OccupiedBW = upper - lower;
            CenterOfOBWRange = (lower + upper) / 2;
        }
        public void Setup() { }
        public enum AverageTypeSelection
        {
            NoAvg,
            MaxHold,
            RmsAvg,
            VideoAvg,
        }
        public double CenterOfOBWRange { get; set; }
        public bool Enabled { get; set; }
        public double NoiseBW { get; set; }
        public double OBWPercentagePwr { get; set; }
        public double OccupiedBW { get; set; }
        public double[] TraceData { get; set; }
        public int TraceDataLength { get; set; }
        public double TraceStartFrequency { get; set; }
        public double TraceStopFrequency { get; set; }
        public double Xdb { get; set; }
        public OccupiedBWCalcEngine() { }
        public OccupiedBWCalcEngine(bool p0) { }
        public OccupiedBWCalcEngine(bool p0, int p1) { }
    }
}
