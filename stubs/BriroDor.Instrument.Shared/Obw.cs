// Stand-in for the host platform's physics and hardware layer: Obw (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class Obw : global::BriroDor.MAC.MacSweptMeasBase
    {
        public void Abort() { }
        public void AddParentArrayManagerObserver(global::BriroDor.MAC.ArrayManagerObserver a0) { }
        public void CalcObw(global::System.Type a0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object a0) { }
        public void Setup() { }
        public global::BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public object AverageCounter { get; set; }
        public object AverageHoldNumber { get; set; }
        public double CenterFrequency { get; set; }
        public double CenterOfOBWRangeResult { get; set; }
        public double CenterOfXdBRangeResult { get; set; }
        public int DataAmount { get; set; }
        public bool DataValid { get; set; }
        public bool Enabled { get; set; }
        public object LOMode { get; set; }
        public double LowerObwAbsPowerResult { get; set; }
        public global::BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public bool MaxHoldOnOff { get; set; }
        public double MaxPower { get; set; }
        public double NoiseBwRatio { get; set; }
        public double OBWPercentagePwr { get; set; }
        public double OccupiedBWResult { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PipelinedAcqEnabled { get; set; }
        public global::System.Collections.Hashtable PlatformDatabase { get; set; }
        public object SignalIdActive { get; set; }
        public double Span { get; set; }
        public global::Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectrumTrace { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public object SupportSteppedBucket { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SyncTrace { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double TotalPowerResult { get; set; }
        public double TransmitFreqErrorResult { get; set; }
        public double UpperObwAbsPowerResult { get; set; }
        public double XdBAtFrequencyResult { get; set; }
        public object Xdb { get; set; }
        public double XdbBandwidthResult { get; set; }
        public double ZeroSpanSweepTime { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ZeroSpanTrace { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public event global::System.EventHandler Completed;
        public event global::System.EventHandler SyncTraceReady;
        public event global::System.EventHandler ZeroSpanTraceReady;
        public class InfoPerCarrier
        {
            public InfoPerCarrier(bool a0, double a1, double a2, int a3) { }
            public InfoPerCarrier() { }
        }
    }
}
