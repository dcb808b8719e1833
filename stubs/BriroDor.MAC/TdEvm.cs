// Stand-in for the host platform's measurement engines and signal processing: TdEvm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TdEvm : MacEngineBase
    {
        public event System.EventHandler BebopReport;
        public event System.EventHandler IQErrorReport;
        public void ReprocessResults() { }
        public double ActualAcqTime { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public double ActualIFBw { get; set; }
        public int AnalysisSubFrame { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool[] CalculatedActiveCdFlag { get; set; }
        public int[] CalculatedActiveSlotFlagV { get; set; }
        public double CalculatedCdeIndB { get; set; }
        public double CalculatedCdeIndBm { get; set; }
        public double CalculatedCdpIndB { get; set; }
        public double CalculatedCdpIndBm { get; set; }
        public double[] CalculatedChannelListCdeInDbV { get; set; }
        public double[] CalculatedChannelListCdpInDbV { get; set; }
        public double[] CalculatedChannelListCdpInDbmV { get; set; }
        public int[] CalculatedChannelListCodeIndexV { get; set; }
        public int[] CalculatedChannelListCodeLevelV { get; set; }
        public int[] CalculatedCodeBarWidth { get; set; }
        public int[] CalculatedCodeLength { get; set; }
        public bool[] CalculatedDispActFlag { get; set; }
        public double[] CalculatedDispCDP { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedFilteredSubFrameV { get; set; }
        public double CalculatedGlobalGainImb { get; set; }
        public double CalculatedGlobalIQOffset { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedIFullTrace { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedIQDataMagSqrLogV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedITrace { get; set; }
        public double[] CalculatedLHDatPwrV { get; set; }
        public int CalculatedLevelOfPeakActiveCDE { get; set; }
        public int CalculatedLevelOfPeakCDE { get; set; }
        public double[] CalculatedMidPwrV { get; set; }
        public double[] CalculatedMidambleShift { get; set; }
        public int CalculatedNoOfPeakActiveCDE { get; set; }
        public int CalculatedNoOfPeakCDE { get; set; }
        public double[] CalculatedNormalizeCDE { get; set; }
        public double[] CalculatedNormalizeCDP { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedNormalizedITraceV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedNormalizedQTraceV { get; set; }
        public int CalculatedNumOfActiveChannel { get; set; }
        public int CalculatedNumUser { get; set; }
        public int CalculatedPeakActiveCdeCodeIndex { get; set; }
        public int CalculatedPeakActiveCdeCodeLevel { get; set; }
        public double CalculatedPeakActiveCdeValue { get; set; }
        public int CalculatedPeakCdeCodeIndex { get; set; }
        public int CalculatedPeakCdeCodeLevel { get; set; }
        public double CalculatedPeakCdeValue { get; set; }
        public float[] CalculatedPhaseShiftV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedQFullTrace { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedQTrace { get; set; }
        public double[] CalculatedRHDatPwrV { get; set; }
        public double CalculatedSlotTimeOffset { get; set; }
        public double[] CalculatedTimeOffsetV { get; set; }
        public double CalculatedTotalPower { get; set; }
        public double[] CalculatedTotalPwrV { get; set; }
        public double[] CalculatedUnnormalizeCDP { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedUnnormalizedITraceV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedUnnormalizedQTraceV { get; set; }
        public double CalculatedValueOfPeakActiveCDE { get; set; }
        public double CalculatedValueOfPeakCDE { get; set; }
        public int CodeChannel { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalEVMV { get; set; }
        public float GlobalIqQuadratureSkewInDegs { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalMagnitudeErrorV { get; set; }
        public double GlobalPeakEVM { get; set; }
        public double GlobalPeakMagnitudeError { get; set; }
        public double GlobalPeakPhaseError { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalPhaseErrorV { get; set; }
        public double GlobalRho { get; set; }
        public double GlobalRmsEVM { get; set; }
        public double GlobalRmsFrequencyError { get; set; }
        public double GlobalRmsMagnitudeError { get; set; }
        public double GlobalRmsPhaseError { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public bool IQBackTrace { get; set; }
        public int IQPoints { get; set; }
        public double IQPointsOffset { get; set; }
        public bool IQRotation { get; set; }
        public bool Interpolation { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public bool Normalize { get; set; }
        public bool PassFail { get; set; }
        public float[] PhaseShiftV { get; set; }
        public string PhysicsServerLocation { get; set; }
        public double SampleInterval { get; set; }
        public double SampleRate { get; set; }
        public int SpreadCodeLen { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int TdTimeSlot { get; set; }
    }
}
