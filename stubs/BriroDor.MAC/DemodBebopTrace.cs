// Stand-in for the host platform's measurement engines: DemodBebopTrace (BriroDor.MAC), the results of one
// slot (or half slot) of a code domain demodulation: its vectors, its global modulation quality and its
// peak code domain errors.
namespace BriroDor.MAC
{
    public class DemodBebopTrace
    {
        public float[] ActiveChannelListV { get; set; }
        public int DetectedScrambleCode { get; set; }
        public int FirstPcgIndex { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalDecisionPointV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalEVMV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double GlobalGainImbalance { get; set; }
        public double GlobalIQOffset { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalMagnitudeErrorV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double GlobalPeakEVM { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalPhaseErrorV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double GlobalQuadratureError { get; set; }
        public double GlobalRho { get; set; }
        public double GlobalRmsEVM { get; set; }
        public double GlobalRmsFrequencyError { get; set; }
        public double GlobalRmsMagnitudeError { get; set; }
        public double GlobalRmsPhaseError { get; set; }
        public double IOffset { get; set; }
        public float[] ModFormatListV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> NormalizedCDEV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> NormalizedCDPV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int NumActiveChannels { get; set; }
        public int PeakActiveCdeCodeIndex { get; set; }
        public int PeakActiveCdeCodeLevel { get; set; }
        public DemodIQPartType PeakActiveCdeIQPart { get; set; }
        public double PeakActiveCdeValue { get; set; }
        public int PeakCdeCodeIndex { get; set; }
        public int PeakCdeCodeLevel { get; set; }
        public DemodIQPartType PeakCdeIQPart { get; set; }
        public double PeakCdeValue { get; set; }
        public double QOffset { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RelativeCDEV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double TimeOffset { get; set; }
        public double TotalPowerFullLengthInDBm { get; set; }
        public double TotalPowerInThisSlotInDBm { get; set; }
        public double UnnormalizedPSCHPowerInDBm { get; set; }
        public double UnnormalizedSSCHPowerInDBm { get; set; }
    }
}
