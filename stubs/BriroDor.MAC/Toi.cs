// Stand-in for the host platform's measurement engines and signal processing: Toi (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Toi : BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler TraceUpdated;
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public double CenterFrequency { get; set; }
        public int DataAmount { get; set; }
        public double FreqCountTime { get; set; }
        public object ImageProtect { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double LowerThirdAmpl { get; set; }
        public double LowerThirdFreq { get; set; }
        public double LowerToneAmpl { get; set; }
        public double LowerToneFreq { get; set; }
        public bool MainSweepOnly { get; set; }
        public double[] MainTrace { get; set; }
        public int MainTraceValid { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double ResolutionBW { get; set; }
        public bool SignalIdActive { get; set; }
        public double Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; }
        public bool SupportSteppedBucket { get; set; }
        public double SweepTime { get; set; }
        public double TOI { get; set; }
        public double TOILower { get; set; }
        public double TOIUpper { get; set; }
        public double UpperThirdAmpl { get; set; }
        public double UpperThirdFreq { get; set; }
        public double UpperToneAmpl { get; set; }
        public double UpperToneFreq { get; set; }
        public bool UsePreselector { get; set; }
        public double VideoBW { get; set; }
    }
}
