// Stand-in for the host platform's physics and hardware layer: CompleteEventArgs (Agilent.SAPhysics.SweptBuckets).
namespace Agilent.SAPhysics.SweptBuckets
{
    /// <summary>
    /// A plain holder of settable result fields with no logic, so every value is zero, false or
    /// null until set; PreviewSettings returns a fresh instance, which leaves arrays such as Data
    /// and Success null.
    /// </summary>
    public class CompleteEventArgs : System.EventArgs
    {
        public int ActualFFTOverlapPoints { get; set; }
        public int ActualFrequencyBins { get; set; }
        public double ActualIFBW { get; set; }
        public double ActualResultsUpdateRate { get; set; }
        public double[] AutoFeGain { get; set; }
        public double AutoGateHoldOffValueSec { get; set; }
        public bool ClippedCompensatedGateDuration { get; set; }
        public double CompensatedGateDelaySec { get; set; }
        public double CompensatedGateDurationSec { get; set; }
        public double[] Data { get; set; }
        public bool[] MPARxPreampOn { get; set; }
        public double MinFastGatedLOSec { get; set; }
        public int MinNumberOfFFTs { get; set; }
        public double MinSignalDurationForFullPOI { get; set; }
        public double[] NoiseFloor { get; set; }
        public double ReferenceOfGateDelaySec { get; set; }
        public Keysight.SA.Data.PhysicsInformation[] ResultInformation { get; set; }
        public double SampleInterval { get; set; }
        public bool[] Success { get; set; }
        public CompleteEventArgs() { }
        public double AmplitudeMaximum { get; set; }
        public double AmplitudeMinimum { get; set; }
        public double AmplitudeResolution { get; set; }
        public bool BusTriggerCapable { get; set; }
        public Agilent.SAPhysics.CompatibleSource[] CompatibleSources { get; set; }
        public bool ExtTriggerCapable { get; set; }
        public double FrequencyMaximum { get; set; }
        public double FrequencyMinimum { get; set; }
        public double FrequencyResolution { get; set; }
        public bool StepSweepCapable { get; set; }
        public int StepSweepPointsMaximum { get; set; }
        public bool SweepReverseCapable { get; set; }
        public double Temperature { get; set; }
    }
}
