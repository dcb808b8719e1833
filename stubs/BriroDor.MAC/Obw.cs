// Stand-in for the host platform's measurement engines: Obw (BriroDor.MAC), the occupied bandwidth engine
// (its computation is in Obw.Engine.cs).
namespace BriroDor.MAC
{
    public partial class Obw : global::BriroDor.MAC.MacSweptMeasBase
    {
        public void Dispose() { }
        public double AmplitudeAdjustment { get; set; }
        public double CenterOfOBWRangeResult { get; set; }
        public double CenterOfXdBRangeResult { get; set; }
        public bool DataValid { get; set; }
        public object LOMode { get; set; }
        public double LowerObwAbsPowerResult { get; set; }
        public global::BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MaxPower { get; set; }
        public double NoiseBwRatio { get; set; }
        public double OBWPercentagePwr { get; set; }
        public double OccupiedBWResult { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PipelinedAcqEnabled { get; set; }
        public object SignalIdActive { get; set; }
        public global::Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectrumTrace { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public object SupportSteppedBucket { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SyncTrace { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double TotalPowerResult { get; set; }
        public double TransmitFreqErrorResult { get; set; }
        public double UpperObwAbsPowerResult { get; set; }
        public double XdBAtFrequencyResult { get; set; }
        public double XdbBandwidthResult { get; set; }
        public double ZeroSpanSweepTime { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ZeroSpanTrace { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public event global::System.EventHandler SyncTraceReady;
        public event global::System.EventHandler ZeroSpanTraceReady;
        public class InfoPerCarrier
        {
            public InfoPerCarrier(bool measureOn, double carrierFrequency, double channelSpacing, int radioFormat) { }
            public InfoPerCarrier() { }
        }
    }
}
