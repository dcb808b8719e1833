// Stand-in for the host platform's measurement engines and signal processing: IRFInputPowerRange (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IRFInputPowerRange
    {
        public void Setup(object dataDictionary) { }
        public double[] CenterFrequency { get; set; }
        public object[] ExternalAtten { get; set; }
        public double[] MixerLevelOffset { get; set; }
        public int NumAcquistions { get; set; }
        public double[] PeakPower { get; set; }
        public double[] PeakToAveragePowerRatio { get; set; }
        public BriroDor.MAC.PowerRangingMode[] RangingMode { get; set; }
    }
}
