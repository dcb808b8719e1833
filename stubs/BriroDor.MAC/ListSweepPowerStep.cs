// Stand-in for the host platform's measurement engines and signal processing: ListSweepPowerStep (BriroDor.MAC), the
// zero-span list sweep of the power steps. It sweeps the simulated input in the resolution bandwidth through the
// list's steps, each its buckets at its frequency: the data amount of points, in dBm and in milliwatts.
namespace BriroDor.MAC
{
    public class ListSweepPowerStep : BriroDor.MAC.MacEngineBase
    {
        public override void Execute()
        {
            // The list's steps in order, each its buckets at its frequency; without a list, the centre frequency.
            int points = System.Math.Max(DataAmount, 0);
            var trace = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var linear = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            trace.Resize(points); linear.Resize(points);
            int step = 0, left = HWAccListSweepConfig != null && HWAccListSweepConfig.Length > 0 ? HWAccListSweepConfig[0].NBuckets : points;
            double sum = 0, max = double.MinValue, min = double.MaxValue;
            for (int i = 0; i < points; i++)
            {
                while (left <= 0 && HWAccListSweepConfig != null && step + 1 < HWAccListSweepConfig.Length) left = HWAccListSweepConfig[++step].NBuckets;
                double frequency = HWAccListSweepConfig != null && step < HWAccListSweepConfig.Length ? System.Convert.ToDouble(HWAccListSweepConfig[step].Frequency) : CenterFrequency;
                double dbm = SimulatedEnvelope.InBandDbm(frequency, ResolutionBW);
                trace[i] = (float)dbm; linear[i] = (float)System.Math.Pow(10, dbm / 10);
                sum += linear[i]; max = System.Math.Max(max, dbm); min = System.Math.Min(min, dbm);
                left--;
            }
            ResultTrace = trace; LinerResultTrace = linear;
            double mean = points > 0 ? 10 * System.Math.Log10(sum / points) : SimulatedEnvelope.InBandDbm(CenterFrequency, ResolutionBW);
            MeanCurPwr = MeanAvgPwr = mean;
            MaxCurRfEnvPwr = points > 0 ? max : mean; MinCurRfEnvPwr = points > 0 ? min : mean;
            PeakToMeanRatio = MaxCurRfEnvPwr - mean;
            OnCompleted();
        }

        public void Dispose() { }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public double AmplitudeAdjustment { get; set; }
        public int AverageCount { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public object AverageType { get; set; }
        public double CenterFrequency { get; set; }
        public int DataAmount { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public double GateHoldoff { get; set; }
        public BriroDor.Types.TriggerHoldoffType GateHoldoffType { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateMethod GateMethod { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual GateRecoveryMode { get; set; }
        public BriroDor.Utils.ListInfo.ListSweepInfo[] HWAccListSweepConfig { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> LinerResultTrace { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxCurRfEnvPwr { get; set; }
        public int MaxSweepPoints { get; set; }
        public double MeanAvgPwr { get; set; }
        public double MeanCurPwr { get; set; }
        public double MechanicalAttenuation { get; set; }
        public double MinCurRfEnvPwr { get; set; }
        public double PeakToMeanRatio { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType ResolutionBWType { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ResultTrace { get; set; }
        public double Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public bool UsePreselector { get; set; }
        public bool ValidHwAccListSweep { get; set; }
        public double VideoBW { get; set; }
    }
}
