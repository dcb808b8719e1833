// Stand-in for the host platform's measurement engines and signal processing: SASweepAcqHandler (BriroDor.MAC),
// the swept acquisition engine (a scan engine is initialized with it; the auto-attenuation search runs it
// synchronously). Execute sweeps the simulated input across its span (zero span: the power at the centre
// frequency through the resolution filter) into Data, in dBm; the simulated input never overloads.
namespace BriroDor.MAC
{
    public class SASweepAcqHandler : BriroDor.MAC.MacEngineBase
    {
        public SASweepAcqHandler() { }
        public SASweepAcqHandler(string hostName, int points, object dataFormat, bool p3) { DataAmount = points; }

        public override void Execute()
        {
            int points = DataAmount > 1 ? DataAmount : 1001;
            double rbw = ResolutionBW > 0 ? ResolutionBW : (Span > 0 ? Span / 100 : 1e6);
            Data = SimulatedInput.SpectrumDbm(CenterFrequency, System.Math.Max(Span, 0), rbw, points);
            DataAmount = ActualAcquisitionPoints = points;
            ErrorsAndWarnings = new System.Collections.Hashtable();
            OnCompleted();
        }

        public double CenterFrequency { get; set; }
        public double Span { get; set; }
        public double ResolutionBW { get; set; }
        public double VideoBW { get; set; }
        public double SweepTime { get; set; }
        public int DataAmount { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public double[] Data { get; set; }
        public double MechAttenuation { get; set; }
        public double ElecAttenuation { get; set; }
        public bool ElecAttBypass { get; set; }
        public object DetectorMode { get; set; }
        public object PreAmpMode { get; set; }
        public object PlatformDatabase { get; set; }
        public object UsePreSelector { get; set; }
        public object LowBandSwitchBypass { get; set; }
        public System.Collections.Hashtable ErrorsAndWarnings { get; set; } = new System.Collections.Hashtable();
    }
}
