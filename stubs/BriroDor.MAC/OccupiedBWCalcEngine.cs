// Stand-in for the host platform's measurement engines and signal processing: OccupiedBWCalcEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class OccupiedBWCalcEngine
    {
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void Execute() { }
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
