// Stand-in for the host platform's services: FwdDemodMacBase (BriroDor.StateMachine), the settings and
// captured data shared by the forward-link demodulation engines.
namespace BriroDor.StateMachine
{
    public class FwdDemodMacBase : global::BriroDor.MAC.MacEngineBase
    {
        public float Alpha { get; set; }
        public int AnalysisMode { get; set; }
        public global::Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public global::BriroDor.MAC.EVDO.DemodExecutionMode DemodExecutionMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public int EVDODownSubtype { get; set; }
        public bool EVDOPreambleAutoDetect { get; set; }
        public int EVDOPreambleLength { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        // The last acquisition, by name: "DataFloat", "ActualAcquisitionPoints", "SampleInterval".
        public global::System.Collections.Hashtable IqAcquisitionTable { get; set; } = new global::System.Collections.Hashtable();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double MeasOffset { get; set; }
        public double PnOffset { get; set; }
        public double SamplingFrequency { get; set; }
        public float SignalChipRate { get; set; }
        public bool SpectralInversion { get; set; }
        public int TotalNumSlots { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
    }
}
