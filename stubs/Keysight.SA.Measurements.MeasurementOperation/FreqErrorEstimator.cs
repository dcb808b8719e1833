// Stand-in for the host platform's services: FreqErrorEstimator (Keysight.SA.Measurements.MeasurementOperation).
namespace Keysight.SA.Measurements.MeasurementOperation
{
    public class FreqErrorEstimator
    {
        public void GeneralSetup(object a0, double a1, object a2, double a3) { }
        public global::BriroDor.Platform.FrameworkPresentation.ExplorerBar.MeasurementControlStrip.FrequencyErrorResults Operate() => default;
        public object PeakPower { get; set; }
        public object SignalPathOptMode { get; set; }
        public FreqErrorEstimator(global::BriroDor.MAC.IMacSyncEngine a0, global::Keysight.SA.Data.DataDictionary a1) { }
        public FreqErrorEstimator() { }
    }
}
