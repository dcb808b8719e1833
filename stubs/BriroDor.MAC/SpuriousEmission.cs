// Stand-in for the host platform's measurement engines and signal processing: the SpuriousEmission engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public partial class SpuriousEmission : MacSweptMeasBase
    {
        public class RangeParameters : BriroDor.MAC.FreqScan.RangeParameters
        {
            public BriroDor.MAC.SpuriousEmission.RangeParameters Clone() { return (RangeParameters)MemberwiseClone(); }
            public double AbsStartLimit { get; set; }
            public double AbsStopLimit { get; set; }
            public int AmpCorRangeNum { get; set; }
            public bool AutoAttenuationMode { get; set; }
            public bool AutoPreampMode { get; set; }
            public BriroDor.MAC.PhysicsEnums.SweepTimeAutoRule AutoSweepTimeRule { get; set; }
            public BriroDor.Instrument.Shared.DetectorSelection Detector1 { get; set; }
            public BriroDor.Instrument.Shared.DetectorSelection Detector2 { get; set; }
            public bool ElecAttBypass { get; set; }
            public double ElecAtten { get; set; }
            public double FftWidth { get; set; }
            public BriroDor.MAC.PhysicsEnums.RBWType FilterType { get; set; }
            public bool IfGainAuto { get; set; }
            public bool IfGainHigh { get; set; }
            public bool IsAmpCorGroupBreak { get; set; }
            public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
            public int MaxSpuriousNumber { get; set; }
            public bool MeasTimeMode { get; set; }
            public double MechAtten { get; set; }
            public double MechAttenuation { get; set; }
            public double PeakExcursion { get; set; }
            public double PeakThreshold { get; set; }
            public int Points { get; set; }
            public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
            public BriroDor.MAC.RFInputPowerRange RFInputPowerRange { get; set; }
            public int RangeEndPointIndex { get; set; }
            public int RangeLogPercent { get; set; }
            public int RangeNumber { get; set; }
            public double ResolutionBW { get; set; }
            public bool ResolutionBWMode { get; set; }
            public double ResolutionBandwith { get; set; }
            public bool ScanPointsMode { get; set; }
            public bool ScanTimeMode { get; set; }
            public double SecondInputAtten { get; set; }
            public double StartFrequency { get; set; }
            public bool StepAutoRules { get; set; }
            public double StepSize { get; set; }
            public bool StepSizeMode { get; set; }
            public double StopFrequency { get; set; }
            public int SubrangeCount { get; set; }
            public object SweepModeAutoRule { get; set; }
            public double SweepTime { get; set; }
            public bool SweepTimeAuto { get; set; }
            public BriroDor.Types.AverageType VbwAvgType { get; set; }
            public bool VbwAvgTypeMode { get; set; }
            public double VideoBandwidth { get; set; }
            public RangeParameters() { }
            public bool UserDataSourceFile { get; set; }
            public string UserDataSourceFileName { get; set; }
        }
        public class RangeResults
        {
            public Agilent.Common.MemoryManager.ArraySegmentEx<double> ResultTrace { get; set; }
            public double[] ResultTrace2 { get; set; }
            public System.Collections.ArrayList ResultsRecords { get; set; }
            public int ValidPoints { get; set; }
        }
    }
}
