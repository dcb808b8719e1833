// Stand-in for the host platform's services: AutoFeGain (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public class AutoFeGain
    {
        public global::Keysight.SA.Measurements.MeasurementOperation.AutoFeGain.AutoRangeResults CalcFeGain(double a0) => default;
        public double CentFreq { get; set; }
        public AutoFeGain(global::BriroDor.MAC.IMacSyncEngine a0, global::Keysight.SA.Data.DataDictionary a1) { }
        public AutoFeGain() { }
        public class AutoRangeResults
        {
            public double FeGain { get; set; }
            public bool MpaPreAmpState { get; set; }
            public double PeakPower { get; set; }
        }
    }
}
