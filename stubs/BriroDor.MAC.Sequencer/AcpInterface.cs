// Stand-in for the host platform's measurement engines and signal processing: AcpInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class AcpInterface : MeasInterfaceBase
    {
        public System.Collections.Hashtable ChannelParametersTable { get; set; }
        public BriroDor.Types.Detector DetectorMode { get; set; }
        public bool LimitTest { get; set; }
        public Keysight.SA.FrameworkCommon.AclrEnumMeasurementMethod MeasurementMethod { get; set; }
        public BriroDor.MAC.AclrMeasurementType MeasurementType { get; set; }
        public double[] NegativeOffsetLimitArrayBS { get; set; }
        public double[] NegativeOffsetLimitArrayMS { get; set; }
        public double NoiseBandwidthRatio { get; set; }
        public bool NoiseCorrection { get; set; }
        public double[] OffsetAbsLimitArrayBS { get; set; }
        public double[] OffsetAbsLimitArrayMS { get; set; }
        public int[] OffsetFailConditionArrayBS { get; set; }
        public int[] OffsetFailConditionArrayMS { get; set; }
        public double OneButtonMeasurementCentreFrequency { get; set; }
        public double[] PositiveOffsetLimitArrayBS { get; set; }
        public double[] PositiveOffsetLimitArrayMS { get; set; }
        public BriroDor.MAC.AclrPowerRefTypeSelection PowerRefType { get; set; }
        public double PowerReference { get; set; }
        public double PsdReference { get; set; }
        public double[] PsdRelativeLimitArrayBS { get; set; }
        public double[] PsdRelativeLimitArrayMS { get; set; }
        public BriroDor.Types.PowerSpectralDensityUnit PsdUnit { get; set; }
        public bool ReferenceAutoMode { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public double Span { get; set; }
        public double VideoBW { get; set; }
    }
}
